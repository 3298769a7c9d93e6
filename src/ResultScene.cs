/*
 * Holds inspector references to locators and a camera; Start is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResultScene : MonoBehaviour
{
    public Transform[] locators;
    public Transform curCamera;

    void Start()
    {
    }
}
