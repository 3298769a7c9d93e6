/*
 * A text in every language: Localize shows the one that UISettings.language picks, at Start and
 * whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
	[Multilingual]
	public string[] texts;

	public void Start()
	{
		Localize();
	}

	public void Localize()
	{
		GetComponent<Text>().text = texts[Global.code.uiSettings.language];
	}
}
