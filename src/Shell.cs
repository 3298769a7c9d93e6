/*
 * Plays a random clip from snds when the object collides, louder for harder hits.
 */
using UnityEngine;

public class Shell : MonoBehaviour
{

    public AudioSource audioSource;
    public AudioClip[] snds;

    public void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void OnCollisionEnter(Collision col)
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        if (audioSource != null && snds.Length > 0)
        {
            // Volume is half the relative speed, e.g. 1 unit per second gives 0.5, and AudioSource
            // volume tops out at 1.
            audioSource.volume = col.relativeVelocity.magnitude * 0.5f;
            audioSource.PlayOneShot(snds[Random.Range(0, snds.Length)]);
        }
    }
}
