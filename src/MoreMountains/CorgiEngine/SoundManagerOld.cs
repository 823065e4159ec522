using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Persistent singleton that holds the background music source that BackgroundMusic hands over,
	/// and plays, stops and sets the volume of it for the sound buttons.
	/// </summary>
	public class SoundManagerOld : PersistentSingleton<SoundManagerOld>
	{
		protected AudioSource _backgroundMusic;

		/// <summary>
		/// Keeps the source, and plays it only while sound is on.
		/// </summary>
		public virtual void PlayBackgroundMusic(AudioSource musicAudioSource)
		{
			_backgroundMusic = musicAudioSource;
			if (PlayerPrefsX.GetBool("IS_SOUND_EFFECTS_ACTIVE"))
			{
				_backgroundMusic.Play();
			}
		}

		public void playMusic()
		{
			if (_backgroundMusic != null)
			{
				_backgroundMusic.Play();
			}
		}

		public void stopMusic()
		{
			if (_backgroundMusic != null)
			{
				_backgroundMusic.Stop();
			}
		}

		public void adjustVolume()
		{
			if (_backgroundMusic != null)
			{
				_backgroundMusic.volume = GameManager.Instance.musicVolume;
			}
		}
	}
}
