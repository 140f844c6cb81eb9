/*
 * Keeps the chosen weapons, environment and level alive across scene loads. The first instance is
 * marked DontDestroyOnLoad and stored in Instance; any later copy, such as one in a reloaded menu
 * scene, destroys itself. This keeps the values set earlier.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UserStatsHolder : MonoBehaviour
{
    public static UserStatsHolder Instance;
    public string selectedWeaponOneName;
    public string selectedWeaponTwoName;

    public int selectedEnvID;
    public int selectedLevelID;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }
    }
}
