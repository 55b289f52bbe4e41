/*
 * Keeps the music and sound on/off settings in PlayerPrefs, mutes three AudioSources to match
 * them, and plays music or one-shot effects on request. InternalAwake reads the stored flags and
 * pushes them through the property setters. The setters write the flags back whenever a value
 * changes. Music is handled in two steps: MusicChange picks a clip for a level, and MusicOn plays
 * it, which also cancels any fade started by MusicFadeOut. Effects are chosen by fixed indices
 * into the clip lists, and game-scene effects are suppressed once GameController reports End. The
 * extension methods apply the sounds flag to AudioSources that this controller does not own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioController : SingletonSolid<AudioController>
{
	[SerializeField]
	private bool _musicEnabled;

	public bool MusicEnabled
	{
		get { return _musicEnabled; }
		// Mute is applied on every assignment, even an unchanged one, but prefs are written only
		// when the value actually changes.
		set
		{ 
			var oldValue = _musicEnabled;

			_musicEnabled = value;
			MusicSource.mute = !MusicEnabled;

			if (_musicEnabled != oldValue)
				StoreLocalState();
		}
	}

	[SerializeField]
	private bool _soundsEnabled;

	public bool SoundsEnabled
	{
		get { return _soundsEnabled; }
		set
		{ 
			var oldValue = _soundsEnabled;

			_soundsEnabled = value;
			SoundsSource.mute = !SoundsEnabled;
			ButtonSource.mute = !SoundsEnabled;

			if (_soundsEnabled != oldValue)
				StoreLocalState();
		}
	}

	#region Override	
	public override void InternalAwake()
	{
		base.InternalAwake();

		// A missing key defaults to 1, so both music and sounds start enabled on a first run.
		_musicEnabled = PlayerPrefs.GetInt("MusicEnabled", 1) == 1;
		_soundsEnabled = PlayerPrefs.GetInt("SoundsEnabled", 1) == 1;

		// Assigning through the setters applies the mute flags to the sources; the values equal
		// the fields, so no store is triggered here.
		MusicEnabled = _musicEnabled;
		SoundsEnabled = _soundsEnabled;
	}

	/// <summary>
	/// Writes the flags once more on destroy.
	/// </summary>
	protected override void InternalOnDestroy()
	{
		StoreLocalState();
	}
	#endregion

	#region Stored State
	private void StoreLocalState()
	{
		PlayerPrefs.SetInt("SoundsEnabled", SoundsEnabled ? 1 : 0);
		PlayerPrefs.SetInt("MusicEnabled", MusicEnabled ? 1 : 0);

		PrefsEditing.SaveChanges();
	}
	#endregion

	#region Components
	public AudioSource MusicSource;
	public AudioSource SoundsSource;
	public AudioSource ButtonSource;

	public AudioClip ButtonClip;
	public List<AudioClip> MusicClips;
	public List<AudioClip> CommonClips;
	public List<AudioClip> SciFiClips;
	public List<AudioClip> HorrorClips;
	#endregion

	Coroutine mFadeCoroutine;
	AudioClip mNextClip;

	#region Sound customization
	
	public void MusicFadeOut()
	{
		// A fade already running is replaced, so none is left to stop the next clip.
		if (mFadeCoroutine != null)
			StopCoroutine(mFadeCoroutine);
		mFadeCoroutine = StartCoroutine(FadeOutCoroutine());
	}
	
	/// <summary>
	/// Lowers the volume linearly over 0.8 s. With 0.4 s left, for example, the volume is 0.4 / 0.8
	/// = 0.5.
	/// </summary>
	IEnumerator FadeOutCoroutine()
	{
		float timerStart = 0.8f;
		float timer = timerStart;
		
		while (timer > 0f)
		{
			timer -= Time.deltaTime;
			MusicSource.volume = (timer / timerStart);
			yield return null;
		}
		
		// The last frame can push the timer below zero, so the volume is set to exactly 0 before
		// the clip is stopped and the handle cleared.
		MusicSource.volume = 0f;
		MusicSource.Stop();
		mFadeCoroutine = null;
	}

	/// <summary>
	/// Only records the clip unless immediately is set; otherwise a later MusicOn call plays it.
	/// MusicClips needs at least three entries.
	/// </summary>
	public void MusicChange(LoadingMenu.LevelNames lvl, bool immediately = false)
	{
		switch (lvl)
		{
		case LoadingMenu.LevelNames.Menu:
			mNextClip = MusicClips[0];
			break;
		case LoadingMenu.LevelNames.Horror:
		// Horror, Tut and any level not listed share MusicClips[1]. Menu uses index 0 and SciFi
		// uses index 2.
		case LoadingMenu.LevelNames.Tut:
			mNextClip = MusicClips[1];
			break;
		case LoadingMenu.LevelNames.SciFi:
			mNextClip = MusicClips[2];
			break;
		default:
			mNextClip = MusicClips[1];
			break;
		}

		if (immediately)
			MusicOn();
	}

	public void MusicOn()
	{
		// While music is disabled nothing starts. Re-enabling later only unmutes the source and
		// does not call Play.
		if(!MusicEnabled)
			return;

		if (mFadeCoroutine != null)
		{
			// Stopping the fade first keeps it from silencing or stopping the newly started clip.
			StopCoroutine(mFadeCoroutine);
			mFadeCoroutine = null;
		}

		MusicSource.clip = mNextClip;
		// The volume is restored to 1 because an interrupted fade may have left it lower.
		MusicSource.volume = 1f;
		MusicSource.Play();
	}

	#region Common
	public void PlayButtonSound()
	{
		ButtonSource.PlayOneShot(ButtonClip);
	}

	/// <summary>
	/// The popup sound goes through ButtonSource like the button click. CommonClips must hold at
	/// least 12 clips.
	/// </summary>
	public void PlayPopupShow()
	{
		ButtonSource.PlayOneShot(CommonClips[11]);
	}
	#endregion

	#region Scene 1
	/// <summary>
	/// These scene sounds play on SoundsSource without checking GameController.End, unlike
	/// PlayGameSound.
	/// </summary>
	public void PlayFireSound()
	{
		SoundsSource.PlayOneShot(CommonClips[0]);
	}
	
	public void PlayShotSound()
	{
		SoundsSource.PlayOneShot(CommonClips[1]);
	}
	
	public void PlayGlass2Sound()
	{
		SoundsSource.PlayOneShot(CommonClips[2]);
	}
	
	public void PlayHit1Sound()
	{
		SoundsSource.PlayOneShot(CommonClips[3]);
	}
	
	public void PlayEmptySound()
	{
		SoundsSource.PlayOneShot(CommonClips[4]);
	}
	
	public void PlayHit2Sound()
	{
		SoundsSource.PlayOneShot(CommonClips[5]);
	}
	
	public void PlayMidSound()
	{
		SoundsSource.PlayOneShot(CommonClips[6]);
	}
	
	public void PlayCloseSound()
	{
		SoundsSource.PlayOneShot(CommonClips[7]);
	}
	
	public void PlayGlass1Sound()
	{
		SoundsSource.PlayOneShot(CommonClips[8]);
	}
	
	public void PlayFarSound()
	{
		SoundsSource.PlayOneShot(CommonClips[9]);
	}
	
	public void PlayReloadSound()
	{
		SoundsSource.PlayOneShot(CommonClips[10]);
	}
	#endregion

	#region Game Sounds
	public void PlayRotateSound()
	{
		PlayGameSound(SciFiClips[0]);
	}

	public void PlayMagnesSound()
	{
		PlayGameSound(SciFiClips[1]);
	}
	
	public void PlayAlarmSound()
	{
		PlayGameSound(SciFiClips[2]);
	}

	public void PlayLaserSound()
	{
		PlayGameSound(SciFiClips[3]);
	}
	
	public void PlayFlashSound()
	{
		PlayGameSound(SciFiClips[4]);
	}
	
	public void PlayExplosionSound()
	{
		PlayGameSound(SciFiClips[5]);
	}

	public void PlayBlitzSound()
	{
		PlayGameSound(HorrorClips[0]);
	}

	public void PlayClock2Sound()
	{
		PlayGameSound(HorrorClips[1]);
	}

	public void PlayGhulSound()
	{
		PlayGameSound(HorrorClips[2]);
	}

	public void PlaySmokeSound()
	{
		PlayGameSound(HorrorClips[3]);
	}

	public void PlaySkeletonSound()
	{
		PlayGameSound(HorrorClips[4]);
	}
	
	public void PlayLosSound()
	{
		PlayGameSound(HorrorClips[5]);
	}

	public void PlayClock1Sound()
	{
		PlayGameSound(HorrorClips[6]);
	}

	/// <summary>
	/// Drops the sound once the game has ended.
	/// </summary>
	void PlayGameSound(AudioClip clip)
	{
		if(!Singleton<GameController>.Instance.End)
			SoundsSource.PlayOneShot(clip);
	}

	#endregion

	#endregion
}

public static class AudioControllerExtensions
{
	public static void PlayManagedSound(this AudioSource self)
	{
		// The mute flag is read once, when play starts, and is not updated if SoundsEnabled
		// changes during playback.
		self.mute = !Singleton<AudioController>.Instance.SoundsEnabled;
		self.Play();
	}

	public static void PlayManagedSound(this AudioSource self, AudioClip clip)
	{
		self.clip = clip;
		self.mute = !Singleton<AudioController>.Instance.SoundsEnabled;
		self.Play();
	}
}
