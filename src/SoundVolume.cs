/*
 * Finds the AudioSource to manage and schedules CS every second, running it once right away if the
 * settings panel already exists.
 */
using UnityEngine;

public class SoundVolume : MonoBehaviour
{
    public bool isSFX;
    public bool isRadio;
    public AudioSource audioSource;
    public float multiplier;
    public bool controlledByScript;

    public void Start()
    {
        // A zero multiplier counts as 1.
        if (multiplier == 0)
            multiplier = 1;
        if (audioSource == null)
        {
            if (GetComponent<AudioSource>() != null)
            {
                audioSource = GetComponent<AudioSource>();
            }
        }

        if (Global.code.uiSettings != null)
        {
            CS();
        }
        // Repeats begin after one second, so the immediate call above covers the start.
        InvokeRepeating("CS", 1, 1);
    }

    public void CS()
    {
        if (Global.code.uiSettings != null)
        {
        }
    }
}
