/*
 * Shot patterns for ballistics, plus a serializable bundle of per-weapon references and tuning
 * values that can be set in the Unity inspector.
 */
using UnityEngine;

namespace Ballistics
{
    public enum ShootingType
    {
        SingleShot = 0,
        Shotgun = 1,
        Auto = 2,
        Burst = 3,
    }

    [System.Serializable]
    public struct WeaponData
    {
        public WeaponController weapon;
        public AudioSource sound;
        public ParticleSystem particle;
        public Transform ScopePos;
        public float ReloadTime;
        public float RecoilAmount;
    }
}
