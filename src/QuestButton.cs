/*
 * Quest list entry that holds its UI references and, when clicked, asks the nearest UIQuest above
 * it to show its quest.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class QuestButton : MonoBehaviour
{
	public Text text;
	public RawImage icon;
	public Quest quest;

	public GameObject progressGroup;
	public Text txtProgress;
	public Transform progressBar;
	public Text txtTime;
	
	public void Clicked()
	{
		GetComponentInParent<UIQuest>().ShowQuest(quest);
	}
}
