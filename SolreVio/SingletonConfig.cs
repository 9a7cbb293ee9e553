using UnityEngine;

namespace SolreVio
{
	/// <summary>
	/// Settings asset with one instance: the asset in Resources named after the type, else a new one
	/// with the field defaults.
	/// </summary>
	public class SingletonConfig<T> : ScriptableObject where T : SingletonConfig<T>
	{
		#region Variables
		static T _instance;
		#endregion

		#region Properties
		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Resources.Load<T> (typeof (T).Name);

					if (_instance == null)
					{
						_instance = CreateInstance<T> ();
					}
				}

				return _instance;
			}
		}
		#endregion
	}
}
