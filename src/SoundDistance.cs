/*
 * Plays clip once at start, with a delay and high-pass filtering that both grow with distance from
 * the player. It needs an AudioSource and an AudioHighPassFilter on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundDistance : MonoBehaviour
{
    public AudioClip clip;
    public float minPitch;
    public float maxPitch;


    public void Start()
    {
        if (clip != null)
        {

            StartCoroutine(Play(clip));
        }
        // The coroutine runs up to its wait before this line, so the cutoff set here is replaced
        // when the sound plays.
        GetComponent<AudioHighPassFilter>().cutoffFrequency = 0;
    }  

    public IEnumerator Play(AudioClip snd)
    {
        if (PlayerControl.code != null)
        {
            float dist = Vector3.Distance(PlayerControl.code.transform.position, transform.position);
            // The delay is the distance divided by 250, e.g. 500 units waits 2 seconds.
            yield return new WaitForSeconds(dist / 250);
            AudioHighPassFilter high = GetComponent<AudioHighPassFilter>();
            // The cutoff rises 12 Hz for each unit past 50, e.g. 300 units gives 3000. A negative
            // result disables the filter.
            high.cutoffFrequency = (dist - 50) * 12;
            if (high.cutoffFrequency < 0)
            {
                high.enabled = false;
            }
            else
            {
                high.enabled = true;
            }

            GetComponent<AudioSource>().clip = snd;
            GetComponent<AudioSource>().Play();
        }
    }
}
