/*
 * Manages a grenade button whose remaining count is stored in PlayerPrefs under "GrenadeCounter".
 * Start shows the count and locks the button when none are left. ThrowGrande fires the grenade
 * through vp_FPInput, hides the fire button, dims and disables the grenade button, and spends one
 * grenade. While grenades remain, the GrenadeRefill coroutine fills the progress bar and then
 * unlocks the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class GranadeController : MonoBehaviour
{
    public static GranadeController instance;
    public GameObject btnGrenade;
    public Image progressBar;

    public Sprite nogrenadeSprite;
    public GameObject btnFire;

    bool twoIsKnif = true;
    [Header("Weapons Amo pickup list")]
    private string weaponOne;
    [Header("Weapons Amo pickup list")]
    private string weaponTwo;
    bool oneIsKnif;

    public TextMeshProUGUI grenadeQuantity;
    public GameObject greanadeBars;
    public bool isAutoFire;

    void Start()
    {
        instance = this;

        grenadeQuantity.text = PlayerPrefs.GetInt("GrenadeCounter").ToString() + "-Left";

        // A stored count of zero or less leaves the button disabled with an empty fill and the
        // no-grenade sprite for the whole scene.
        if (PlayerPrefs.GetInt("GrenadeCounter") <= 0)
        {
            grenadeQuantity.text = PlayerPrefs.GetInt("GrenadeCounter").ToString() + "-Left";
            btnGrenade.GetComponent<Button>().enabled = false;
            btnGrenade.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
            btnGrenade.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().sprite = nogrenadeSprite;
        }
    }

    public void ThrowGrande()
    {


        vp_FPInput.instance.GrenadeOneShot();
        // isAutoFire is false when the fire button was showing before the throw, and true when it
        // was already hidden.
        if (btnFire.activeSelf == true) { isAutoFire = false; btnFire.SetActive(false); }
        else { isAutoFire = true; }

        btnFire.SetActive(false);

        btnGrenade.GetComponent<Button>().enabled = false;
        progressBar.fillAmount = 0;
        Image gImage = btnGrenade.GetComponent<Image>();

        gImage.color = new Color(gImage.color.r, gImage.color.g, gImage.color.b, 0.5f);

        if (PlayerPrefs.GetInt("GrenadeCounter") > 0)
        {
            PlayerPrefs.SetInt("GrenadeCounter", PlayerPrefs.GetInt("GrenadeCounter") - 1);

            grenadeQuantity.text = PlayerPrefs.GetInt("GrenadeCounter").ToString() + "-Left";

            btnGrenade.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);

            // Once the last grenade is spent no refill starts, so the button stays disabled at
            // half alpha.
            if (PlayerPrefs.GetInt("GrenadeCounter") <= 0)
            {
                btnGrenade.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
            }
            else {
               
                StartCoroutine(GrenadeRefill());
            }

        }




    }

    
    IEnumerator GrenadeRefill() {
        
        // The step i starts at 0 and grows by 0.005 each tick, so the first tick adds nothing. The
        // fill reaches 1 after 21 ticks (0.005 × 210 = 1.05), about 10.5 seconds.
        for (float i = 0f; progressBar.fillAmount < 1; )
        {
            yield return new WaitForSeconds(0.5f);
            progressBar.fillAmount += i;
            i += 0.005f;
        }

        Image GImage = btnGrenade.GetComponent<Image>();

        GImage.color = new Color(GImage.color.r, GImage.color.g, GImage.color.b, 1f);
        btnGrenade.GetComponent<Button>().enabled = true;
    }
}
