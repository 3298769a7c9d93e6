/*
 * Shows a weapon for sale with its price, buys a copy of it, and opens its details in the shop.
 */
using UnityEngine;
using UnityEngine.UI;
using Ballistics;

public class ShopWeaponButton : MonoBehaviour 
{
	public RawImage icon;
	public Text txtname;
	public Text txtcost;
	public Transform item;
	public GameObject ownedIcon;
	public GameObject equippedIcon;
	
	public void Initiate(Transform _item)
	{
		item = _item;
		Item itemAttachment = item.GetComponent<Item>();
		// GetCost's return value is not used here. The label reads the cost field afterwards.
		itemAttachment.GetCost();

		icon.texture = itemAttachment.icon;

		txtname.text = itemAttachment.names[Global.code.uiSettings.language];
		txtcost.text = "$ " + itemAttachment.cost.ToString();
	}
	

	
	public void Buy()
	{
		Item itemAttachment = item.GetComponent<Item>();	
		// AddMoney with the negative cost decides whether the purchase goes ahead. Only on success
		// is a copy made.
		if(Global.code.AddMoney(-itemAttachment.cost))
		{
			// A new instance goes to storage, so the shop's template item stays available for
			// further purchases.
			Transform newItem = Utility.Instantiate(item);
			Global.code.uiInventory.AddItemToStorage(newItem);
			Global.code.uiCombat.AddRollHint("Bought " + itemAttachment.names[Global.code.uiSettings.language], Color.white);
		}
	}
	
	
	public void ShowInfo()
	{
		Global.code.uiShop.ShowGunInfo(item);
	}
	
}
