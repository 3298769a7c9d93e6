/*
 * Shows a gift with its price and handles giving it: buying adds affection, shows a random reply,
 * and removes and destroys the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftIcon : MonoBehaviour 
{
	public Text txtcost;
	public Text txtname;
	public RawImage icon;
	public Image bgicon;
	
	Transform gift;

	public void Initiate(Transform _gift)
	{
		gift = _gift;
		Item theItem = gift.GetComponent<Item>();
		theItem.GetCost();
		txtcost.text = "$ " + theItem.cost.ToString();
		icon.texture = theItem.icon;
		bgicon.sprite = theItem.iconbg;
		txtname.text = theItem.names[Global.code.uiSettings.language];
	}
	
	public void Buy()
	{
		Global.code.uiAgent.affectionDisplay.AddAffection(gift.GetComponent<Item>().addaffection);
		// Random.Range with ints excludes the upper bound, so the index always falls in 0 to
		// Length-1.
		Global.code.uiAgent.ShowDialogBubble(Global.code.giftReplies[Random.Range(0,Global.code.giftReplies.Length)].text[Global.code.uiSettings.language]);
		// The item is taken out of the inventory list before it is destroyed, and then the gift
		// list is rebuilt.
		Global.code.uiInventory.items.RemoveItem(gift);
		Destroy(gift.gameObject);
		Global.code.uiAgent.OpenGifts();
	}
}
