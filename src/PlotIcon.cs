/*
 * A menu button for one Plot: Initiate fills in the icon, localized name and affection
 * requirement, and Click passes the plot to the agent UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlotIcon : MonoBehaviour
{
	public Plot plot;

	public RawImage icon;

	public Text senarioName;

	public Text txtAffectionRequirement;

	public GameObject mask;

	public GameObject isnew;

	public void Initiate(Plot _plot)
	{
		plot = _plot;
		icon.texture = plot.icon;
		senarioName.text = plot.plotName[Global.code.uiSettings.language];
		txtAffectionRequirement.text = plot.affectionRequirement.ToString();
		isnew.SetActive(false);
		// Locked plots show the mask, and unlocked plots not yet completed show the new marker;
		// the button stays interactable in both cases.
		if (!plot.unlocked)
		{
			mask.SetActive(true);
			GetComponent<Button>().interactable = true;
		}
		else
		{
			mask.SetActive(false);
			GetComponent<Button>().interactable = true;
			if (!plot.completed)
			{
				isnew.SetActive(true);
			}
		}
	}

	public void Click()
	{
		Global.code.uiAgent.SelectPlot(plot);
	}
}
