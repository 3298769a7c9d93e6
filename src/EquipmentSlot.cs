/*
 * Shows one equipped item of a character in a named slot, and the slot's identity comes only from
 * its GameObject name. Initiate takes the character, picks the field that matches that name and
 * passes it to GenerateIcon. GenerateIcon fills the icon, name and wear bar, or shows an empty
 * placeholder when there is no item. Click passes the same name to the inventory screen so it can
 * fill that slot.
 */
using UnityEngine;
using UnityEngine.UI;


public class EquipmentSlot : MonoBehaviour 
{
	
	public RawImage icon;
	public Image condition;
	public Text txtname;
	public Text txtinfo;
	
	public Girl girl;
	
	public void Initiate(Girl _girl)
	{
		girl = _girl;
		// A null character shows the empty placeholder. A character with an unrecognised slot name
		// leaves the display unchanged.
		if (girl)
		{
		if(transform.name=="rifle")
			{
				GenerateIcon(girl.rifle);
			}
		else
		if(transform.name=="pistol")
			{
			GenerateIcon(girl.pistol);
			}
		else
		if(transform.name=="armor")
			{
			GenerateIcon(girl.armor);
			}
		else
		if(transform.name=="helmet")
			{
			GenerateIcon(girl.helmet);
			}
		else
		if(transform.name=="equipment1")
			{
			GenerateIcon(girl.equipment1);
			}
		else
		if(transform.name=="equipment2")
			{
			GenerateIcon(girl.equipment2);
			}
		else
		if(transform.name=="equipment3")
			{
			GenerateIcon(girl.equipment3);
			}
		else
		if(transform.name=="equipment4")
			{
			GenerateIcon(girl.equipment4);
			}
		else
		if(transform.name=="equipment5")
			{
			GenerateIcon(girl.equipment5);
			}
		else
		if(transform.name=="equipment6")
			{
			GenerateIcon(girl.equipment6);
			}
		}
		else
		{
			GenerateIcon (null);
		}
	}
	
	public void GenerateIcon(Transform item)
	{
		if(item)
			{
				Item itemScript = item.GetComponent<Item>();
			icon.texture = itemScript.icon;
			txtname.text = itemScript.names[Global.code.uiSettings.language];
			txtname.gameObject.SetActive(true);
			if(condition)
				{
					// The bar shows wear, not what is left: a condition of 0.25 fills 0.75 of the
					// bar.
					condition.fillAmount = 1f-itemScript.condition;
				}
			}
		else
			{
			if(transform.name=="rifle")
			{
				icon.texture = RM.code.iconEmptyRifle;
			}
			else
			if(transform.name=="pistol")
			{
				icon.texture = RM.code.iconEmptyPistol;
			}
			else
			if(transform.name=="armor")
			{
				icon.texture = RM.code.iconEmptyArmor;
			}
			else
			if(transform.name=="helmet")
			{
				icon.texture = RM.code.iconEmptyHelmet;
			}
			else
			{
				// Any slot name other than the four listed, such as equipment1 to equipment6,
				// falls back to the grenade placeholder.
				icon.texture = RM.code.iconEmptyGrenade;
			}
				
			txtname.gameObject.SetActive(false);
			if(condition)
				{
					condition.fillAmount = 0;
				}
			}
	}
	
	public void Click()
	{
		if(girl)
		{
		Global.code.uiInventory.Open(girl,transform.name);
		}
	}
}
