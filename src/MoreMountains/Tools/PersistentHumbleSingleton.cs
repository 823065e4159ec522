using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Add this class to an object and it'll become usable as a singleton, only one will ever be alive 
	/// To access your singleton, for example via UIManager, just write UIManager.Instance.XXXX (where XXXX is the method you want to call
	/// </summary>
	public class PersistentHumbleSingleton<T>:MonoBehaviour where T:Component
	{	
		protected static T _instance;

		public float InitializationTime;

		/// <summary>
		/// This will ensure that only one instance of this class can ever be alive at once.
		/// </summary>
		public static T Instance
		{
			get 
			{
				if (_instance==null)
				{
					// Uses a scene copy first. Only if none exists is a hidden object created,
					// which is not saved with the scene.
					_instance = FindObjectOfType<T>();

					if (_instance==null)
					{
						GameObject go=new GameObject();
						go.hideFlags=HideFlags.HideAndDontSave;
						_instance=go.AddComponent<T>();	
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// On awake, we check if there's already a copy of the object in the scene. If there's one, we destroy it.
		/// </summary>
		protected virtual void Awake()
		{
			// Records the Time.time at which this copy woke.
			InitializationTime=Time.time;

			DontDestroyOnLoad(this.gameObject);

			// The newest copy wins: every other T is destroyed. An older one held in _instance
			// compares equal to null once destroyed, and Instance then finds this one.
			T[] checkInstances=FindObjectsOfType<T>();
			if (checkInstances!=null && checkInstances.Length>0)
			{
				foreach (T searched in checkInstances)
				{
					if (searched!= this)
					{
						Destroy(searched.gameObject);						
					}
				}
			}

			if (_instance==null)
			{
				_instance = this as T;	
			}
		}
	}    
}
