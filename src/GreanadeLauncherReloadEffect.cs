/*
 * Plays reload sounds as overlapping one-shots on the AudioSource of the object tagged
 * WeaponSource. Start looks that source up, so the five methods work only after Start has run.
 */
using UnityEngine;

public class GreanadeLauncherReloadEffect : MonoBehaviour
{
    
	AudioSource source;

	public AudioClip open, bulletIn, bulletOut, close, ready;

	// Use this for initialization
	void Start () 
	{
        source = GameObject.FindGameObjectWithTag("WeaponSource").GetComponent<AudioSource>();

    }

	public void Open()
	{
		source.PlayOneShot(open);
	}

	public void BulletsOut()
	{
		source.PlayOneShot(bulletOut);
	}

	public void BulletsIn()
	{
		source.PlayOneShot(bulletIn);
	}

	public void Close()
	{
		source.PlayOneShot(close);
	}

	public void Ready()
	{
		source.PlayOneShot(ready);
	}
}
