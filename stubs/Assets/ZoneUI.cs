// Stand-in for the Zone UI asset (namespace Michsky.UI.Zone): a panel manager that shows one panel
// at a time through its CanvasGroup alpha, and the selector and switch widgets as value holders.
using System.Collections.Generic;
using UnityEngine;

namespace Michsky.UI.Zone
{
    public class MainPanelManager : MonoBehaviour
    {
        // The panels in index order, set by the host as the inspector would.
        [SerializeField] internal List<GameObject> panels = new List<GameObject>();

        public int currentPanelIndex = 0;

        void Start()
        {
            // As the panel-in animation at start: the current panel shows, the others stay hidden.
            for (int i = 0; i < panels.Count; i++) SetAlpha(i, i == currentPanelIndex ? 1f : 0f);
        }

        public void PanelAnim(int newPanel)
        {
            int previous = currentPanelIndex;
            for (int i = 0; i < panels.Count; i++) SetAlpha(i, i == newPanel ? 1f : 0f);
            currentPanelIndex = newPanel;
            // The previous panel's out-animation sends PanelOut to it.
            if (previous != newPanel && previous >= 0 && previous < panels.Count && panels[previous])
            {
                panels[previous].transform.SendMessage("PanelOut", SendMessageOptions.DontRequireReceiver);
            }
        }

        void SetAlpha(int index, float alpha)
        {
            GameObject panel = panels[index];
            if (!panel) return;
            CanvasGroup group = panel.GetComponent<CanvasGroup>();
            if (group) group.alpha = alpha;
        }
    }

    public class HorizontalSelector : MonoBehaviour
    {
        public int index = 0;

        // Redraws the selected item's label; here the index is all there is.
        public void Refresh()
        {
        }
    }

    public class SwitchManager : MonoBehaviour
    {
        public bool isOn = true;

        // Plays the on or off state to match isOn; here the value is all there is.
        public void Refresh()
        {
        }
    }
}
