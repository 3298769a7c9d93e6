/*
 * Fills a shop entry with the icon, name and cost of an item that carries an Item component.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyWeaponButton : MonoBehaviour
{
    public RawImage icon;
    public Text txtname;
    public Text txtcost;
    public Text txtdamage;
    public Text txtrpm;
    public Text txtclipsize;
    public Text txtrange;


    public Transform item;

    public void Initiate(Transform _item)
    {
        item = _item;
        // The item must carry an Item component, or the lines below fail.
        Item itemData = item.GetComponent<Item>();
        WeaponRaycast weaponRaycast = item.GetComponent<WeaponRaycast>();

        icon.texture = itemData.icon;
        txtname.text = itemData.name;
        txtcost.text = itemData.cost.ToString();
    }

    public void Buy()
    {
    }
}
