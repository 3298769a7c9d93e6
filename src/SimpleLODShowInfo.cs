/*
 * Draws a black "LOD n" label offsetY units above the object on each GUI pass.
 */
using UnityEngine;

public class SimpleLODShowInfo : MonoBehaviour
{
    public LODSwitcher lodSwitcher;
    public float offsetY = 2;

    void OnGUI()
    {
        if (lodSwitcher != null)
        {
            var sceneLocation = Camera.main.WorldToScreenPoint(this.transform.position + new Vector3(0, offsetY, 0));
            // Positive z means the point is in front of the camera.
            if (sceneLocation.z > 0)
            {
                GUIStyle style = new GUIStyle(GUI.skin.label);
                style.normal.textColor = Color.black;
                style.alignment = TextAnchor.LowerCenter;
                // Flips y because GUI coordinates start at the top left.
                GUI.Label(new Rect(sceneLocation.x - 50, Screen.height - sceneLocation.y - 20, 100, 20), "LOD " + lodSwitcher.GetLODLevel(), style);
            }
        }
    }
}
