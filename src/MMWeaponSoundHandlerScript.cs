/*
 * FireShot plays the first entry of clips as a one-shot on this object's AudioSource.
 */
using UnityEngine;

public class MMWeaponSoundHandlerScript : MonoBehaviour
{
    public AudioClip[] clips;
    AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    public void FireShot(){
        source.PlayOneShot(clips[0]);
    }
}
