/*
 * Numbered button that, when clicked, selects its camera number in the current interaction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraIcon : MonoBehaviour
{
    public Text txtnumber;
    public int number;

    public void Initiate(int _number)
    {
        number = _number;
        txtnumber.text = number.ToString();
    }

    public void Click()
    {
        Global.code.curInteraction.SelectCamera(number);
    }
}
