/*
 * Marks a camera of an interaction that the camera icon list leaves out.
 */
using UnityEngine;

public class HiddenCam : MonoBehaviour
{
}
