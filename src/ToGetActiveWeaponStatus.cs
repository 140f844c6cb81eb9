using UnityEngine;
using Vectrosity;

public class ToGetActiveWeaponStatus : MonoBehaviour {

    public static ToGetActiveWeaponStatus instance = null;
    static vp_FPPlayerEventHandler m_Player = null;

    public string activeWeaponName;

	// Use this for initialization
	void Awake () {
		
		instance = this;
		// Needs a vp_FPPlayerEventHandler on this GameObject. m_Player is static, so the last
		// instance to wake sets it.
		m_Player = this.transform.GetComponent<vp_FPPlayerEventHandler>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        activeWeaponName = m_Player.CurrentWeaponName.Get();
    }
}
