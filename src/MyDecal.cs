/*
 * Varies a spawned decal in Start: a uniform scale in [minscale, maxscale] when minscale is
 * positive, optional unparenting, and a random z spin unless norotation is set.
 */
using UnityEngine;

public class MyDecal : MonoBehaviour
{
    public float minscale;
    public float maxscale;
    public bool unparent;
    public bool norotation = false;
    void Start()
    {
        if (minscale > 0)
        {
            var scale = Random.Range(minscale, maxscale);
            transform.localScale = new Vector3(scale, scale, scale);
        }
        if (unparent)
        {
            transform.parent = null;
        }
        if (!norotation)
        { 
            // The int overload of Random.Range gives whole degrees from 0 to 359.
            transform.localEulerAngles = new Vector3(-180f, 0f, Random.Range(0, 360));
        }
    }
}
