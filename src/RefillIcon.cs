/*
 * Shows a refill price as a dollar amount, or "Free" when the cost is zero or less. It registers
 * itself with the preparation screen on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefillIcon : MonoBehaviour 
{
	public Text txtamount;
	public Text txtcost;
	public Text txtcost2;
	
	public int cost;
	// Use this for initialization
	void Start () 
	{
		Global.code.uiPreparation.refillIcons.AddItemDifferentName(transform);
		Refresh();
	}
	
	public void Buy()
	{
		// CanAddMoney is asked with the negative cost, and the labels are redrawn only when it
		// agrees.
		if(Global.code.CanAddMoney(-cost))
		{
			Refresh();
		}
	}
	
	public void Refresh()
	{
		if(cost>0)
		{
		txtcost.text = "$" + cost.ToString();
		
		txtcost2.text = "$" + cost.ToString();
		}
		else
		{
		txtcost.text = "Free";
		txtcost2.text = "Free";
		}
	}
}
