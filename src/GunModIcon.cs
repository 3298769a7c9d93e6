/*
 * Shows one weapon mod for the weapon selected in the inventory and lets the player buy it.
 * Initiate also blocks a second scope: an unbought scope is disabled when another scope on the
 * same weapon is already bought. ButtonPurchase charges the cost and marks the mod bought, then
 * redraws the inventory views.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunModIcon : MonoBehaviour 
{
	public RawImage icon;
	public Text txtname;
	public Text txtinfo;
	public Text txtcost;
	
	public Item mod;
	
	public GameObject bought;
	public GameObject notbought;
	public GameObject disabled;
	public GameObject buttonInstall;
	

	
	public void Initiate(Item _mod)
	{
		mod = _mod;
		icon.texture = mod.icon;
		txtname.text = mod.names[Global.code.uiSettings.language];
		txtinfo.text = mod.descriptions[Global.code.uiSettings.language];
		txtcost.text = "$" + mod.GetCost().ToString();
		
		if(!mod.purchased&&mod.isScope)
		{
		// Example: if scope B is already bought and this icon shows unbought scope A, the loop
		// finds B and disables A's install button.
		foreach(Transform scope in Global.code.uiInventory.selectedItem.GetComponent<Item>().mods.items)
			{
			if(scope.GetComponent<Item>().isScope)
				{
				if(scope.GetComponent<Item>().purchased&&mod.transform!=scope)
				{
				disabled.SetActive(true);
				buttonInstall.GetComponent<Button>().interactable = false;
				break;
				}
				}
			}
		}
		buttonInstall.SetActive(!mod.purchased);
		bought.SetActive(mod.purchased);
		notbought.SetActive(!mod.purchased);
		txtcost.gameObject.SetActive(!mod.purchased);
	}
	
	
	public void ButtonPurchase()
	{
		// Because of the order of the checks, no money is taken when the mod is already bought.
		// The mod is marked only if AddMoney reports success.
		if(!mod.purchased&&Global.code.AddMoney(-mod.GetCost()))
		{
			mod.purchased = true;
			WeaponRaycast weapon = Global.code.uiInventory.selectedItem.GetComponent<WeaponRaycast>();
			// Only weapons tagged "Insta" get the mod applied at once through InstallMod.
			if(weapon.gameObject.tag=="Insta")
			{
				weapon.InstallMod(mod);
			}
			Global.code.uiInventory.ShowGunInfo(Global.code.uiInventory.selectedItem);
			Global.code.uiInventory.Refresh();
		}
	}
	
	
}
