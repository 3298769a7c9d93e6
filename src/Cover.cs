/*
 * At start, appends each direct child transform to coverPoses, then passes this transform to
 * Scene.code.covers.AddItem.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cover : MonoBehaviour
{
    public List<Transform> coverPoses;
    public void Start()
    {
        foreach(Transform tr in transform)
        {
            coverPoses.Add(tr);
        }
        Scene.code.covers.AddItem(transform);
    }
}
