// Shop, storage, equipment slots and gun mods, driven through the host as a player clicks them.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShopTests
{
    static Girl Anna { get { return Global.code.girls.GetItemWithName("Anna").GetComponent<Girl>(); } }

    /// <summary>
    /// Bought items and unequipped gear both land in this list, parented to the inventory
    /// transform.
    /// </summary>
    static CommonArray Storage { get { return Global.code.uiInventory.items; } }

    [Fact]
    public void ShopListsShowsInfoBuysIntoStorageAndRefusesWithoutMoney()
    {
        NewGame();
        UIShop shop = Global.code.uiShop;
        // With false, the shop lists seven weapons; ShowInfo fills the name, magazine size and
        // fire rate fields from the chosen one.
        Do("call UIShop Open false", "call ShopWeaponButton#3 ShowInfo");
        Assert.Equal(7, shop.iconGroup.childCount);
        Assert.Equal("$ 2500", shop.iconGroup.GetChild(3).GetComponent<ShopWeaponButton>().txtcost.text);
        Assert.Equal("Assault Rifle", shop.txtItemName.text);
        Assert.Equal("30", shop.txtMagSize.text);
        Assert.Equal("700", shop.txtFireRate.text);

        Do("call ShopWeaponButton#3 Buy");
        // A new game starts with 5000, so the 2500 rifle leaves 2500.
        Assert.Equal(2500, Global.code.money);
        Assert.Same(Global.code.uiInventory.transform, Storage.GetItemWithName("Assault Rifle").parent);
        Transform hints = Global.code.uiCombat.rollHintPanel.transform;
        // Each purchase adds a hint as the last child of the roll hint panel.
        Assert.Equal("Bought Assault Rifle", hints.GetChild(hints.childCount - 1).GetComponentInChildren<Text>().text);

        // A weapon costing more than the 2500 left is refused: money and storage stay as they
        // were, the prompt is set and sndNoMoney plays.
        Do("call ShopWeaponButton#5 Buy");
        Assert.Equal(2500, Global.code.money);
        Assert.Null(Storage.GetItemWithName("Sniper Rifle"));
        Assert.Equal("Not Enough Money", Global.code.uiCombat.prompt.text);
        Assert.Same(RM.code.sndNoMoney, RM.code.aud.lastOneShot);

        Do("call UIShop ButtonShowEquipments", "call ShopWeaponButton#0 ShowInfo");
        Assert.Equal(5, shop.iconGroup.childCount);
        Assert.Equal("Stops rounds to the torso.", shop.txtItemDescription.text);
        // Where Close returns depends on how the shop was opened: panel 7 after Open false, and 12
        // after Open true with gifts shown.
        Do("call UIShop Close");
        Assert.Equal(7, Global.code.mainPanelManager.currentPanelIndex);
        Do("call UIShop Open true", "call UIShop ButtonShowGifts", "call UIShop Close");
        Assert.Equal(12, Global.code.mainPanelManager.currentPanelIndex);
    }

    [Fact]
    public void StorageListsOwnersAndASlotEquipsFromItAndUnequipsIntoIt()
    {
        NewGame();
        Girl anna = Anna;
        Transform oldRifle = anna.rifle;
        Do("call UIShop Open false", "call ShopWeaponButton#4 Buy", "call UIInventory Open");
        Transform icons = Global.code.uiInventory.iconGroup;
        // Storage lists ten icons, including gear worn by girls, with the wearer in txtowner.
        Assert.Equal(10, icons.childCount);
        Assert.Equal("Battle Rifle", icons.GetChild(1).GetComponent<InventoryItemIcon>().txtname.text);
        Assert.Equal("Anna", icons.GetChild(3).GetComponent<InventoryItemIcon>().txtowner.text);

        // Slot 10 is Anna's rifle slot; picking icon 1 equips the Battle Rifle under her
        // transform, moves her old rifle into storage and updates the preparation label.
        Do("call UIPreparation Open Raid", "call EquipmentSlot#10 Click", "call InventoryItemIcon#1 Click");
        Assert.Equal("Battle Rifle", anna.rifle.name);
        Assert.Same(anna.transform, anna.rifle.parent);
        Assert.True(Storage.CheckItem(oldRifle));
        Assert.Equal("Battle Rifle", Global.code.uiPreparation.icons.items[1].GetComponent<AgentSelectionIcon>().slots[0].txtname.text);

        Transform pistol = anna.pistol;
        // Clicking a filled slot, here the pistol, unequips it into storage and leaves the girl's
        // field null.
        Do("call EquipmentSlot#11 Click", "call InventoryItemIcon#0 ShowInfo");
        Assert.Null(anna.pistol);
        Assert.True(Storage.CheckItem(pistol));
        Assert.Equal(0, Global.code.overlayPanelManager.currentPanelIndex);
    }

    [Fact]
    public void ASlotListsOnlyItsTypeAndTakingAnotherGirlsItemLeavesHer()
    {
        NewGame();
        Girl anna = Anna, kate = Global.code.playerGirl;
        Transform annaArmor = anna.armor, kateArmor = kate.armor;
        Do("call UIPreparation Open Raid", "call EquipmentSlot#2 Click");
        Transform icons = Global.code.uiInventory.iconGroup;
        // The slot lists three icons; children 1 and 2 are checked to be armor.
        Assert.Equal(3, icons.childCount);
        for (int i = 1; i < 3; i++) Assert.Equal(SlotType.armor, icons.GetChild(i).GetComponent<InventoryItemIcon>().item.GetComponent<Item>().slotType);

        // Picking Anna's armor for Kate moves it, clears Anna's slot and her label, and sends
        // Kate's old armor to storage.
        Do("call InventoryItemIcon#1 Click");
        Assert.Same(annaArmor, kate.armor);
        Assert.Null(anna.armor);
        Assert.True(Storage.CheckItem(kateArmor));
        Assert.False(Global.code.uiPreparation.icons.items[1].GetComponent<AgentSelectionIcon>().slots[2].txtname.gameObject.activeSelf);
        Assert.Same(kate, Global.code.uiPlayer.equipmentSlots[2].girl);
    }

    /// <summary>
    /// Prices are read in the order the icons sit under iconGroup, so the sorting can be checked.
    /// </summary>
    static int[] ShopPrices() { return Global.code.uiShop.iconGroup.Cast<Transform>().Select(i => i.GetComponent<ShopWeaponButton>().item.GetComponent<Item>().cost).ToArray(); }

    [Fact]
    public void SortingShowsTheListedItemsAgainByPrice()
    {
        NewGame();
        Do("call UIShop Open false", "call UIShop SortPriceUp");
        // Weapons are sorted from cheapest up; equipment from dearest down, with the two 300 items
        // tied.
        Assert.Equal(new[] { 500, 1500, 1800, 2500, 3500, 6000, 8000 }, ShopPrices());
        Do("call UIShop ButtonShowEquipments", "call UIShop SortPriceDown");
        Assert.Equal(new[] { 1200, 800, 400, 300, 300 }, ShopPrices());
    }

    [Fact]
    public void BuyingAModInstallsItsMultipliersAndLocksTheOtherScope()
    {
        NewGame();
        WeaponRaycast gun = Anna.rifle.GetComponent<WeaponRaycast>();
        // The base values are captured before any mod, so each multiplier can be checked against
        // them.
        float inaccuracy = gun.inaccuracy, handling = gun.recoilRevoerySpeed, damage = gun.damage, speed = gun.muzzleSpeed, noise = gun.firingNoise;
        Do("call UIInventory Open", "call InventoryItemIcon#2 ShowInfo");
        Assert.Equal(3, Global.code.uiInventory.modGroup.childCount);
        Do("click buttonInstall#0");
        // The red dot sight costs 400, so 5000 becomes 4600; it multiplies inaccuracy by 0.8 and
        // recoil recovery by 1.1, e.g. 2.0 becomes 1.6.
        Assert.Equal(4600, Global.code.money);
        Assert.True(gun.GetComponent<Item>().mods.GetItemWithName("Red Dot Sight").GetComponent<Item>().purchased);
        Assert.Equal(inaccuracy * 0.8f, gun.inaccuracy, 4);
        Assert.Equal(handling * 1.1f, gun.recoilRevoerySpeed, 4);

        GunModIcon scope = Global.code.uiInventory.modGroup.GetChild(1).GetComponent<GunModIcon>();
        // Once one sight is bought, the scope icon shows its disabled cover and its install button
        // is not interactable, so clicking buys nothing.
        Assert.True(scope.disabled.activeSelf);
        Assert.False(scope.buttonInstall.GetComponent<Button>().interactable);
        Do("click buttonInstall#0");
        Assert.Equal(4600, Global.code.money);
        Assert.False(gun.GetComponent<Item>().mods.GetItemWithName("4x Scope").GetComponent<Item>().purchased);
        GunModIcon silencer = Global.code.uiInventory.modGroup.GetChild(2).GetComponent<GunModIcon>();
        Assert.False(silencer.disabled.activeSelf);

        // The silencer costs 600, taking 4600 to 4000, and scales damage and muzzle speed by 0.95
        // and firing noise by 0.3.
        Do("click buttonInstall#1");
        Assert.Equal(4000, Global.code.money);
        Assert.Equal(damage * 0.95f, gun.damage, 4);
        Assert.Equal(speed * 0.95f, gun.muzzleSpeed, 4);
        Assert.Equal(noise * 0.3f, gun.firingNoise, 4);

        // In a mission her copy of the gun fires with the silenced sound.
        Ready(0, 1);
        // The first blue team unit is Anna's, linked through ID.girl; tempRifle is her gun's copy
        // in the mission, which is what fires.
        Transform annaUnit = Scene.code.blueteam.items[0];
        Assert.Same(Anna, annaUnit.GetComponent<ID>().girl);
        annaUnit.GetComponent<ID>().tempRifle.GetComponent<WeaponRaycast>().OpenFire();
        // The silenced shot shows as some AudioSource holding a clip with that name.
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip && s.clip.name == "Assault Rifle silenced shot");
    }
}
