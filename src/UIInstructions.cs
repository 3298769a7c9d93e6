/*
 * Shows one of six instruction pages at a time. Each button first deactivates all six panels
 * through ResetAllPages and then activates its own, and Start opens on the world page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInstructions : MonoBehaviour
{
	public RawImage pic;
	public GameObject panelGeneral;
	public GameObject panelHints;
	public GameObject panelWorld;
	public GameObject panelStrategy;
	public GameObject panelCombat;
	public GameObject panelParty;
	public Transform holder;
	public Transform textPrefab;

	public void Start ()
	{
		ResetAllPages ();
		ButtonWorld ();
	}

	public void ResetAllPages ()
	{
		panelCombat.SetActive (false);
		panelParty.SetActive (false);
		panelStrategy.SetActive (false);
		panelWorld.SetActive (false);
		panelGeneral.SetActive (false);
		panelHints.SetActive (false);
	}

	/// <summary>
	/// Clears all children of holder. Destroy is deferred, so enumerating the children while
	/// destroying them still reaches each one.
	/// </summary>
	public void ResetInstructions ()
	{
		foreach (Transform child in holder) {
			if (child != null) {
				Destroy (child.gameObject);
			}
		}
	}

	public void ButtonGeneral ()
	{
		ResetAllPages ();
		panelGeneral.SetActive (true);
	}

	public void ButtonCombat ()
	{
		ResetAllPages ();
		panelCombat.SetActive (true);
	}

	public void ButtonStrategy ()
	{
		ResetAllPages ();
		panelStrategy.SetActive (true);
	}

	public void ButtonWorld ()
	{
		ResetAllPages ();
		panelWorld.SetActive (true);
	}

	public void ButtonHints ()
	{
		ResetAllPages ();
		panelHints.SetActive (true);
	}

	public void ButtonParty ()
	{
		ResetAllPages ();
		panelParty.SetActive (true);
	}
}
