/*
 * Drives the inventory overlay. It keeps a storage list of item transforms and rebuilds a grid of
 * item icons from that storage plus the gear worn by unlocked girls and the player, filtered by
 * the slot name the panel was opened with. It also fills a details pane for the picked item. Open
 * stores the girl and slot name, clears the details pane, plays the overlay animation and calls
 * Refresh. ShowGunInfo calls Refresh on the global inventory panel too, so picking an item also
 * rebuilds the icon grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInventory : MonoBehaviour
{

    public Transform iconGroup;
    public Transform itemicon;
    public CommonArray items;

    public GameObject gunInfoGroup;
    public GameObject itemInfoGroup;

    public Transform modIconPrefab;
    public Transform modGroup;

    public Image damageFill;
    public Image muzzleSpeedFill;
    public Image recoilFill;
    public Image accuracyFill;

    public Text txtMagSize;
    public Text txtFireRate;
    public Text txtItemName;
    public Text txtItemDescription;
    public Text txtMoney;

    public Girl girl;
    public string slotname;


    public Transform selectedItem;

    public void Start()
    {
        InitiateOriginalItems();
    }
    public void InitiateOriginalItems()
    {
        // Replaces each non-null storage entry with a fresh instance parented under this panel, so
        // afterwards the list holds instances rather than the assigned originals; null entries
        // stay null.
        for (int i = 0; i < items.items.Count; i++)
        {
            if (items.items[i])
            {
                items.items[i] = Utility.Instantiate(items.items[i]);
                items.items[i].SetParent(transform);
            }
        }
    }

    /// <summary>
    /// Adds the item to the storage list that Refresh reads and parents it under this panel,
    /// keeping list membership and parenting together.
    /// </summary>
    public void AddItemToStorage(Transform item)
    {
        items.AddItem(item);
        item.SetParent(this.transform);
    }

    /// <summary>
    /// Does nothing while the tutorial blocks the action. Otherwise the slot name given here sets
    /// the filter Refresh applies; for example, "pistol" shows only pistol-type items.
    /// </summary>
    public void Open(Girl _girl, string _slotname)
    {
        if (!Global.code.uiTutorial.CanProceedAction())
        {
            return;
        }

        girl = _girl;
        slotname = _slotname;

        // A null item hides both info groups and blanks the name, and this call also triggers a
        // grid rebuild before the one below.
        ShowGunInfo(null);

        Global.code.overlayPanelManager.PanelAnim(5);
        Refresh();
    }

    /// <summary>
    /// Maps the slot name to a slot type the same way Refresh does: all eight equipment slots share
    /// one type and unknown names stay none. It then calls ShowInfo on every icon whose item is
    /// parented directly under the current girl and matches that type.
    /// </summary>
    void AutoSelectSlotItem()
    {
        SlotType slotType = SlotType.none;
        switch (slotname)
        {
            case "rifle":
                slotType = SlotType.rifle;
                break;
            case "pistol":
                slotType = SlotType.pistol;
                break;
            case "armor":
                slotType = SlotType.armor;
                break;
            case "helmet":
                slotType = SlotType.helmet;
                break;
            case "equipment1":
                slotType = SlotType.equipment;
                break;
            case "equipment2":
                slotType = SlotType.equipment;
                break;
            case "equipment3":
                slotType = SlotType.equipment;
                break;
            case "equipment4":
                slotType = SlotType.equipment;
                break;
            case "equipment5":
                slotType = SlotType.equipment;
                break;
            case "equipment6":
                slotType = SlotType.equipment;
                break;
            case "equipment7":
                slotType = SlotType.equipment;
                break;
            case "equipment8":
                slotType = SlotType.equipment;
                break;
        }

        // Needs girl to be set, because its transform is compared for every icon that holds an
        // item.
        foreach (Transform ti in iconGroup)
        {
            Transform itemt = ti.GetComponent<InventoryItemIcon>().item;
            if (itemt && itemt.parent == girl.transform)
            {
                if (itemt.GetComponent<Item>().slotType == slotType)
                {
                    ti.GetComponent<InventoryItemIcon>().ShowInfo();
                }
            }
        }
    }

    public void Open()
    {
        if (!Global.code.uiTutorial.CanProceedAction())
        {
            return;
        }

        // "all" switches off type filtering in Refresh, so every stored and every worn item gets
        // an icon.
        slotname = "all";
        ShowGunInfo(null);

        Global.code.overlayPanelManager.PanelAnim(5);
        Refresh();
    }

    public void Close()
    {
        Global.code.overlayPanelManager.PanelAnim(0);
    }

    /// <summary>
    /// Rebuilds the icon grid in this order: old icons are destroyed, an icon with a null item is
    /// added, then stored items, then worn items, each filtered by slot type unless slotname is
    /// "all".
    /// </summary>
    public void Refresh()
    {
        foreach (Transform t in iconGroup)
        {
            Destroy(t.gameObject);
        }

        // The first icon in the grid always carries a null item, placed ahead of every real item.
        GenerateItemIcon(null);

        // Names outside this list, including "all", leave the type as none; the "all" case is
        // handled further down by skipping the filter.
        SlotType slotType = SlotType.none;
        switch (slotname)
        {
            case "rifle":
                slotType = SlotType.rifle;
                break;
            case "pistol":
                slotType = SlotType.pistol;
                break;
            case "armor":
                slotType = SlotType.armor;
                break;
            case "helmet":
                slotType = SlotType.helmet;
                break;
            case "equipment1":
                slotType = SlotType.equipment;
                break;
            case "equipment2":
                slotType = SlotType.equipment;
                break;
            case "equipment3":
                slotType = SlotType.equipment;
                break;
            case "equipment4":
                slotType = SlotType.equipment;
                break;
            case "equipment5":
                slotType = SlotType.equipment;
                break;
            case "equipment6":
                slotType = SlotType.equipment;
                break;
            case "equipment7":
                slotType = SlotType.equipment;
                break;
            case "equipment8":
                slotType = SlotType.equipment;
                break;
        }

        // Collects the pistol, rifle, armor and helmet of every unlocked girl, then those of the
        // player, skipping empty slots. Gear of locked girls is left out.
        CommonArray carr = new CommonArray();
        foreach (Transform t in Global.code.girls.items)
        {
            Girl girl = t.GetComponent<Girl>();
            if (girl.unlocked)
            {
                if (girl.pistol)
                {
                    carr.AddItem(girl.pistol);
                }
                if (girl.rifle)
                {
                    carr.AddItem(girl.rifle);
                }
                if (girl.armor)
                {
                    carr.AddItem(girl.armor);
                }
                if (girl.helmet)
                {
                    carr.AddItem(girl.helmet);
                }
            }
        }

        if (Global.code.playerGirl.pistol)
        {
            carr.AddItem(Global.code.playerGirl.pistol);
        }
        if (Global.code.playerGirl.rifle)
        {
            carr.AddItem(Global.code.playerGirl.rifle);
        }
        if (Global.code.playerGirl.armor)
        {
            carr.AddItem(Global.code.playerGirl.armor);
        }
        if (Global.code.playerGirl.helmet)
        {
            carr.AddItem(Global.code.playerGirl.helmet);
        }

        // Stored items are added before worn items, so the grid order is the blank icon, then
        // storage, then equipped gear.
        if (slotname == "all")
        {
            foreach (Transform ti in items.items)
            {
                if (ti)
                {
                    GenerateItemIcon(ti);
                }
            }
        }
        else
        {
            foreach (Transform ti in items.items)
            {
                // The filter reads an Item component from every non-null stored transform and
                // compares it with the type chosen from slotname above.
                if (ti && ti.GetComponent<Item>().slotType == slotType)
                {
                    GenerateItemIcon(ti);
                }
            }
        }

        if (slotname == "all")
        {
            foreach (Transform ti in carr.items)
            {
                if (ti)
                {
                    GenerateItemIcon(ti);
                }
            }
        }
        else
        {
            foreach (Transform ti in carr.items)
            {
                if (ti && ti.GetComponent<Item>().slotType == slotType)
                {
                    GenerateItemIcon(ti);
                }
            }
        }

        // The money text is updated on every rebuild.
        txtMoney.text = Global.code.money.ToString();
    }

    /// <summary>
    /// Instantiates an icon, binds it to the item (null is passed by Refresh for the first icon),
    /// parents it under the grid and resets local scale to one, which parenting may otherwise
    /// change.
    /// </summary>
    public Transform GenerateItemIcon(Transform item)
    {
        Transform iic = Instantiate(itemicon);
        iic.GetComponent<InventoryItemIcon>().Initiate(item);
        iic.SetParent(iconGroup);
        iic.localScale = Vector3.one;
        return iic;
    }

    /// <summary>
    /// Fills the details pane. Items with a WeaponRaycast get weapon stats and mod icons, other
    /// items get their description, and null clears the pane. Every path ends by rebuilding the
    /// inventory grid.
    /// </summary>
    public void ShowGunInfo(Transform item)
    {
        if (item)
        {
            selectedItem = item;
            WeaponRaycast gun = item.GetComponent<WeaponRaycast>();
            Ballistics.Weapon wep = item.GetComponent<Ballistics.Weapon>();
            // Name and description arrays are indexed by the language setting, so each item needs
            // an entry for every language index in use.
            txtItemName.text = item.GetComponent<Item>().names[Global.code.uiSettings.language];
            if (gun)
            {
                gunInfoGroup.SetActive(true);
                itemInfoGroup.SetActive(false);

                // Bars are scaled against fixed ceilings: damage 50 gives 0.5 and muzzle speed 250
                // gives 0.5. Recoil 1.5 gives (3 - 1.5) / 3 = 0.5 and inaccuracy 0.5 gives (2 -
                // 0.5) / 2 = 0.75, so lower recoil and inaccuracy fill more of the bar.
                damageFill.fillAmount = gun.damage / 100f;
                muzzleSpeedFill.fillAmount = gun.muzzleSpeed / 500f;
                recoilFill.fillAmount = (3 - gun.recoil) / 3f;
                accuracyFill.fillAmount = (2 - gun.inaccuracy) / 2f;

                txtMagSize.text = gun.magSize.ToString();
                // Shots per minute from the seconds between shots, truncated to an integer: an
                // interval of 0.25 gives 240, and 0.07 gives 857.
                txtFireRate.text = ((int)(60f / gun.interval)).ToString();

                // Old mod icons are cleared first, then one icon is added for each entry in the
                // item's mod list.
                foreach (Transform t in modGroup)
                {
                    Destroy(t.gameObject);
                }

                foreach (Transform t in item.GetComponent<Item>().mods.items)
                {
                    Transform g = Utility.Instantiate(modIconPrefab);
                    g.SetParent(modGroup);
                    g.localScale = Vector3.one;
                    g.GetComponent<GunModIcon>().Initiate(t.GetComponent<Item>());
                }
            }
            else
            {
                // Non-weapon items hide the gun stats and show their localized description
                // instead.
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
        // Goes through the global reference rather than this instance. It runs on every call,
        // including the null call from Open, so Open performs two rebuilds in a row.
        Global.code.uiInventory.Refresh();
    }

}
