/*
 * Menu audio. Awake turns sound on the first time SoundInitialize is unset, and OnEnable mutes or
 * unmutes every active AudioSource from isSound, where 0 is muted and 1 is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MMSoundHandler : MonoBehaviour 
{
	public static MMSoundHandler Instance;
	public AudioSource source;
	public AudioClip[] clips;
	public AudioClip[] clickClip;

	[HideInInspector]
	public bool SoundSetUp;

	bool Once;


	void Awake()
	{
		if(PlayerPrefs.GetInt("SoundInitialize") == 0)
		{
			PlayerPrefs.SetInt("isSound",1);
			PlayerPrefs.SetInt("SoundInitialize",1);

		}

		Instance= this ;
		source=GetComponent<AudioSource>();
	}

	void  OnEnable ()
	{
		if(PlayerPrefs.GetInt("isSound")==0)
		{
			SetAllAudioSource(true);
		}
		else if(PlayerPrefs.GetInt("isSound")==1)
		{
			SetAllAudioSource(false);

		}


	}



	public void SetAllAudioSource (bool isMute){

		AudioSource[] sources = FindObjectsOfType<AudioSource>();

		for (int i = 0; i < sources.Length; i++) 
		{

			sources[i].mute=isMute;
		}
	}

	/// <summary>
	/// Each trigger replaces the clip on source and restarts it, so clips needs three entries.
	/// </summary>
	public void TriggerMMSound()
	{
		source.clip = clips[0];
		source.Play ();
	}
	public void TriggerLSSound()
	{
		source.clip = clips[1];
		source.Play ();
	}
	public void TriggerGSSound()
	{
		source.clip = clips[2];
		source.Play ();
	}

	public void TriggerClickSoundEffect(int clickID)
	{
		// PlayOneShot overlays the click without replacing the menu clip that is playing.
		source.PlayOneShot(clickClip[clickID]);
	}
}
