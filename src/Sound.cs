using UnityEngine;

/// <summary>
/// Plays the background tracks and the effects, each only while its switch is on.
/// </summary>
public class Sound : MonoBehaviour {
	public static Sound Instance;
	public bool SoundMusic = true;
	public bool SoundSfx = true;
	public AudioSource[] BG;
	public AudioSource[] FX;
	public AudioSource[] FXLoop;

	void Awake()
	{
		Instance = this;
	}

	public void PlaySoundBG(int i)
	{
		SoundBGALLStop();
		if(SoundMusic)
		{
			BG[i].Play();
		}
	}

	public void SoundBGALLStop()
	{
		foreach(AudioSource a in BG)
		{
			a.Stop();
		}
	}

	public void PlaySoundFX(int i)
	{
		if(SoundSfx)
		{
			FX[i].Play();
		}
	}

	public void PlaySoundFXLoop(int i)
	{
		if(SoundSfx)
		{
			FXLoop[i].Play();
		}
	}
}
