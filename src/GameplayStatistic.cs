/*
 * Writes default saved-game values the first time it runs on a device. The "v1.0" integer works as
 * a marker: it is set to 1 after the defaults, so later runs skip the whole block and keep the
 * player's progress.
 */
using UnityEngine;

public class GameplayStatistic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install enters this branch.
        if (PlayerPrefs.GetInt("v1.0") == 0)
        {

            PlayerPrefs.SetString("weaponOne", "2Pistol");
            PlayerPrefs.SetString("weaponTwo", "3Shotgun");
            PlayerPrefs.SetInt("currentCash", 0);
            PlayerPrefs.SetInt("EW", 1);
            PlayerPrefs.SetInt("isMp5", 0);
            PlayerPrefs.SetInt("isAK47", 0);
            PlayerPrefs.SetInt("isAdShotGun", 0);
            PlayerPrefs.SetInt("isSniper", 0);
            PlayerPrefs.SetInt("isHMG", 0);
            PlayerPrefs.SetInt("isGatling", 0);
            PlayerPrefs.SetInt("isGrenadeLauncher", 0);
            PlayerPrefs.SetInt("PoolEnvProgress", 1);
            PlayerPrefs.SetInt("TurrenEnvProgress", 1);
            PlayerPrefs.SetInt("ForestEnvProgress", 1);
            PlayerPrefs.SetInt("GrenadeCounter", 3);
            PlayerPrefs.SetInt("PE", 1);
            PlayerPrefs.SetInt("TE", 1);
            PlayerPrefs.SetInt("FE", 1);
            PlayerPrefs.SetInt("isAutoFire", 0);
            PlayerPrefs.SetInt("sensivity", 1);
            // The marker is written last, so the defaults above are written again on a later run
            // if this line has not yet been reached.
            PlayerPrefs.SetInt("v1.0", 1);


    }

}
}
