using UnityEngine;

namespace SolreVio
{
	/// <summary>
	/// A scene object that is the one instance of its type; it registers itself in Awake.
	/// </summary>
	public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
	{
		static T _instance;

		/// <summary>
		/// The scene's object; asked before its Awake it is looked up, and it is null once destroyed.
		/// </summary>
		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
				}

				return _instance;
			}
		}

		protected virtual void Awake()
		{
			_instance = (T)this;
		}
	}
}
