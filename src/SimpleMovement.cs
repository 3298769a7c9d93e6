/*
 * Locks and hides the cursor, then moves the object along its own axes from the movement axes and
 * mouse buttons, with Space, Y and T changing the speed.
 */
using UnityEngine;

public class SimpleMovement : MonoBehaviour
{
    public float speed;
    public float a;
    public float curA;
    public bool startAcceleration;

    public void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            startAcceleration = true;
        }
        else
        {
            startAcceleration = false;
        }

        if(startAcceleration)
        {
            // While Space is held, curA eases toward a by a small fraction each frame and is added
            // to speed, so speed keeps growing. curA keeps its value after release.
            curA = Mathf.Lerp(curA, a, Time.deltaTime * 0.04f);
            speed += curA;
        }
        transform.Translate(Vector3.forward * Input.GetAxis("Vertical") * speed);
        transform.Translate(Vector3.right * Input.GetAxis("Horizontal") * speed);
        // The left and right buttons move up and down at half speed.
        if (Input.GetMouseButton(0))
            transform.Translate(Vector3.up * speed * 0.5f);
        if (Input.GetMouseButton(1))
            transform.Translate(-Vector3.up * speed * 0.5f);

        if(Input.GetKeyDown(KeyCode.Y))
        {
            // Y and T scale speed by 1.5 in opposite directions, e.g. 10 becomes 15 and back to
            // 10.
            speed *= 1.5f;
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            speed /= 1.5f;
        }
    }
}
