/*
 * Flips PlayerPrefs isAutoFire between 0 and 1 and tells LevelManagerScript.instance to change
 * mode after saving. The button shows sprite 0 for 0 and sprite 1 for any other value; OnEnable
 * resyncs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnAutoFireHander : MonoBehaviour {


	public Sprite[] btnAutoFireSprite;
	public Image btnGAutoFire;


	void  OnEnable ()
	{
		SpriteChanger();

	}

	public void BtnOnGAutoFireClick(){

		if(PlayerPrefs.GetInt("isAutoFire")==0)
		{
			PlayerPrefs.SetInt("isAutoFire",1);


		}

		else
		{
			PlayerPrefs.SetInt("isAutoFire",0);


		}

		LevelManagerScript.instance.BtnModeChanger();
		SpriteChanger();

	}
	void SpriteChanger()
	{
		if(PlayerPrefs.GetInt("isAutoFire")==0)
		{
			btnGAutoFire.sprite=btnAutoFireSprite[0];
		}

		else
		{

			btnGAutoFire.sprite=btnAutoFireSprite[1];
		}

	}

}
