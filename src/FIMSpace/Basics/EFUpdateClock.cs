/*
 * Names the three Unity update loops so that a setting can pick one.
 */
namespace FIMSpace.Basics
{
    public enum EFUpdateClock
    {
        Update = 0,
        LateUpdate = 1,
        FixedUpdate = 2,
    }
}
