/*
 * Shows the notice by activating its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINotice : MonoBehaviour
{

    public void ShowNotice()
    {
        gameObject.SetActive(true);
    }
}
