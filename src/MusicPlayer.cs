/*
 * Cross-fades background music on one AudioSource. PlayMusic and PlayPreviousMusic only record the
 * next clip and raise fadeout. Update then lowers the volume, swaps the clip once it is nearly
 * silent, and raises the volume again. The first instance to wake becomes MusicPlayer.code, and
 * Start must run before either play call because both use aud.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer code;
    public AudioSource aud;
    public bool fadein;
    public bool fadeout;
    public AudioClip playingMusic;
    public AudioClip previousMusic;
    float volume;

    public void Awake()
    {
        if (code == null)
            code = this;
    }

    public void Start()
    {
        aud = GetComponent<AudioSource>();
        InvokeRepeating("CS", 1, 1);
    }

    public void CS()
    {
    }

    public void PlayMusic(AudioClip clip, bool loopable, float _volume)
    {
        // Asking for the clip that is already chosen returns early, so no fade restarts.
        if (playingMusic == clip)
            return;
        if (aud.isPlaying)
        {
            // Only a clip that is currently audible is remembered as the one to go back to.
            previousMusic = aud.clip;
        }
        aud.loop = loopable;
        fadeout = true;
        playingMusic = clip;
        volume = _volume;
    }

    public void PlayPreviousMusic(bool loopable)
    {
        fadeout = true;
        aud.loop = loopable;
        // With no remembered clip, playingMusic becomes null, so the fade-out ends with the source
        // stopped and its clip cleared.
        if (previousMusic != null)
        {
            playingMusic = previousMusic;
        }
        else
        {
            playingMusic = null;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (fadeout)
        {
            // Each frame this Lerp removes a deltaTime*2 share of the remaining volume, so the
            // volume only approaches zero and the 0.05 threshold ends the fade; at 60 fps each
            // frame keeps about 97% of the volume.
            aud.volume = Mathf.Lerp(aud.volume, 0f, Time.deltaTime * 2f);
            if (aud.volume < 0.05f)
            {
                fadeout = false;
                fadein = true;
                if (playingMusic != null)
                {
                    aud.clip = playingMusic;
                    aud.Play();
                }
                else
                {
                    aud.clip = null;
                    aud.Stop();
                }
            }
        }
        else
        {
            if (fadein)
            {
                // fadein stays set, and this Lerp runs every frame, until the source volume
                // reaches 1.
                aud.volume = Mathf.Lerp(aud.volume, volume, Time.deltaTime * 2f);
                if(aud.volume >= 1f)
                {
                    aud.volume = 1f;
                    fadeout = false;
                    fadein = false;
                }
            }
        }
    }
}
