/*
 * The data of an inventory item prefab: a weapon, a piece of equipment, a gift or a weapon mod (a
 * weapon's mods are child Items listed in mods). Names and descriptions are indexed by the
 * settings' language. condition runs from 0 (worn out) to 1 (new). A mod's factors multiply the
 * weapon's numbers when WeaponRaycast installs it, so 1 leaves a number unchanged.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public string[] names;
	public string[] descriptions;
	public Texture icon;
	public Sprite iconbg;
	public int cost;
	public ItemType itemType;
	public SlotType slotType;
	public float condition = 1f;
	public bool purchased;
	public CommonArray mods;
	public bool isScope;
	public bool isSilencer;
	public int addaffection;
	public float speedReduction;

	[Header("Mod")]
	public float modFiringNoiseReduction = 1f;
	public float modSpreadReduction = 1f;
	public float modInaccuracyReduction = 1f;
	public float modRecoilReduction = 1f;
	public float muzzleSpeedIncrease = 1f;
	public float modHandlingIncrease = 1f;
	public float modDamageIncrease = 1f;
	public float modRofIncrease = 1f;
	public int modMagSizeIncrease;

	// The item's own price, kept when GetCost first runs, so that cost can carry the bought mods.
	[SerializeField] int ownCost = -1;

	// The item's worth as it stands, left in cost: its own price and the price of each mod bought for it.
	public int GetCost()
	{
		if (ownCost < 0)
		{
			ownCost = cost;
		}
		cost = ownCost;
		foreach (Transform mod in mods.items)
		{
			if (mod && mod.GetComponent<Item>().purchased)
			{
				cost += mod.GetComponent<Item>().cost;
			}
		}
		return cost;
	}
}
