/*
 * Makes this object trail target by easing a deltaTime*6 share of the gap each frame, reparents it
 * under Global one frame after Start, and destroys it once target becomes null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerTracker : MonoBehaviour
{
    public Transform target;

    public void Start()
    {
        StartCoroutine(Initiate());
    }

    public IEnumerator Initiate()
    {
        yield return null;
        transform.parent = Global.code.transform;
    }

    public void Update()
    {
        if (target == null)
        {
            Destroy(this.gameObject);
        }
        if (target != null)
        {
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 6f);
        }
    }

}
