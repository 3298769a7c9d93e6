/*
 * Registers itself in the shop's upgradeIcons, shows its cost as "$ 150" for a cost of 150, and
 * rebuilds the shop list when bought.
 */
using UnityEngine;
using UnityEngine.UI;


public class UpgradeIcon : MonoBehaviour {

	public GameObject[] points;

	public Text txtCost;

	public int cost;

	public void Start()
    {
		Global.code.uiShop.upgradeIcons.AddItem(transform);
	}

	public void Refresh(){
		txtCost.text = "$ "+cost;
	}

	public void BuyUpgrade()
    {
		Global.code.uiShop.Refresh();
	}
}
