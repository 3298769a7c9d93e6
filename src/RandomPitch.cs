/*
 * Plays the attached AudioSource once at a random pitch between min and max.
 */
using UnityEngine;

public class RandomPitch : MonoBehaviour
{
	public float min = 0.8f;
	public float max = 1f;

	public void Start()
	{
		GetComponent<AudioSource>().pitch = Random.Range(min, max);
		GetComponent<AudioSource>().Play();
	}
}
