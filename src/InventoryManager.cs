/*
 * Runs the two-slot weapon loadout screen. Start loads both saved weapon names into the slot
 * labels and copies them to UserStatsHolder. SelectedWeaponSlot chooses which slot a later button
 * press fills. BtnEquipWeapon copies the pressed button's label into that slot and then saves both
 * names to PlayerPrefs and UserStatsHolder.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
public class InventoryManager : MonoBehaviour
{
    [Header("Equip Weapon TextField")]
    public TextMeshProUGUI eqiupWeaponOneText;

    [Header("Equip Weapon TextField")]
    public TextMeshProUGUI eqiupWeaponTwoText;

    [Header("Equip Weapon Slots")]
    public Button weapon1Slot;
    [Header("Equip Weapon Slots")]
    public Button weapon2Slot;

    /// <summary>
    /// Defaults to 0. Until SelectedWeaponSlot runs, BtnEquipWeapon changes neither label, but it
    /// still saves the current names.
    /// </summary>
    int selectedSlotID;
    // Start is called before the first frame update
    void Start()
    {
        eqiupWeaponOneText.text = PlayerPrefs.GetString("weaponOne");
        eqiupWeaponTwoText.text = PlayerPrefs.GetString("weaponTwo");

        UserStatsHolder.Instance.selectedWeaponOneName = eqiupWeaponOneText.text;
        UserStatsHolder.Instance.selectedWeaponTwoName = eqiupWeaponTwoText.text;
    }

    public void BtnEquipWeapon(GameObject btn)
    {
        if (selectedSlotID == 1)
        {
            // Stops one weapon from filling both slots. If slot two already shows this name, slot
            // one keeps its old value.
            if (eqiupWeaponTwoText.text != btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text)
            {
                eqiupWeaponOneText.text = btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;
            }
        }
        else if (selectedSlotID == 2)
        {
            if (eqiupWeaponOneText.text != btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text)
            {
                eqiupWeaponTwoText.text = btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;
            }
        }

        // Both names are saved on every press, even when the duplicate check blocked the change.
        PlayerPrefs.SetString("weaponOne", eqiupWeaponOneText.text);
        PlayerPrefs.SetString("weaponTwo", eqiupWeaponTwoText.text);

        UserStatsHolder.Instance.selectedWeaponOneName = eqiupWeaponOneText.text;
        UserStatsHolder.Instance.selectedWeaponTwoName = eqiupWeaponTwoText.text;
    }

    /// <summary>
    /// Colours the chosen slot red and the other green. A slotID other than 1 or 2 is still stored,
    /// but both colours stay as they were and later presses change no slot.
    /// </summary>
    public void SelectedWeaponSlot(int slotID)
    {
        selectedSlotID = slotID;
        if (slotID == 1)
        {
            weapon1Slot.GetComponent<Image>().color = Color.red;
            weapon2Slot.GetComponent<Image>().color = Color.green;
        }
        else if (slotID == 2)
        {
            weapon2Slot.GetComponent<Image>().color = Color.red;
            weapon1Slot.GetComponent<Image>().color = Color.green;
        }
    } 
}
