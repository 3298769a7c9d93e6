/*
 * Stages one story interaction. It can spawn a fresh girl model at loc driven by this
 * interaction's animator controller, then chooses which of its cameras is live and points every
 * eye-movement look target at it. Interact first records itself as Global.code.curInteraction,
 * which Interplay.Click later compares by name against the scene's interaction list.
 */
using RealisticEyeMovements;
using UnityEngine;

public class Interaction : MonoBehaviour
{
	public GameObject[] cameras;

	public Transform loc;

	public RuntimeAnimatorController controller;

	public int curCamIndex;

	public float headWeight = 1f;

	public DatingReply[] positiveReplies;

	public void Interact(bool randomcamera, int cameraIndex, Girl girl)
	{
		Global.code.curInteraction = this;
		if (girl)
		{
			if (Global.code.uiGenaricPlot.girlModel)
			{
				Object.Destroy(Global.code.uiGenaricPlot.girlModel.gameObject);
			}
			Transform model = Utility.Instantiate(Global.code.uiGenaricPlot.girlPrefab);
			Global.code.uiGenaricPlot.girlModel = model;
			// Removing Character, ID and NavMeshAgent leaves a model driven only by the animator
			// controller set below.
			Object.Destroy(model.GetComponent<Character>());
			Object.Destroy(model.GetComponent<ID>());
			Object.Destroy(model.GetComponent<UnityEngine.AI.NavMeshAgent>());
			model.SetParent(loc);
			model.position = loc.position;
			model.rotation = loc.rotation;
			model.GetComponent<Animator>().runtimeAnimatorController = controller;
			Transform emotion = RM.code.emotionPrefab;
			emotion = Utility.Instantiate(emotion);
			emotion.SetParent(model);
			// The affection slider starts at 0-99, but in 40 of 100 cases it is rerolled to 0-69,
			// so low values come up more often.
			emotion.GetComponent<UpdateSlider>().loving = Random.Range(0, 100);
			if (Random.Range(0, 100) < 40)
			{
				emotion.GetComponent<UpdateSlider>().loving = Random.Range(0, 70);
			}
		}
		// A random camera takes precedence over cameraIndex, and an index of -1 falls back to
		// camera 0.
		if (randomcamera)
		{
			SelectRandomCamera();
		}
		else if (cameraIndex != -1)
		{
			SelectCamera(cameraIndex);
		}
		else
		{
			SelectCamera(0);
		}
		Global.code.interactionManager.RefreshCameraIcons();
	}

	public void SelectRandomCamera()
	{
		// If the roll repeats the current index, nothing changes.
		int randomIndex = Random.Range(0, cameras.Length);
		if (randomIndex != curCamIndex)
		{
			SelectCamera(randomIndex);
		}
	}

	public void SelectCamera(int index)
	{
		// Cameras carrying SeCam are used only when Global.code.extention is set; otherwise a
		// random camera is tried instead, and the current one stays until another is chosen.
		if ((bool)cameras[index].GetComponent<SeCam>() && !Global.code.extention)
		{
			SelectRandomCamera();
			return;
		}
		curCamIndex = index;
		foreach (GameObject cam in cameras)
		{
			cam.SetActive(false);
		}
		cameras[curCamIndex].SetActive(true);
		LookTargetController[] lookTargets = Object.FindObjectsOfType<LookTargetController>();
		if (lookTargets.Length != 0)
		{
			foreach (LookTargetController lookTargetController in lookTargets)
			{
				// Look targets aim at the camera's first child when it has one, and otherwise at
				// the camera itself.
				if (cameras[curCamIndex].transform.childCount > 0)
				{
					lookTargetController.SetTarget(cameras[curCamIndex].transform.GetChild(0));
				}
				else
				{
					lookTargetController.SetTarget(cameras[curCamIndex].transform);
				}
			}
		}
		// Resets the agent's random camera timer after every switch.
		Global.code.uiAgent.randomCameraTimer = 0;
	}
}
