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
		if ((bool)girl)
		{
			if ((bool)Global.code.uiGenaricPlot.girlModel)
			{
				Object.Destroy(Global.code.uiGenaricPlot.girlModel.gameObject);
			}
			Transform transform = Utility.Instantiate(Global.code.uiGenaricPlot.girlPrefab);
			Global.code.uiGenaricPlot.girlModel = transform;
			// Removing Character, ID and NavMeshAgent leaves a model driven only by the animator
			// controller set below.
			Object.Destroy(transform.GetComponent<Character>());
			Object.Destroy(transform.GetComponent<ID>());
			Object.Destroy(transform.GetComponent<UnityEngine.AI.NavMeshAgent>());
			transform.SetParent(loc);
			transform.position = loc.position;
			transform.rotation = loc.rotation;
			transform.GetComponent<Animator>().runtimeAnimatorController = controller;
			Transform transform2 = RM.code.emotionPrefab;
			transform2 = Utility.Instantiate(transform2);
			transform2.SetParent(transform);
			// The affection slider starts at 0-99, but in 40 of 100 cases it is rerolled to 0-69,
			// so low values come up more often.
			transform2.GetComponent<UpdateSlider>().loving = Random.Range(0, 100);
			if (Random.Range(0, 100) < 40)
			{
				transform2.GetComponent<UpdateSlider>().loving = Random.Range(0, 70);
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
		int num = Random.Range(0, cameras.Length);
		if (num != curCamIndex)
		{
			SelectCamera(num);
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
		foreach (GameObject obj in cameras)
		{
			obj.SetActive(false);
		}
		cameras[curCamIndex].SetActive(true);
		LookTargetController[] array = Object.FindObjectsOfType<LookTargetController>();
		if (array.Length != 0)
		{
			foreach (LookTargetController lookTargetController in array)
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
