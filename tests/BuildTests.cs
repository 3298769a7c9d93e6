// The rules of the game's own registry, item and unit classes that the jobs rest on.
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void CommonArrayFindsByNameSkipsSameNamesAndDropsDestroyedItems()
    {
        Play.Fresh();
        var list = new CommonArray();
        Transform anna = new GameObject("Anna").transform, copy = new GameObject("Anna").transform, bea = new GameObject("Bea").transform;
        // AddItemDifferentName skips a transform whose name is already listed, even though copy is
        // a different object, so the list keeps anna and bea.
        list.AddItemDifferentName(anna);
        list.AddItemDifferentName(copy);
        list.AddItemDifferentName(bea);
        Assert.Equal(new[] { anna, bea }, list.items);
        Assert.Same(bea, list.GetItemWithName("Bea"));
        Assert.Null(list.GetItemWithName("Cleo"));
        // CheckItem goes by the object itself, not its name: anna is found, its same-named copy is
        // not.
        Assert.True(list.CheckItem(anna));
        Assert.False(list.CheckItem(copy));
        Object.Destroy(anna.gameObject);
        // Object.Destroy takes effect only at the end of the frame, so a frame passes before
        // ArrangeItems can drop the destroyed entry.
        Play.Frames(1);
        list.ArrangeItems();
        Assert.Equal(new[] { bea }, list.items);
    }

    [Fact]
    public void ItemCostCountsBoughtModsOnly()
    {
        Play.Fresh();
        var gun = Play.Make<Item>("Rifle");
        gun.cost = 1000;
        // Each mod is made under the gun and added to its mods list; only the scope is bought.
        foreach (var (name, cost, bought) in new[] { ("Scope", 300, true), ("Silencer", 200, false) })
        {
            var mod = Play.Make<Item>(name, gun.transform);
            mod.cost = cost;
            mod.purchased = bought;
            gun.mods.AddItem(mod.transform);
        }
        // cost is left at the price with the bought mods; again, or on a copy, no mod counts twice.
        Assert.Equal(1300, gun.GetCost());
        Assert.Equal(1300, gun.cost);
        Assert.Equal(1300, gun.GetCost());
        Assert.Equal(1300, Object.Instantiate(gun).GetCost());
    }

    [Fact]
    public void IdArmourTakesTheUnpiercedShareThenHealthUntilDeathAndReviveRestores()
    {
        Play.Fresh();
        var id = Play.Make<ID>("Unit");
        Item vest = Play.Make<Item>("Vest");
        id.girl = Play.Make<Girl>("Girl", id.transform);
        id.girl.armor = vest.transform;
        id.armorTorso = 20f;
        id.armorTorsoMax = 100f;
        id.armorHead = id.armorHeadMax = 100f;
        // Of 40 damage, 25 percent (10) pierces; the other 30 meets 20 armour, which takes 20 and
        // passes 10, so health drops 20 to 80 and the vest's condition follows the emptied armour
        // to 0.
        id.HitTorso(null, 40f, 0.25f);
        Assert.Equal(0f, id.armorTorso);
        Assert.Equal(80f, id.health);
        Assert.Equal(0f, vest.condition);
        // At 0.5 piercing, 20 goes to head armour (100 to 80) and 20 to health (80 to 60), and the
        // hit counts as a headshot.
        id.HitHead(null, 40f, 0.5f);
        Assert.Equal(80f, id.armorHead);
        Assert.Equal(60f, id.health);
        Assert.True(id.headshot);
        id.HitLimbs(null, 30f);
        Assert.Equal(30f, id.health);
        // 40 damage on 30 health stops at 0, not below.
        id.HitLimbs(null, 40f);
        Assert.Equal(0f, id.health);
        // Once dead, the heal and the next hit leave health at 0; only Revive restores it, to
        // maxHealth, and clears the headshot.
        id.AddHealth(10);
        id.HitLimbs(null, 5f);
        Assert.Equal(0f, id.health);
        id.Revive();
        Assert.Equal(id.maxHealth, id.health);
        Assert.False(id.headshot);
    }
}
