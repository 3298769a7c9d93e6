/*
 * Camera component exposed through a static reference. It shakes its own rotation on request and
 * eases xBias from 2 toward zero each frame. Shake nudges pitch and yaw randomly for 15 frames and
 * halves its strength each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RPGCamera : MonoBehaviour
{
	public static RPGCamera code;

	public Transform muzzleLocator;

	Transform myTransform;

	public float xBias;

	public Camera cam;

	public void Awake()
	{
		code = this;
		myTransform = transform;
		cam = GetComponent<Camera>();
		xBias = 2;
	}
	public void OnEnable()
	{
		code = this;
		myTransform = transform;
	}

	public void CS()
	{
	}
	public IEnumerator Shake(float _shake)
	{
		float shake = _shake;
		for (int i = 0; i < 15; i++)
		{
			Vector3 rot = transform.localEulerAngles;
			rot.x += Random.Range(0, -shake);
			rot.y += Random.Range(-shake, shake);
			transform.localEulerAngles = rot;
			shake *= .5f;

			yield return null;
		}
	}
	public IEnumerator ExplosionEffect(float intensity)
	{
		for (int i = 0; i < 2; i++)
		{
			// With intensity 1 this starts a shake of strength 10, then 0.05 s later a second of
			// strength 5.
			StartCoroutine(Shake(intensity * 10 - i * intensity * 5));
			yield return new WaitForSeconds(.05f);
		}
	}
	public void HitScreenEffect(float intensity)
	{
		StartCoroutine(Shake(intensity * .02f));
	}
	public void LateUpdate()
	{
		xBias = Mathf.Lerp(xBias, 0, Time.deltaTime * 5);
	}
}
