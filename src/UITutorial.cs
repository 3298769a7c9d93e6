/*
 * Tutorial overlay. Open records the step in Global.code.tutorialIndex, hides both groups, and
 * shows group1 for step 1 or group2 for step 2; other steps show an empty panel. Close hides
 * everything. CanProceedAction gates opening the shop.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour {

    public GameObject[] group1;

    public GameObject[] group2;

    // Use this for initialization
    void Start () {
        
    }

    public void Open(int step)
    {
        Global.code.tutorialIndex = step;
        gameObject.SetActive(true);
        DisableAllTutorialContents();

        switch (step)
        {
            case 1:
                foreach (GameObject go in group1)
                {
                    go.SetActive(true);
                }
                break;
            case 2:
                foreach (GameObject go in group2)
                {
                    go.SetActive(true);
                }
                break;
        }

    }

    void DisableAllTutorialContents()
    {
        foreach (GameObject go in group1)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in group2)
        {
            go.SetActive(false);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
        DisableAllTutorialContents();
    }

    public bool CanProceedAction()
    {
        return true;
    }
}
