/*
 * Manages the equipped weapon. Start restores the index stored under EW. NWeapon and PWeapon step
 * through indexes 0–7 and skip any weapon whose PlayerPrefs unlock flag is not 1, while the
 * switching panel equips by name. Each change calls vp_LocalPlayer.SetWeaponByName and usually
 * updates the icon. The focus and auto-fire buttons are shown or hidden to suit the weapon, and
 * levelManager switches to tap fire or out of focus. wID is the shared cursor, and MemoryFunction
 * must run before NextWeaponUnlockCheck is read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SwtichingWeaponsScript : MonoBehaviour
{
    public string[] weaponsID;
	public Sprite[] weaponIconArray;

	public string equipWeapon1_Name ;
	public string equipWeapon2_Name ;


	public bool weapon4th;
	public bool weapon5th;
	public bool weapon6th;
	public bool weapon7th;
	public bool weapon8th;
	public bool weapon9th;
	public bool weapon10th;

	public LevelManagerScript levelManager;

	/// <summary>
	/// Index into weaponsID and weaponIconArray for the held weapon; NWeapon and PWeapon move it.
	/// </summary>
	public int wID;
	/// <summary>
	/// Written by MemoryFunction for the current wID only.
	/// </summary>
	bool NextWeaponUnlockCheck;

	public vp_FPInput weaponsDirectory;

    [Header("btn focus & btn Autoshot")]
    public GameObject btnFocus;
    public GameObject btnAutoFire;


    [Header("Weapon Switching Panel")]
    public GameObject weaponSwitchingPanel;

    public string[] weaponNameArray;
	public Image weaponIcon;

	int modeRuntimeChange;


	void Awake(){

		Time.fixedDeltaTime = 0.02f;
		equipWeapon1_Name = PlayerPrefs.GetString ("weaponOne");
		equipWeapon2_Name = PlayerPrefs.GetString ("weaponTwo");

	}

	void Start()
    {
		BtnOneDisabler ();

		// The stored index must lie inside weaponsID and weaponIconArray, or the lookups below
		// throw.
		wID=PlayerPrefs.GetInt("EW");

		if(weaponsID[wID] == "7GatlingGun")
		{
			btnFocus.SetActive(false);
		}
		else
		{
			btnFocus.SetActive(true);
		}

        // && binds tighter than ||, so this reads as (sniper and auto-fire on) or (grenade
        // launcher and auto-fire on).
        if (weaponsID[wID] == "8AssaultSniper" && PlayerPrefs.GetInt("isAutoFire") == 1 || weaponsID[wID] == "11GrenadeLauncherGun123" && PlayerPrefs.GetInt("isAutoFire") == 1)
		{
			print("Mode is change Runtime");
			LevelManagerScript.instance.SwitchToTapFire();
			modeRuntimeChange = 1;
		}

		else if(modeRuntimeChange == 1)
		{
			print("Mode is change Runtime Back to Its Orignal");

			LevelManagerScript.instance.SwitchToAutoFire();
			modeRuntimeChange = 2;

		}
		vp_LocalPlayer.SetWeaponByName (weaponsID [wID]);
		weaponIcon.sprite = weaponIconArray [wID];
	}

	void Update ()
	{

	}

	public void BtnOnWeapon1EquipClick(){
		BtnOneDisabler ();
		vp_LocalPlayer.SetWeaponByName (equipWeapon1_Name);
	}

	public void BtnOnWeapon2EquipClick(){
		BtnTwoDisabler ();
		vp_LocalPlayer.SetWeaponByName (equipWeapon2_Name);
	}

    public void BtnOneDisabler()
    {

        if (PlayerPrefs.GetString("weaponOne") == "7GatlingGun")
        {
            levelManager.OutFocus();
            btnFocus.SetActive(false);

        }
        else
        {
            btnFocus.SetActive(true);

        }


        if (PlayerPrefs.GetString("weaponOne") == "8AssaultSniper")
        {
            levelManager.SwitchToTapFire();
            btnAutoFire.SetActive(false);

        }
        else
        {
            btnAutoFire.SetActive(true);

        }


        // Checked last so that, for the grenade launcher, it overrides the true set by both
        // earlier else branches.
        if (PlayerPrefs.GetString("weaponOne") == "11GrenadeLauncherGun123")
        {
            btnFocus.SetActive(false);
            btnAutoFire.SetActive(false);

        }


    }
	public void BtnTwoDisabler()
	{

		if (PlayerPrefs.GetString ("weaponTwo") == "7GatlingGun") {
			levelManager.OutFocus ();
			btnFocus.SetActive (false);

		} else {
			btnFocus.SetActive (true);

		}


		if (PlayerPrefs.GetString ("weaponTwo") == "8AssaultSniper") {
			levelManager.SwitchToTapFire ();
			btnAutoFire.SetActive (false);

		} else {
			btnAutoFire.SetActive (true);

		}


		// As in BtnOneDisabler, both buttons end hidden for this weapon.
		if (PlayerPrefs.GetString ("weaponTwo") == "11GrenadeLauncherGun123") {
			btnFocus.SetActive (false);
			btnAutoFire.SetActive (false);

		}


	}
	public void NWeapon()
    {
		wID++;
		// Only indexes 0–7 are used, so weaponsID and weaponIconArray need at least eight entries.
		// Going past 7 steps wID back to the last unlocked weapon, the one still held.
		if (wID <= 7) {
			MemoryFunction ();
			if (NextWeaponUnlockCheck) {
				levelManager.OutFocus ();
				weaponIcon.sprite = weaponIconArray [wID];
				vp_LocalPlayer.SetWeaponByName (weaponsID [wID]);

				if(weaponsID[wID] == "7GatlingGun")
				{
					btnFocus.SetActive (false);

				}
				else
				{
					btnFocus.SetActive (true);

				}



			} else {
				// Recurses to the next index: with isMp5 at 0 and isAK47 at 1, wID 2 becomes 3,
				// which is locked, then 4, which is equipped.
				NWeapon ();
			}
		} else {
			do { wID--; MemoryFunction (); } while (!NextWeaponUnlockCheck);
		}

	}

	public void MemoryFunction(){

		// Indexes 0–2 always count as unlocked; a wID outside 0–7 leaves the flag as it was.
		if (wID == 0) {
			NextWeaponUnlockCheck = true;

		}
		else if (wID == 1) {
			NextWeaponUnlockCheck = true;

		}


		else if (wID == 2) {
			NextWeaponUnlockCheck = true;

		}
		else if (wID == 3) {

			if (PlayerPrefs.GetInt ("isMp5") == 1) {

				NextWeaponUnlockCheck = true;

			}
			else {NextWeaponUnlockCheck = false;}
		}

		else if (wID == 4) {

			if (PlayerPrefs.GetInt ("isAK47") == 1) {

				NextWeaponUnlockCheck = true;

			}
			else {NextWeaponUnlockCheck = false;}
		}

		else if (wID == 5) {

			if (PlayerPrefs.GetInt ("isAdShotGun") == 1) {

				NextWeaponUnlockCheck = true;

			}
			else {NextWeaponUnlockCheck = false;}
		}

		else if (wID == 6) {

			if (PlayerPrefs.GetInt ("isHMG") == 1) {

				NextWeaponUnlockCheck = true;

			}
			else {NextWeaponUnlockCheck = false;}
		}

		else if (wID == 7) {

			if (PlayerPrefs.GetInt ("isGatling") == 1) {

				NextWeaponUnlockCheck = true;

			}
			else {NextWeaponUnlockCheck = false;}
		}
	}

	public void PWeapon()
    {
		wID--;
		if (wID >= 0) {
			levelManager.OutFocus ();
			MemoryFunction ();
			if (NextWeaponUnlockCheck) {

				if(weaponsID[wID] == "7GatlingGun")
				{
					btnFocus.SetActive(false);

				}
				else
				{	
					btnFocus.SetActive(true);

				}
				weaponIcon.sprite = weaponIconArray [wID];
				vp_LocalPlayer.SetWeaponByName (weaponsID [wID]);
				} else {
				// Recursion stops at index 2 at the latest, since 0–2 are always unlocked.
				PWeapon ();
			}
		} else {
			// Stepping below 0 sets wID back to 0 without equipping again, so the held weapon
			// stays.
			wID = 0;
		}
	}

	public void BtnOnWeaponSwitchClick()
    {
		Time.timeScale = 0;
		weaponSwitchingPanel.SetActive(true);
	}

	public void BtnOnWeaponClick(int weaponID)
    {
        levelManager.modeType = 1;
        levelManager.OutFocus ();
		StartCoroutine (ChangeWeapon(weaponID));

		// ChangeWeapon's WaitForSeconds counts scaled time, so it elapses only because timeScale
		// is back to 1 here in the same frame.
		Time.timeScale = 1;

        // Index 7 hides the focus button; every other index shows it.
        if (weaponID == 7)
        {
            btnFocus.SetActive(false);

        }
        else
        {
            if(!btnFocus.activeSelf)
            {
                btnFocus.SetActive(true);

            }

           

        }

		weaponSwitchingPanel.SetActive(false);
	
	}

	IEnumerator ChangeWeapon(int weaponID){

		// Equips from weaponNameArray, which is indexed apart from weaponsID, half a second of
		// game time after the click.
		yield return new WaitForSeconds (0.5f);

		vp_LocalPlayer.SetWeaponByName (weaponNameArray[weaponID]);

	}

}
