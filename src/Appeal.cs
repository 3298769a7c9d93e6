/*
 * Outfit component holding a spawned set transform, a defence point requirement and flags for
 * which body parts to hide.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Appeal : MonoBehaviour
{
    public bool dontLoadPrefab;
    public Transform curSet;
    public int requriedDefencePoints;

    public bool hideHair, hideHead, hideBody, hideLeg;
    public void InstantiateSet(Character _character)
    {
        
    }

    public void OccludeBodyparts()
    {
        
    }

    /// <summary>
    /// Destroying this component or its object also destroys the set object, if one is assigned.
    /// </summary>
    public void OnDestroy()
    {
        if(curSet)
            Destroy(curSet.gameObject);
    }

    public void DisMount()
    {

    }
}
