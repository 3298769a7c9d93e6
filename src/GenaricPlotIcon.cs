/*
 * A plot list entry: Initiate copies the icon, localized name, affection requirement and cost from
 * a GenaricPlot and hides the mask, and Click hands that plot to uiAgent.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class GenaricPlotIcon : MonoBehaviour
{
	public GenaricPlot genaricPlot;
	public RawImage icon;
	public Text senarioName;
	public Text txtAffectionRequirement;
	public Text txtCost;
	public GameObject mask;
	public GameObject isnew;

	public void Initiate (GenaricPlot _plot)
	{
		genaricPlot = _plot;
		icon.texture = genaricPlot.icon;
		// plotName is indexed by the language setting, so it needs an entry for each language.
		senarioName.text = genaricPlot.plotName[Global.code.uiSettings.language];
		txtAffectionRequirement.text = genaricPlot.affectionRequirement.ToString();
		mask.SetActive(false);
		txtCost.text = _plot.cost.ToString();

	}

	public void Click()
	{
		Global.code.uiAgent.SelectGenaricPlot(genaricPlot);
	}
}
