/*
 * Shows one inventory entry and equips or unequips it on the character and slot that the inventory
 * screen has selected. Initiate draws the item's name, price, owner, whether it has a bought mod
 * and whether it is selected. A null item draws an empty entry. Click moves the item into the
 * current slot, sends any item already there back to storage and clears the slot of any character
 * who held it before. ShowInfo shows the weapon details, or, on an empty entry, goes to
 * RemoveItem, which empties the slot. Each path ends by closing the inventory and refreshing the
 * preparation and player panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Ballistics;

public class InventoryItemIcon : MonoBehaviour 
{
	public RawImage icon;
	public Text txtname;
	public Text txtcost;
	public Transform item;
	public GameObject equipButton;
	public GameObject modified;
	public GameObject selection;
	public Text txtowner;
	
	public void Initiate(Transform _item)
	{
		// This is reset first because the loop below can only switch it on. If any one of the
		// item's mods is bought, the flag shows.
		modified.SetActive(false);
		if(_item)
		{
			item = _item;
			Item itemAttachment = item.GetComponent<Item>();
			WeaponRaycast weaponScript = item.GetComponent<WeaponRaycast>();
			Weapon weapon = item.GetComponent<Weapon>();
			
			itemAttachment.GetCost();
			txtname.gameObject.SetActive(true);
			txtcost.gameObject.SetActive(true);
			icon.texture = itemAttachment.icon;
			txtname.text = itemAttachment.names[Global.code.uiSettings.language];
			txtcost.text = "$ " + itemAttachment.cost.ToString();

			
			
			// An item whose parent holds a Girl counts as equipped by that character, so her name
			// is shown as the owner.
			if(_item.parent&&_item.parent.GetComponent<Girl>())
			{
				txtowner.gameObject.SetActive(true);
				txtowner.text = _item.parent.GetComponent<Girl>().characterName[Global.code.uiSettings.language];
			}
			
			else
			{	
				txtowner.gameObject.SetActive(false);
			}
			
			
				foreach(Transform mod in itemAttachment.mods.items)
				{
					if(mod.GetComponent<Item>().purchased)
					{
						modified.SetActive(true);
					}
				}
				
			// The highlight marks the entry that matches the item currently chosen in the
			// inventory.
			if(Global.code.uiInventory.selectedItem&&Global.code.uiInventory.selectedItem==item)
				{
					selection.SetActive(true);
				}
			else
				{
					selection.SetActive(false);
				}
		}
		else
		{
			icon.texture = RM.code.emptyIcon;
			txtname.gameObject.SetActive(false);
			txtcost.gameObject.SetActive(false);
			equipButton.SetActive(false);
			txtowner.gameObject.SetActive(false);
		}
		
		// In the "all" view there is no target slot, so the equip button is hidden. It is also
		// hidden on an empty entry.
		if(Global.code.uiInventory.slotname == "all" || !_item)
		{
			equipButton.SetActive(false);
		}
		else
		{
			equipButton.SetActive(true);
		}
	}
	
	public void Click()
	{
		// Every case follows the same order. First, the item in this character's slot, if any,
		// goes back to storage. Next, the matching slot of the item's current owner is cleared.
		// Last, the item is assigned. The slot name chooses both the field of the target character
		// and the field cleared on the previous owner. A slot name matching no case skips straight
		// to the reparenting below.
		switch(Global.code.uiInventory.slotname)
		{
			case "rifle":
				if(Global.code.uiInventory.girl.rifle)
				{
					Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.rifle);
				}
				RM.code.PlayOneShot(RM.code.sndEquipWeapon);
				// item.parent still points to the previous owner here. That holds only because
				// SetParent runs after the switch. Reparenting first would clear the target's own
				// slot instead, and leave the old owner still holding the item.
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().rifle = null;
				}
				Global.code.uiInventory.girl.rifle = item;
				
				break;
			case "pistol":
				if(Global.code.uiInventory.girl.pistol)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.pistol);
				}
				RM.code.PlayOneShot(RM.code.sndEquipWeapon);
				if(item.parent.GetComponent<Girl>())
				{
					item.parent.GetComponent<Girl>().pistol = null;
				}
				Global.code.uiInventory.girl.pistol = item;
					break;
			case "armor":
				if(Global.code.uiInventory.girl.armor)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.armor);
				}
				RM.code.PlayOneShot(RM.code.sndEquipArmor);
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().armor = null;
				}
				Global.code.uiInventory.girl.armor = item;
					break;
			case "helmet":
				if(Global.code.uiInventory.girl.helmet)
				{
					Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.helmet);
				}
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().helmet = null;
				}
				RM.code.PlayOneShot(RM.code.sndEquipArmor);
				Global.code.uiInventory.girl.helmet = item;
					break;
			case "equipment1":
				if(Global.code.uiInventory.girl.equipment1)
				{
					Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment1);
				}
				RM.code.PlayOneShot(RM.code.sndEquipEquipment);
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().equipment1 = null;
				}
				Global.code.uiInventory.girl.equipment1 = item;
					break;
			case "equipment2":
				if(Global.code.uiInventory.girl.equipment2)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment2);
				}
				RM.code.PlayOneShot(RM.code.sndEquipEquipment);
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().equipment2 = null;
				}
				Global.code.uiInventory.girl.equipment2 = item;
					break;
			case "equipment3":
				if(Global.code.uiInventory.girl.equipment3)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment3);
				}
				RM.code.PlayOneShot(RM.code.sndEquipEquipment);
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().equipment3 = null;
				}
				Global.code.uiInventory.girl.equipment3 = item;
					break;
			case "equipment4":
				if(Global.code.uiInventory.girl.equipment4)
				{
					Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment4);
				}
				RM.code.PlayOneShot(RM.code.sndEquipEquipment);
				if(item.parent.GetComponent<Girl>())
				{
					item.parent.GetComponent<Girl>().equipment4 = null;
				}
				Global.code.uiInventory.girl.equipment4 = item;
					break;
			case "equipment5":
				if(Global.code.uiInventory.girl.equipment5)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment5);
				}
				RM.code.PlayOneShot(RM.code.sndEquipEquipment);
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().equipment5 = null;
				}
				Global.code.uiInventory.girl.equipment5 = item;
					break;
			case "equipment6":
				if(Global.code.uiInventory.girl.equipment6)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment6);
				}
				RM.code.PlayOneShot(RM.code.sndEquipEquipment);
				if(item.parent.GetComponent<Girl>())
				{
				item.parent.GetComponent<Girl>().equipment6 = null;
				}
				Global.code.uiInventory.girl.equipment6 = item;
					break;
		}
		
				
		
		// The new parent marks the item as owned by this character, which Initiate reads to show
		// the owner. The item also leaves the unequipped storage list.
		item.SetParent(Global.code.uiInventory.girl.transform);
		Global.code.uiInventory.items.RemoveItem(item);
		
		Global.code.uiInventory.Close();
		Global.code.uiPreparation.Refresh();
		Global.code.uiPlayer.Refresh();
	}
	
	public void ShowInfo()
	{
		if(item)
		{
			Global.code.uiInventory.ShowGunInfo(item);
		}
		else
			RemoveItem();
	}
	
	void RemoveItem()
	{
		RM.code.PlayOneShot(RM.code.sndUnequip);
		// The sound plays before the switch, so it plays even when the slot is already empty or
		// the slot name matches no case.
		switch(Global.code.uiInventory.slotname)
		{
			case "rifle":
				if(Global.code.uiInventory.girl.rifle)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.rifle);
				}
				Global.code.uiInventory.girl.rifle = null;
					break;
			case "pistol":
				if(Global.code.uiInventory.girl.pistol)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.pistol);
				}
				Global.code.uiInventory.girl.pistol = null;
					break;
			case "armor":
				if(Global.code.uiInventory.girl.armor)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.armor);
				}
				Global.code.uiInventory.girl.armor = null;
					break;
			case "helmet":
				if(Global.code.uiInventory.girl.helmet)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.helmet);
				}
				Global.code.uiInventory.girl.helmet = null;
					break;
			case "equipment1":
				if(Global.code.uiInventory.girl.equipment1)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment1);
				}
				Global.code.uiInventory.girl.equipment1 = null;
					break;
			case "equipment2":
				if(Global.code.uiInventory.girl.equipment2)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment2);
				}
				Global.code.uiInventory.girl.equipment2 = null;
					break;
			case "equipment3":
				if(Global.code.uiInventory.girl.equipment3)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment3);
				}
				Global.code.uiInventory.girl.equipment3 = null;
					break;
			case "equipment4":
				if(Global.code.uiInventory.girl.equipment4)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment4);
				}
				Global.code.uiInventory.girl.equipment4 = null;
					break;
			case "equipment5":
				if(Global.code.uiInventory.girl.equipment5)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment5);
				}
				Global.code.uiInventory.girl.equipment5 = null;
					break;
			case "equipment6":
				if(Global.code.uiInventory.girl.equipment6)
				{
				Global.code.uiInventory.AddItemToStorage(Global.code.uiInventory.girl.equipment6);
				}
				Global.code.uiInventory.girl.equipment6 = null;
					break;
		}
		
		Global.code.uiInventory.Close();
		Global.code.uiPreparation.Refresh();
		Global.code.uiPlayer.Refresh();
	}
}
