/*
 * Shop panel. When the tutorial allows it, Open or OpenGiftShop switches to panel 1, lists weapons
 * or gifts and clears the info area. Close returns to preparation or to the agent menu, depending
 * on how the shop was opened. Refresh builds one ShopWeaponButton per non-null item of the current
 * category. ShowGunInfo fills the stat bars or the description, and the sort methods reorder the
 * listed icons by price.
 */
using UnityEngine;
using UnityEngine.UI;

using Ballistics;

using System.Collections.Generic;

public class UIShop : MonoBehaviour{

	public string curCategory;

	public Transform iconGroup;

	public Transform itemicon;

	public GameObject gunInfoGroup;

	public GameObject itemInfoGroup;

	public CommonArray upgradeIcons;

	public Image damageFill;

	public Image muzzleSpeedFill;

	public Image recoilFill;

	public Image accuracyFill;

	public Text txtMagSize;

	public Text txtFireRate;

	public Text txtItemName;

	public Text txtItemDescription;

	public Text txtArmorRate;

	public Text txtSpeedReduction;

	/// <summary>
	/// Set by Open; OpenGiftShop always clears it.
	/// </summary>
	bool backToPreparation;

    public void Open(bool _backToPreparation){

		if (!Global.code.uiTutorial.CanProceedAction())
		{
			return;
		}

		backToPreparation = _backToPreparation;

		Global.code.mainPanelManager.PanelAnim(1);
		ButtonShowWeapons();
		ShowGunInfo(null);
	}

	public void OpenGiftShop()
    {
		if (!Global.code.uiTutorial.CanProceedAction())
		{
			return;
		}

		backToPreparation = false;

		Global.code.mainPanelManager.PanelAnim(1);
		ButtonShowGifts();
		ShowGunInfo(null);
	}

	public void Close(){

        if (backToPreparation)
        {
			Global.code.uiPreparation.Open(Global.code.uiPreparation.curmission);
			return;
		}
		Global.code.uiAgentMenu.Open();
	}

    public void Refresh()
    {
        foreach (Transform icon in iconGroup)
        {
			// Destroy takes effect at the end of the frame, so the old icons are still children
			// while the new ones are added.
			Destroy(icon.gameObject);
        }

        // An unknown category leaves the group empty.
        if (curCategory == "allWeapons")
        {
			InstantiateIcon(RM.code.pistols.items);
			InstantiateIcon(RM.code.shotguns.items);
			InstantiateIcon(RM.code.smgs.items);
			InstantiateIcon(RM.code.rifles.items);
			InstantiateIcon(RM.code.snipers.items);
			InstantiateIcon(RM.code.machineguns.items);
		}
		else if (curCategory == "allEquipments")
        {
			InstantiateIcon(RM.code.allEquipments.items);
		}
        else if (curCategory == "allGifts")
        {
			InstantiateIcon(RM.code.allGifts.items);
		}
	}

	void InstantiateIcon(List<Transform> items)
    {
        foreach (Transform weapon in items)
        {
			if (weapon)
            {
				Transform clone = Instantiate(itemicon);
				clone.GetComponent<ShopWeaponButton>().Initiate(weapon);
				clone.SetParent(iconGroup);
				clone.localScale = Vector3.one;
			}
        }
    }

	public void ShowGunInfo(Transform item)
    {
		if (item)
        {
			// Names and descriptions are indexed by the language setting.
			txtItemName.text = item.GetComponent<Item>().names[Global.code.uiSettings.language];
			WeaponRaycast weaponRaycast = item.GetComponent<WeaponRaycast>();
			Weapon weapon = item.GetComponent<Weapon>();
			Item gift = item.GetComponent<Item>();
			if (weaponRaycast)
			{
				gunInfoGroup.SetActive(true);
				itemInfoGroup.SetActive(false);
				// Each bar is a fraction of a fixed maximum: damage over 100, muzzle speed over
				// 500, and recoil and inaccuracy inverted. A recoil of 1.5 fills (3 - 1.5) / 3 =
				// 0.5, and an inaccuracy of 0.5 fills 0.75. fillAmount is clamped to the range 0
				// to 1.
				damageFill.fillAmount = weaponRaycast.damage / 100;
				muzzleSpeedFill.fillAmount = weapon.bulletInfo.muzzleSpeed / 500;
				recoilFill.fillAmount = (3-weaponRaycast.recoil) / 3;
				accuracyFill.fillAmount = (2 - weaponRaycast.inaccuracy) / 2;

				txtMagSize.text = weaponRaycast.magSize.ToString();
                // Shows 60 / interval truncated, so an interval of 0.1 shows 600.
                txtFireRate.text = ((int)(60 / weaponRaycast.interval)).ToString();
            }
			else
			{
				gunInfoGroup.SetActive(false);
				itemInfoGroup.SetActive(true);
				txtItemDescription.text = item.GetComponent<Item>().descriptions[Global.code.uiSettings.language];
			}
		}
        else
        {
			gunInfoGroup.SetActive(false);
			itemInfoGroup.SetActive(false);
			txtItemName.text = "";
		}
	}

	public void SortPriceUp(){
		ShowSorted(Utility.BubbleSortLowestPrice);
	}

	public void SortPriceDown(){
		ShowSorted(Utility.BubbleSortHighestPrice);
	}

	// Shows the listed items again in the order sort leaves them.
	void ShowSorted(System.Action<Transform[]> sort){
		// Destroy is deferred, so GetChild(i) still finds every old icon during this loop. The
		// sorted icons are then added after them.
		Transform[] items = new Transform[iconGroup.childCount];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = iconGroup.GetChild(i).GetComponent<ShopWeaponButton>().item;
			Destroy(iconGroup.GetChild(i).gameObject);
		}
		sort(items);
		InstantiateIcon(new List<Transform>(items));
	}

	public void ButtonShowEquipments(){
		curCategory = "allEquipments";
		Refresh ();
	}

	public void ButtonShowWeapons(){
		curCategory = "allWeapons";
		Refresh ();
	}

	public void ButtonShowGifts(){
		curCategory = "allGifts";
		Refresh();
	}
}
