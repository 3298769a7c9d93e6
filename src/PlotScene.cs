/*
 * Root of a story scene. On Awake it collects its reflection probes, interactions and plot steps,
 * including inactive ones, and binds each step to a girl found by name in the global character
 * list. Initeract shows one interaction at a time. Start begins the scene music and restarts the
 * probes.
 */
using UnityEngine;

public class PlotScene : MonoBehaviour
{
	public PlotStep[] plotSteps;

	public Interaction[] interactions;

	public AudioClip music;

	public ReflectionProbe[] reflectionProbes;

	public void Awake()
	{
		reflectionProbes = GetComponentsInChildren<ReflectionProbe>();
		Initiate();
	}

	public void Initiate()
	{
		interactions = GetComponentsInChildren<Interaction>(true);
		plotSteps = GetComponentsInChildren<PlotStep>(true);
		foreach (PlotStep plotStep in plotSteps)
		{
			// Requires a character named girlName in Global.code.allCharacters that has a Girl
			// component.
			plotStep.girl = Global.code.allCharacters.GetItemWithName(plotStep.girlName).GetComponent<Girl>();
		}
	}

	/// <summary>
	/// Passes no girl, so no model is spawned; index must be within interactions.
	/// </summary>
	public void Initeract(int index, bool randomcamera, int cameraIndex)
	{
		if (interactions.Length == 0)
		{
			return;
		}
		foreach (Interaction interaction in interactions)
		{
			interaction.gameObject.SetActive(false);
		}
		interactions[index].gameObject.SetActive(true);
		interactions[index].Interact(randomcamera, cameraIndex, null);
	}

	public void Initeract(Interaction interaction)
	{
		foreach (Interaction each in interactions)
		{
			each.gameObject.SetActive(false);
		}
		interaction.gameObject.SetActive(true);
		// Always opens camera 0 without randomizing.
		interaction.Interact(false, 0, null);
	}

	public void Start()
	{
		if (music)
		{
			MusicPlayer.code.PlayMusic(music, true, 1f);
		}
		// Probes are switched off at Start and back on 0.5 seconds later through ResetProbe;
		// destroyed entries are skipped.
		if (reflectionProbes.Length != 0)
		{
			for (int i = 0; i < reflectionProbes.Length; i++)
			{
				if (reflectionProbes[i])
				{
					reflectionProbes[i].gameObject.SetActive(false);
				}
			}
			Invoke("ResetProbe", 0.5f);
		}
	}

	private void ResetProbe()
	{
		for (int i = 0; i < reflectionProbes.Length; i++)
		{
			if (reflectionProbes[i])
			{
				reflectionProbes[i].gameObject.SetActive(true);
			}
		}
	}
}
