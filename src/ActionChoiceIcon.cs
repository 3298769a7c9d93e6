/*
 * Stores one Interaction when initiated and, on click, passes it to both the generic plot UI and
 * the dialog UI.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class ActionChoiceIcon : MonoBehaviour
{
	Interaction interaction;

	public void Initiate (Interaction _in)
	{
		interaction = _in;
	}

	public void Clicked ()
	{
		Global.code.uiGenaricPlot.ButtonActionClicked(interaction);
		Global.code.uiDialog.ButtonActionClicked(interaction);
	}
}
