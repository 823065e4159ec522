using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Add this class to an object and it'll become usable as a singleton, only one will ever be alive 
	/// To access your singleton, for example via UIManager, just write UIManager.Instance.XXXX (where XXXX is the method you want to call)
	/// </summary>
	public class PersistentSingleton<T>:MonoBehaviour where T:Component
	{	
		protected static T _instance;

		/// <summary>
		/// This will ensure that only one instance of this class can ever be alive at once.
		/// </summary>
		public static T Instance
		{
			get 
			{
				if (_instance==null)
				{
					// Search for existing instance.
					_instance = FindObjectOfType<T>();

					// Create new instance if one doesn't already exist.
					if (_instance==null)
					{
						// Need to create a new GameObject to attach the singleton to.
						var singletonObject=new GameObject();
						// AddComponent runs Awake before it returns, so the new object is made
						// persistent there.
						_instance=singletonObject.AddComponent<T>();	
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// The first copy wins: any later copy destroys its own GameObject and keeps the existing
		/// instance.
		/// </summary>
		protected virtual void Awake()
		{
			if (_instance==null)
			{
				// If I am the first instance, make me the Singleton.
				_instance = this as T;
				DontDestroyOnLoad(transform.gameObject);
			}
			else
			{
				// If a Singleton already exists and you find
				// another reference in scene, destroy it!
				if(this!=_instance)
					Destroy(this.gameObject);
			}
		}
	}    
}
