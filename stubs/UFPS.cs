// Stand-in for the UFPS first-person package (outside code that can't be had here): the player's
// inventory, input, weapon handler, health and event handler, with the members the scripts call.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class vp_ItemType : Object { public vp_ItemType(string name) { this.name = name; } }

public class vp_PlayerInventory : MonoBehaviour
{
    public class ItemCap { public vp_ItemType Type; }
    public List<ItemCap> m_ItemCapInstances = new List<ItemCap>();
    /// <summary>Stand-in only: the items the player holds.</summary>
    public List<vp_ItemType> items = new List<vp_ItemType>();

    /// <summary>
    /// This stub adds every item and returns true without reading m_ItemCapInstances, where the
    /// UFPS inventory can refuse an item and return false.
    /// </summary>
    public bool TryGiveItem(vp_ItemType type, int id)
    {
        items.Add(type);
        print("inventory gets " + type.name);
        return true;
    }
}

public class vp_Value<V> { public V value; public V Get() => value; }
public class vp_Message<V> { public string name; public void Send(V arg) => Debug.Log(name + " " + arg); }
public class vp_Activity { public bool Active; public bool TryStop() { bool was = Active; Active = false; return was; } }

public class vp_FPPlayerEventHandler : MonoBehaviour
{
    public vp_Value<string> CurrentWeaponName = new vp_Value<string>();
    public vp_Message<float> CameraGroundStomp = new vp_Message<float> { name = "camera ground stomp" };
    public vp_Activity Zoom = new vp_Activity();
}

public class vp_FPPlayerDamageHandler : MonoBehaviour { public float CurrentHealth = 100; }

public static class vp_LocalPlayer
{
    /// <summary>The player wields the named weapon.</summary>
    public static void SetWeaponByName(string name)
    {
        Object.FindObjectOfType<vp_FPPlayerEventHandler>().CurrentWeaponName.value = name;
        Debug.Log("player wields " + name);
    }
}

public class vp_FPInput : MonoBehaviour
{
    public static vp_FPInput instance;

    void Awake() { instance = this; }

    public void GrenadeOneShot() => StartCoroutine(Throw());

    IEnumerator Throw()
    {
        print("player throws a grenade");
        yield return new WaitForSeconds(1);
        GamePlaySoundHandler.Instance.TriggerThrowEffectGrenade();
        if (!GranadeController.instance.isAutoFire) GranadeController.instance.btnFire.SetActive(true);
    }
}

public static class vp_Utility
{
    public static void Destroy(GameObject obj) => Object.Destroy(obj);
}
