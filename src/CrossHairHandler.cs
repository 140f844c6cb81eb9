/*
 * Shows the idle crosshair for a weapon index by setting the crosshair mesh's texture from
 * idleCrossHair; Awake starts at index 0.
 */
using UnityEngine;
/// <summary>
/// script on crosshair controll pistol
/// </summary> 
public class CrossHairHandler : MonoBehaviour 
{
	public int c_EquipWeaponID;
	public GameObject crossHair;
	public Texture[] idleCrossHair;
	public Texture[] onEnemyCrossHair;

	void Awake()
	{
		SetWeaponOffCrossHair (0);//Pistol
	}

	void Update(){

	}

	public void SetWeaponOffCrossHair(int weaponID)
	{
		crossHair.GetComponent<MeshRenderer>().material.mainTexture=idleCrossHair[weaponID];
	}
}
