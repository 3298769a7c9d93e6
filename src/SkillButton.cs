/*
 * SetPointBars shows a point count as lit bars, and Refresh hides the add-point button whenever
 * the inventory UI exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
    public Text pointsText;
    public GameObject pointButton;
    public Transform[] pointBars;

    public void OnEnable()
    {
    }


    public void AddPoint()
    {
        Refresh();
    }

    public void Refresh()
    {
        if(Global.code.uiInventory != null)
        {
            pointButton.SetActive(false);
            string transformName = transform.name;
        }
    }

    public void SetPointBars(int points)
    {
        foreach(Transform bar in pointBars)
        {
            if(bar != null)
            {
                // All bars are reset to translucent grey first, so lowering the count dims bars
                // lit by an earlier call.
                bar.GetComponent<Image>().color = Color.grey;
                Color c = bar.GetComponent<Image>().color;
                c.a = 0.7f;
                bar.GetComponent<Image>().color = c;
            }
        }
        // points must not exceed pointBars.Length. With 5 bars and 2 points, bars 0 and 1 turn
        // white and bars 2 to 4 stay grey at 0.7 alpha.
        for (int i = 0; i < points; i++)
        {
            pointBars[i].GetComponent<Image>().color = Color.white;
        }
    }
}
