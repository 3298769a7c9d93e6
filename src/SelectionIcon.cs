/*
 * Fills a character card with portrait, name, job and lock state, plus affection when she is
 * unlocked. It also shows a badge counting her open plots, and a click opens that character in the
 * agent screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionIcon : MonoBehaviour 
{
	public RawImage icon;
	public Text charactername;
	public Text profession;
	public GameObject locked;
	
	public Girl girl;
	
	public GameObject txtNewPlot;
	
	public AffectionDisplay affectionDisplay;
	
	public void Initiate(Girl _girl)
	{
		girl = _girl;
		icon.texture = girl.profile;
		charactername.text = girl.characterName[Global.code.uiSettings.language];
		profession.text = girl.job[Global.code.uiSettings.language];
		if(girl.unlocked)
		{
		locked.SetActive(false);
		affectionDisplay.Initiate(girl);
		affectionDisplay.gameObject.SetActive(true);
		}
		else
		{
		locked.SetActive(true);
		affectionDisplay.gameObject.SetActive(false);
		}
		
		
		// The badge is hidden first and shown again only for a count above zero. Example: plots
		// that are unlocked and open, unlocked and done, and locked give a count of 1.
		txtNewPlot.SetActive(false);
		int ctr = 0;
		foreach(Plot plot in girl.plots)
		{
			if(plot.unlocked&&!plot.completed)
			{
				ctr +=1;
			}
		}
		if(ctr>0)
		{
			txtNewPlot.SetActive(true);
			// The badge's first child holds the number text.
			txtNewPlot.transform.GetChild(0).GetComponent<Text>().text = ctr.ToString();
		}
	}
	
	public void Click()
	{
		Global.code.uiAgent.Open(girl);
	}
	
}
