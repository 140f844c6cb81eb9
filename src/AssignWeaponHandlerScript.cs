/*
 * Gives the player two starting weapons when the scene starts. Start sets both weapon keys to
 * fixed strings and maps each known key to an item type name. AddWeapon then gives the inventory
 * every item whose type has that name. Awake caches the inventory on the same GameObject, and
 * Awake runs before Start, so AddWeapon can use it.
 */
using UnityEngine;

public class AssignWeaponHandlerScript : MonoBehaviour
{
    vp_PlayerInventory m_Inventory = null;

    string weaponOne;
    string weaponTwo;
    private void Awake()
    {
        m_Inventory = gameObject.GetComponent<vp_PlayerInventory>();
    }

    // Start is called before the first frame update
    void Start()
    {
        weaponOne = "assaultrifle";
        weaponTwo = "pistol";

        // A key that matches none of the six branches adds nothing for that slot. If both keys are
        // equal, AddWeapon runs twice for the same item name.
        if (weaponOne == "knife")
        {
            AddWeapon("Knife01");
        }
        else if (weaponOne == "pistol")
        {
            AddWeapon("Pistol01");
        }
        else if (weaponOne == "shotgun")
        {
            AddWeapon("Shotgun01");
        }
        else if (weaponOne == "assaultrifle")
        {
            AddWeapon("AssaultRifle01");
        }
        else if (weaponOne == "heavyMachineGun")
        {
            AddWeapon("HeavyMachineGun01");
        }
        else if (weaponOne == "gatlingGun")
        {
            AddWeapon("GatlingGun01");
        }

        if (weaponTwo == "knife")
        {
            AddWeapon("Knife01");
        }
        else if (weaponTwo == "pistol")
        {
            AddWeapon("Pistol01");
        }
        else if (weaponTwo == "shotgun")
        {
            AddWeapon("Shotgun01");
        }
        else if (weaponTwo == "assaultrifle")
        {
            AddWeapon("AssaultRifle01");
        }
        else if (weaponTwo == "heavyMachineGun")
        {
            AddWeapon("HeavyMachineGun01");
        }
        else if (weaponTwo == "gatlingGun")
        {
            AddWeapon("GatlingGun01");
        }
    }

    /// <summary>
    /// Scans every item cap entry and calls TryGiveItem on each one whose type name exactly equals
    /// weaponName, passing 0 as the amount argument. If no entry matches, nothing is given.
    /// </summary>
    void AddWeapon(string weaponName)
    {
        for (int i = 0; i < m_Inventory.m_ItemCapInstances.Count; i++)
        {
            if (m_Inventory.m_ItemCapInstances[i].Type.name == weaponName)
            {
                m_Inventory.TryGiveItem(m_Inventory.m_ItemCapInstances[i].Type, 0);
            }
        }
    }
}
