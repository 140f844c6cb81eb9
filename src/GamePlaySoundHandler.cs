/*
 * Plays in-game audio and handles the sound toggle. Background and mission-failed clips replace
 * the clip on source, while effects play on otherSource. PlayerPrefs isSound holds 1 for sound on
 * and 0 for muted; OnEnable and BtnOnSoundClick mute or unmute every active AudioSource and pick
 * the button sprite, 1 for on and 0 for off.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlaySoundHandler : MonoBehaviour 
{
	public static GamePlaySoundHandler Instance;
	public AudioSource source;
	public AudioClip[] deathClip;
	public AudioClip[] BGSoundsEffect;
	public AudioSource otherSource;
	public AudioClip plantingSound;
	public AudioClip explosionEffect;
	public AudioClip coinEffect;

	public AudioClip throwSoundEffect;

	public Image btnSoundImage;
	public Image btnAutoFireImage;

	public Sprite[] OnOffSprites;


	void Awake()
	{

		Instance= this ;
		source=GetComponent<AudioSource>();


	}

	void  OnEnable ()
	{


		// A stored value other than 0 or 1 changes neither the mute state nor the sprite.
		if(PlayerPrefs.GetInt("isSound")==1)
		{
			SetAllAudioSource(false);
			btnSoundImage.sprite=OnOffSprites[1];

		}

		else if(PlayerPrefs.GetInt("isSound")==0)
		{
			SetAllAudioSource(true);
			btnSoundImage.sprite=OnOffSprites[0];

		}



	}
	public void TriggerBGSoundEffect(int soundID)
	{
		source.clip = BGSoundsEffect[soundID];
		source.Play ();
	}
	public void TriggerDeathSoundEffect()
	{
		// Integer Random.Range excludes its upper bound, so every clip can be picked; deathClip
		// must not be empty.
		otherSource.PlayOneShot(deathClip[Random.Range(0,deathClip.Length)]);
	}
	public void PlayPlantingSound(){
		otherSource.clip = plantingSound;
		otherSource.Play ();
		// Loops until StopPlantingSound, which also clears loop so later plays on otherSource do
		// not repeat.
		otherSource.loop = true;
	}
	public void StopPlantingSound(){
		otherSource.Stop ();
		otherSource.loop = false;
	}
	public void PlayExplosionEffect(){
		otherSource.PlayOneShot (explosionEffect);
	}

	public void PlayRandomCoinEffect(){
		// Volume scale varies between 0.3 and 0.8 on each call.
		otherSource.PlayOneShot (coinEffect, Random.Range(0.3f,0.8f));
	}
	public void TriggerMissionFailedSoundEffect()
	{
		// Unmutes source so the failure clip plays even with sound off; BGSoundsEffect needs at
		// least three entries.
		source.mute = false;
		source.clip = BGSoundsEffect[2];
		source.Play ();
	}



	public void SetAllAudioSource (bool isMute){

		// FindObjectsOfType returns only sources on active objects. Sources created or enabled
		// later keep their own mute state.
		AudioSource[] sources = FindObjectsOfType<AudioSource>();

		for (int i = 0; i < sources.Length; i++) 
		{

			sources[i].mute=isMute;
		}
	}

	public void BtnOnSoundClick()
	{

		if(PlayerPrefs.GetInt("isSound")==0)
		{
			PlayerPrefs.SetInt("isSound",1);


			SetAllAudioSource(false);
			btnSoundImage.sprite=OnOffSprites[1];
		}

		else
		{
			PlayerPrefs.SetInt("isSound",0);

			SetAllAudioSource(true);
			btnSoundImage.sprite=OnOffSprites[0];
		}
	}

	public void TriggerThrowEffectGrenade()
	{

		source.PlayOneShot(throwSoundEffect,1);
		print("Trigger Throw Effect");
	}
}
