/*
 * Shows a squad member's portrait, hotkey label and health fill in combat. Initiate stores the ID
 * and key, and Refresh redraws them from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlCombatIcon : MonoBehaviour 
{
	public ID _ID;
	public string keynum;
	public Text txtkey;
	public Text txtmeter;
	public RawImage icon;
	public Image healthfill;
	public GameObject iconFollowing;
	public GameObject iconEngaging;
	// Use this for initialization
	void Start () 
	{
		healthfill.fillAmount = 1;
	}
	
	public void Initiate(ID id, string _keynum)
	{
		_ID = id;
		keynum = _keynum;
		Refresh();
	}
	
	public void Refresh()
	{
		icon.texture = _ID.girl.dialogIcon;
		healthfill.fillAmount = (_ID.health/_ID.maxHealth);
		txtkey.text = keynum;
			
	}
	

}
