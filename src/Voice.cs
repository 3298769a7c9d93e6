/*
 * Serializable bundle of audio clip arrays, one array per situation such as idling, moving,
 * engaging, reloading or being hurt.
 */
using System;
using UnityEngine;

[Serializable]
public class Voice
{
    public AudioClip[] idle;
    public AudioClip[] moving;
    public AudioClip[] engaging;
    public AudioClip[] fragout;
    public AudioClip[] flashout;
    public AudioClip[] tangoDown;
    public AudioClip[] reloading;
    public AudioClip[] needHelp;
    public AudioClip[] hurt;
}
