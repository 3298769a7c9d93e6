/*
 * A physics-driven camera drone. While its camera object is active, Update turns input into forces
 * on the rigidbody along a yaw-only copy of the camera heading, and eases the field of view toward
 * a zoom value. TurnOn enables both the drone and its camera, while TurnOff disables only the
 * camera, which stops the input handling.
 */
using UnityEngine;

public class Drone : MonoBehaviour
{
	public Rigidbody rigid;

	public float force = 2f;

	public Transform camera;

	public Camera cam;

	public Transform forwardTransform;

	public float targetFOV;

	public bool ison;

	public AudioClip sndZoomin;

	public Transform marker;

	private void Awake()
	{
		marker.gameObject.SetActive(false);
		rigid = GetComponent<Rigidbody>();
		InvokeRepeating("Turbulance", 1f, 1f);
		cam = camera.GetComponent<Camera>();
	}

	private void Turbulance()
	{
	}

	private void Update()
	{
		if (!camera.gameObject.activeSelf)
		{
			return;
		}
		rigid.AddForce(forwardTransform.right * InputControl.code.moveX * force);
		rigid.AddForce(forwardTransform.forward * InputControl.code.moveY * force);
		if (InputControl.code.leanRightHold)
		{
			rigid.AddForce(Vector3.up * force);
		}
		if (InputControl.code.leanLeftHold)
		{
			rigid.AddForce(-Vector3.up * force);
		}
		// Copying the camera direction and then zeroing pitch and roll keeps the horizontal pushes
		// level while the camera looks up or down.
		forwardTransform.forward = camera.forward;
		forwardTransform.localEulerAngles = new Vector3(0f, forwardTransform.localEulerAngles.y, 0f);
		if (Input.GetMouseButton(1))
		{
			targetFOV = 25f;
		}
		else
		{
			targetFOV = 55f;
		}
		// Holding the right mouse button targets 25 degrees, otherwise 55; lerping by deltaTime *
		// 5 closes the gap gradually rather than snapping.
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, targetFOV, Time.deltaTime * 5f);
	}

	public void TurnOn()
	{
		ison = true;
		base.gameObject.SetActive(true);
		camera.gameObject.SetActive(true);
	}

	public void TurnOff()
	{
		ison = false;
		camera.gameObject.SetActive(false);
	}
}
