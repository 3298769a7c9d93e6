/*
 * Keeps the camera-icon bar visible only while an interaction is active, checking this each frame.
 * RefreshCameraIcons rebuilds one icon for each camera that can be shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InteractionManager : MonoBehaviour 
{
	public Transform cameraIconGroup;
	public Transform cameraIconPrefab;
	
	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update () 
	{
		if(Global.code.curInteraction)
		{ 
		cameraIconGroup.gameObject.SetActive(true);
		
		}
		else
		{
		cameraIconGroup.gameObject.SetActive(false);
		}
	}
	
	public void RefreshCameraIcons()
	{
		cameraIconGroup.gameObject.SetActive(true);
		foreach(Transform icon in cameraIconGroup)
		{
		// Destroy takes effect at the end of the frame, so the old icons may still count as
		// children for the rest of this frame.
		Destroy(icon.gameObject);
		}
		
		int i = 0;
		// Hidden cameras are skipped, and SeCam cameras are skipped unless the extention flag is
		// set.
		foreach(GameObject cam in Global.code.curInteraction.cameras)
		{
			bool show = true;
			if(cam.GetComponent<SeCam>())
			{
				if(!Global.code.extention)
				{
					show = false;
				}
			}
			
			if(cam.GetComponent<HiddenCam>())
			{
				show = false;
			}
			
			if(show)
			{
			Transform newCameraIcon = Instantiate(cameraIconPrefab);
			newCameraIcon.SetParent(cameraIconGroup);
			newCameraIcon.localScale = Vector3.one;
			newCameraIcon.name = cam.name;
			newCameraIcon.GetComponent<CameraIcon>().Initiate(i);
			}
			// i still counts skipped cameras, so each icon keeps the index of its camera in the
			// cameras array.
			i++;
		}
	}
}
