/*
 * On every enable, plays a random clip from audioClip through audioSource, or through the attached
 * source if none is set.
 */
using UnityEngine;

public class RandomSound : MonoBehaviour
{
	public AudioClip[] audioClip;
	public AudioSource audioSource;

	public void OnEnable()
	{
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
		int rndIndex = Random.Range(0, audioClip.Length);
		audioSource.clip = audioClip[rndIndex];
		audioSource.Play();
	}
}
