/*
 * A picture in every language: Localize shows the one that UISettings.language picks, at Start and
 * whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationPic : MonoBehaviour
{
	public Sprite[] pics;

	public void Start()
	{
		Localize();
	}

	public void Localize()
	{
		GetComponent<Image>().sprite = pics[Global.code.uiSettings.language];
	}
}
