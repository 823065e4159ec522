using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Simple background music script
	/// Plays the background clip and persists between scenes
	/// </summary>
	public class BackgroundMusic: PersistentHumbleSingleton<BackgroundMusic>
	{
		/// the clip that will be played
		public AudioClip SoundClip;
		
		protected AudioSource _source;

		/// <summary>
		/// Starts the object
		/// </summary>
		protected virtual void Start()
		{
			// The source is created at runtime, so _source is null until Start has run.
			_source = gameObject.AddComponent<AudioSource>();
			_source.playOnAwake = false;
			// A spatialBlend of 0 keeps the music 2D, so its volume does not depend on listener
			// position.
			_source.spatialBlend = 0;
			_source.rolloffMode = AudioRolloffMode.Logarithmic;
			_source.loop = true;
			_source.clip = SoundClip;
			SoundManagerOld.Instance.PlayBackgroundMusic(_source);
		}

		/// <summary>
		/// Adjusts the music volume.
		/// </summary>
		public void AdjustMusicVolume() 
		{
			SoundManagerOld.Instance.adjustVolume();
			print("Volume:" + _source.volume);
		}
	}    
}
