using UnityEngine;

namespace SolreVio
{
	/// <summary>
	/// The one instance of T, made on first use on its own GameObject that survives scene loads.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		#region Variables
		static T _instance;
		#endregion

		#region Properties
		/// <summary>
		/// Once the object is destroyed, the next use makes a new one.
		/// </summary>
		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject obj = new GameObject (typeof (T).Name);
					DontDestroyOnLoad (obj);

					_instance = obj.AddComponent<T> ();
					_instance.Setup ();
				}

				return _instance;
			}
		}
		#endregion

		#region Setup
		/// <summary>
		/// Runs once, right after the instance is made.
		/// </summary>
		protected virtual void Setup ()
		{
		}
		#endregion
	}

	/// <summary>
	/// A singleton with a project-wide settings asset.
	/// </summary>
	public class Singleton<T, TConfig> : Singleton<T> where T : Singleton<T> where TConfig : SingletonConfig<TConfig>
	{
		#region Properties
		public static TConfig config { get { return SingletonConfig<TConfig>.instance; } }
		#endregion
	}
}
