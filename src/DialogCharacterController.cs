/*
 * Every IK pass, aims the Animator's look-at at the main camera using weights set in the
 * inspector.
 */
using UnityEngine;

public class DialogCharacterController : MonoBehaviour
{
    private Animator anim;

    public float mainweight;

    public float headweight;

    public float eyeweight;

    public float bodyweight;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Unity calls this only for layers with IK Pass enabled, and Camera.main must exist.
    /// </summary>
    private void OnAnimatorIK(int layerIndex)
    {
        anim.SetLookAtPosition(Camera.main.transform.position);
        anim.SetLookAtWeight(mainweight, bodyweight, headweight, eyeweight);
    }
}
