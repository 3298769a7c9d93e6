/*
 * Holds the player's settings, applies them to the audio mixer, screen and quality level, and
 * saves them through ES2 to Settings.txt. Each Change method stores its value in a field and
 * mirrors it to its widget. LoadSettings therefore reads the stored tags into the fields and then
 * replays them through those methods. Start loads at once and localizes the scene a second later;
 * Open reloads and PanelOut saves. Localization and closing disable every TextBG's
 * HorizontalLayoutGroup and re-enable it half a second later through SetLayoutGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

using System.Diagnostics;

using Michsky.UI.Zone;


public class UISettings:MonoBehaviour{

	public CommonArray keybindingButtons;

	public int language;

    public bool tutorial;

	public float fov = 60;

	public float sfxVolume;

	public float radioVolume;

	public float musicVolume;

	public float mouseSensitivity;

	public bool invertX;

	public bool invertY;

	public int graphicQuality;

	public int resolution;

	public bool vsync;

	public bool windowed;

	public AudioMixer masterMixer;

    public SwitchManager switchInvertX;

	public SwitchManager switchInvertY;

	public Slider sliderMusicVolume;

	public Slider sliderSFXVolume;

	public Slider sliderRadioVolume;

	public Slider sliderSensitivity;

	public Slider sliderFOV;

	public HorizontalSelector selectorLanguage;

	public SwitchManager switchTutorial;

	public SwitchManager switchWindowed;

	public SwitchManager switchVsync;

	public HorizontalSelector selectorGraphicQuality;

	public HorizontalSelector selectorResolution;

    public void Start()
    {
        // Initiate runs one second after Start, after LoadSettings has already set the language.
        Invoke("Initiate", 1);
		LoadSettings();
	}

    void Initiate()
    {
        foreach (LocalizationPic localizationPic in FindObjectsOfType<LocalizationPic>())
        {
			localizationPic.Localize();
        }
		foreach (LocalizationText localizationText in FindObjectsOfType<LocalizationText>())
		{
			localizationText.Localize();
		}

        // The layout groups are switched off here and back on in SetLayoutGroup, so they arrange
        // themselves again around the localized text.
        foreach (TextBG textBG in FindObjectsOfType<TextBG>())
        {
			textBG.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>().enabled = false;
        }
		Invoke("SetLayoutGroup", 0.5f);
	}

	

	public void InvertX(bool val)
    {
        invertX = val;
		switchInvertX.isOn = invertX;
		switchInvertX.Refresh();
	}

	public void InvertY(bool val)
	{
		invertY = val;
		switchInvertY.isOn = invertY;
		switchInvertY.Refresh();
	}

	public void ChangeGraphicQuality(HorizontalSelector selector){
		
		graphicQuality = selector.index;
		// Passing true applies expensive quality changes immediately.
		QualitySettings.SetQualityLevel (selector.index, true);
        selectorGraphicQuality.index = graphicQuality;
		selectorGraphicQuality.Refresh();
    }

    public void ChangeWindowed(bool val)
    {
		// Full screen is the inverse of windowed.
		Screen.fullScreen = !val;
		windowed = val;
		switchWindowed.isOn = windowed;
		switchWindowed.Refresh();
    }

	public void ChangeResolution(HorizontalSelector selector){
        
        resolution = selector.index;
		selectorResolution.index = resolution;
		selectorResolution.Refresh();

		// Indexes 0 to 3 map to 1280x720, 1920x1080, 2560x1440 and 3840x2160, full screen unless
		// windowed. Any other index keeps the current resolution but is still stored.
		switch (resolution)
		{
			case 0:
				Screen.SetResolution(1280, 720, !windowed);
				break;
			case 1:
                Screen.SetResolution(1920, 1080, !windowed);
                break;
            case 2:
                Screen.SetResolution(2560, 1440, !windowed);
                break;
            case 3:
                Screen.SetResolution(3840, 2160, !windowed);
                break;
        }
        
    }

    public void ChangeHitmarker(bool val){
	}

	public void ChangeVsync(bool val){
        if (val)
        {
            // A vSyncCount of 1 waits for every vertical blank, and 0 turns vsync off.
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }
        vsync = val;
		switchVsync.isOn = vsync;
		switchVsync.Refresh();
	}

	public void ChangeFOV(float val){
		fov = val;
		sliderFOV.value = fov;
    }

    public void ChangeMusicVolume(float val){
		masterMixer.SetFloat("MusicVolume", val);
		musicVolume = val;
		sliderMusicVolume.value = musicVolume;
	}

	public void ChangeSFXVolume(float val){
		masterMixer.SetFloat("SFXVolume", val);
		sfxVolume = val;
		sliderSFXVolume.value = sfxVolume;
	}

	public void ChangeRadioVolume(float val)
	{
		masterMixer.SetFloat("RadioVolume", val);
		radioVolume = val;
	}

	public void ChangeSensitivity(float val){
		mouseSensitivity = val;
		sliderSensitivity.value = mouseSensitivity;
	}

	public void ChangeLanguage(HorizontalSelector selector){

		language = selector.index;
        selectorLanguage.index = language;
		selectorLanguage.Refresh();

        foreach (LocalizationPic localizationPic in FindObjectsOfType<LocalizationPic>())
        {
            localizationPic.Localize();
        }
        foreach (LocalizationText localizationText in FindObjectsOfType<LocalizationText>())
        {
            localizationText.Localize();
        }
        Invoke("SetLayoutGroup", 0.5f);
	}

	public void ChangeShadowQuality(int val){
		
	}

	public void ButtonDefault(){
		// Reset applies only to the settings page now shown: 0 is general, 1 is controls and 2 is
		// graphics. Any other page resets nothing.
		switch (Global.code.uiSettings.GetComponent<MainPanelManager>().currentPanelIndex)
        {
			case 0:
				DefaultGeneral();
				break;
			case 1:
				DefaultControls();
				break;
			case 2:
				DefaultGraphics();
				break;
		}
	}

	public void DefaultGeneral(){
		// The general defaults are music -20, SFX 20 and FOV 60.
		ChangeMusicVolume (-20);
		ChangeSFXVolume (20);
		ChangeFOV (60);
	}

	public void DefaultControls(){
		ChangeSensitivity(2);
		InvertY(false);
		InvertX(false);
        // Every key action returns to its default key, and then each binding button redraws to
        // show it.
        foreach (KeyAction ke in InputControl.code.keyactions)
        {
            ke.keycode = ke.defaultKeycode;
        }
        foreach (Transform t in keybindingButtons.items)
        {
            if (t)
            {
                t.GetComponent<KeybindingButton>().Refresh();
            }
        }
	}

	public void DefaultGraphics()
	{
        // The selector index is set before each call because the Change methods read
        // selector.index. The graphics defaults are 1280x720, quality level 2, vsync off and full
        // screen.
        selectorResolution.index = 0;
		ChangeResolution(selectorResolution);

		selectorGraphicQuality.index = 2;
        ChangeGraphicQuality(selectorGraphicQuality);
		ChangeVsync (false);
		ChangeWindowed (false);
	}

	public void SaveSettings(){
		UnityEngine.Debug.Log("SaveSettings");
		// The file is deleted first, so a save holds only the tags written below.
		if (ES2.Exists("Settings.txt"))
		{
			ES2.Delete("Settings.txt");
		}

		foreach (KeyAction ke in InputControl.code.keyactions)
		{
			// Each key binding is stored under a tag named by its keyname.
			ES2.Save(ke.keycode, "Settings.txt?tag=" + ke.keyname);
		}
		ES2.Save(language, "Settings.txt?tag=language");
		ES2.Save(sfxVolume, "Settings.txt?tag=sfxVolume");
		ES2.Save(musicVolume, "Settings.txt?tag=musicVolume");
		ES2.Save(radioVolume, "Settings.txt?tag=radioVolume");
		ES2.Save(invertX, "Settings.txt?tag=invertX");
		ES2.Save(invertY, "Settings.txt?tag=invertY");
		ES2.Save(mouseSensitivity, "Settings.txt?tag=mouseSensitivity");
		ES2.Save(fov, "Settings.txt?tag=fov");
		ES2.Save(windowed, "Settings.txt?tag=windowed");
		ES2.Save(resolution, "Settings.txt?tag=resolution");
		ES2.Save(graphicQuality, "Settings.txt?tag=graphicQuality");
		ES2.Save(vsync, "Settings.txt?tag=vsync");
	}

	public void LoadSettings()
    {
		// Without a saved file, the fields keep their current values and nothing is reapplied. The
		// keybinding buttons are still arranged and refreshed.
		if(ES2.Exists("Settings.txt"))
        {
			UnityEngine.Debug.Log("LoadSettings");

			foreach (KeyAction ke in InputControl.code.keyactions)
			{
				// Each tag is read only if present, so a file that lacks a setting leaves that
				// field unchanged.
				if(ES2.Exists("Settings.txt?tag=" + ke.keyname))
                {
					ke.keycode = ES2.Load<KeyCode>("Settings.txt?tag=" + ke.keyname);
				}
			}
			if(ES2.Exists("Settings.txt?tag=language"))
            {
				language = ES2.Load<int>("Settings.txt?tag=language");
			}
			if (ES2.Exists("Settings.txt?tag=sfxVolume"))
			{
				sfxVolume = ES2.Load<float>("Settings.txt?tag=sfxVolume");
			}
			if (ES2.Exists("Settings.txt?tag=musicVolume"))
			{
				musicVolume = ES2.Load<float>("Settings.txt?tag=musicVolume");
			}
            if (ES2.Exists("Settings.txt?tag=radioVolume"))
            {
                radioVolume = ES2.Load<float>("Settings.txt?tag=radioVolume");
            }
            if (ES2.Exists("Settings.txt?tag=invertX"))
			{
				invertX = ES2.Load<bool>("Settings.txt?tag=invertX");
			}
			if (ES2.Exists("Settings.txt?tag=invertY"))
			{
				invertY = ES2.Load<bool>("Settings.txt?tag=invertY");
			}
			if (ES2.Exists("Settings.txt?tag=mouseSensitivity"))
			{
				mouseSensitivity = ES2.Load<float>("Settings.txt?tag=mouseSensitivity");
			}
			if (ES2.Exists("Settings.txt?tag=fov"))
			{
				fov = ES2.Load<float>("Settings.txt?tag=fov");
			}
			if (ES2.Exists("Settings.txt?tag=resolution"))
			{
				resolution = ES2.Load<int>("Settings.txt?tag=resolution");
			}
            if (ES2.Exists("Settings.txt?tag=graphicQuality"))
            {
                graphicQuality = ES2.Load<int>("Settings.txt?tag=graphicQuality");
            }
            if (ES2.Exists("Settings.txt?tag=vsync"))
            {
                vsync = ES2.Load<bool>("Settings.txt?tag=vsync");
            }
            if (ES2.Exists("Settings.txt?tag=windowed"))
            {
                windowed = ES2.Load<bool>("Settings.txt?tag=windowed");
            }
            // Replaying the values through the Change methods pushes them into the mixer, screen,
            // quality level and widgets.
            ChangeMusicVolume(musicVolume);
			ChangeSFXVolume(sfxVolume);
			ChangeRadioVolume(radioVolume);
			ChangeSensitivity(mouseSensitivity);
			ChangeFOV(fov);
            ChangeVsync(vsync);
            // ChangeWindowed runs before ChangeResolution, so SetResolution uses the loaded
            // windowed flag.
            ChangeWindowed(windowed);
            InvertY(invertY);
			InvertX(invertX);

            selectorLanguage.index = language;
            ChangeLanguage(selectorLanguage);
            selectorResolution.index = resolution;
            ChangeResolution(selectorResolution);
			selectorGraphicQuality.index = graphicQuality;
            ChangeGraphicQuality(selectorGraphicQuality);
        }
        Global.code.uiSettings.keybindingButtons.ArrangeItems();
		foreach (Transform t in keybindingButtons.items)
		{
			if (t)
			{
				t.GetComponent<KeybindingButton>().Refresh();
			}
		}
	}

    public void Open()
    {
		// Settings are reloaded on each open, so the widgets match the file, or match the current
		// fields when there is no file.
		LoadSettings();
		Global.code.overlayPanelManager.PanelAnim(7);
	}

    public void Close(){
		Global.code.overlayPanelManager.PanelAnim(0);

		foreach (TextBG textBG in FindObjectsOfType<TextBG>())
		{
			textBG.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>().enabled = false;
		}
		Invoke("SetLayoutGroup", 0.5f);
	}

	public void SetLayoutGroup()
	{
		foreach (TextBG textBG in FindObjectsOfType<TextBG>())
		{
			textBG.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>().enabled = true;
		}
	}

	public void PanelOut()
    {
		// Leaving the panel saves all settings.
		SaveSettings();
	}
}
