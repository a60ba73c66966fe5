/*
 * Shows the player's bullet power level as text: the level plus one, "Max" at the ship's cap, or
 * "SMax" in super mode. Start writes the initial value and label, then UpdateText runs once after
 * one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerController : SingletonGame<PowerController>
{
	public 	Text		txtPower;
	public	Text		mesh;
	PlayerController	playerCtrl;
	public	int			levelPower;

	void Awake () 
	{
		playerCtrl = FindObjectOfType<PlayerController>();
	}
	
	void Start () 
	{
		mesh.text = (int)(playerCtrl.levelBull+1) +string.Empty;
		levelPower = playerCtrl.levelBull;
		Invoke ("UpdateText" , 1);
		txtPower.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_power) +":";
	}

	public void UpdateText()
	{
		levelPower = playerCtrl.levelBull ;
		// Super mode is checked before the cap. The cap is 9 plus a stored "LimitPower" value per
		// ship type (default 0), so a bonus of 2 shows Max at levelBull 11.
		if(playerCtrl.super)
		{
			if (mesh!=null)
				mesh.text = "SMax";
		}
		else
		if(playerCtrl.levelBull ==  (9+ PlayerPrefs.GetInt ("LimitPower"+(Player.Instance.GetTypeShip()+1),0)))
		{
			if (mesh!=null)
				mesh.text = "Max";
		}
		else
		{
			if (mesh!=null)
				mesh.text = (int)(playerCtrl.levelBull+1) +string.Empty;
		}	
	}
}
