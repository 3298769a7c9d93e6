/*
 * Shows one save slot as "new game" or "continue", based on whether an Easy Save 2 file named
 * after slotindex exists. For example, slot 2 checks the file "2.txt". Click starts a new game or
 * loads that file by the same test, and ButtonDelete removes the file and redraws the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSlotIcon : MonoBehaviour 
{
	public RawImage icon;
	public Text date;
	
	public GameObject newGame;
	public GameObject continueGame;
	
	public int slotindex;
	
	
	void Start () 
	{
	}
	
	public void Initiate()
	{
		if(ES2.Exists(slotindex.ToString() + ".txt"))
		{
				newGame.SetActive(false);
	 			continueGame.SetActive(true);
			date.gameObject.SetActive(true);
			// The date lives under a tag inside the save file. A save without that tag keeps
			// whatever date text was there before.
			if(ES2.Exists(slotindex.ToString() + ".txt" + "?tag=" + "date"))
				{
				
				date.text = ES2.Load<string>(slotindex.ToString() + ".txt" + "?tag=" + "date");
				}
		}
		else
		{
			newGame.SetActive(true);
			continueGame.SetActive(false);
			date.gameObject.SetActive(false);
		}
	}
	
	public void Click()
	{
		if(ES2.Exists(slotindex.ToString() + ".txt"))
		{
			Global.code.ButtonLoadGame(slotindex);
		}
		else
		{
			Global.code.ButtonNewGame(slotindex);
		}
	}
	
		public void ButtonDelete()
	{
		if(ES2.Exists(slotindex.ToString() + ".txt"))
		{
			ES2.Delete(slotindex.ToString() + ".txt");
			// Redrawing right after the delete flips the slot back to its new-game state.
			Initiate();
		}
	}

}
