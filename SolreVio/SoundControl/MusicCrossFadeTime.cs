namespace SolreVio.SoundControl
{
	[System.Serializable]
	public class MusicCrossFadeTime
	{
		#region Variables
		/// <summary>
		/// Selects which of the three fade behaviours value reports; _value is only read for
		/// customValue.
		/// </summary>
		public MusicCrossFadeTimeType type;

		[UnityEngine.SerializeField]
		protected float _value = 1.0f;
		#endregion

		#region Properties
		/// <summary>
		/// Returns -1f when set to default.
		/// Returns customValue.
		/// Returns zero for instant.
		/// </summary>
		public float value
		{
			get
			{
				switch (type)
				{
					case MusicCrossFadeTimeType.defaultValue:
						return -1;
					case MusicCrossFadeTimeType.customValue:
						return _value;
					case MusicCrossFadeTimeType.instant:
						return 0;
				}

				// Unreachable for the declared enum members; any other cast value falls back to
				// the default fade.
				return -1;
			}
		}
		#endregion
	}
}
