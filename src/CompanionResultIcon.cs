/*
 * Shows a companion's dialog icon, her name in the current language and her affection meter.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompanionResultIcon : MonoBehaviour
{
    public AffectionDisplay affectionDisplay;
    public RawImage icon;
    public Text txtname;

    void Start()
    {
        
    }

    public void Initiate(Girl girl)
    {
        // Hands the girl to the display, whose repeating update then animates her affection.
        affectionDisplay.Initiate(girl);
        icon.texture = girl.dialogIcon;
        txtname.text = girl.characterName[Global.code.uiSettings.language];
    }

    public void Refresh()
    {

    }
}
