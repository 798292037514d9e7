/*
 * Runs the settings menu. Three flags select the graphics, audio or controls tab, and Update turns
 * them into panel visibility and the background sprite every frame, applying the post-processing
 * and vsync toggles while graphics is open. Start fills the resolution dropdown from the supported
 * screen resolutions and wires both dropdowns, so a pick sets a fullscreen resolution or the
 * quality level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class SettingsScript : MonoBehaviour
{
    public bool graphics;
    public bool audioSets;
    public bool controls;
    public GameObject graphicsmenu;
    public GameObject audiomenu;
    public Dropdown resolutiondropdown;
    public Dropdown graphicsdropdown;
    Resolution[] resolutions;
    public Image settingsBG;
    public Sprite audioBG;
    public Sprite graphicsBG;
    public Toggle PPE;
    public Toggle Vsync;
    PostProcessingProfile m_Profile;
    // Start is called before the first frame update
    void Start()
    {
        // Audio is the tab shown first.
        audioSets = true;
        graphics = false;
        controls = false;

        // Each pass adds an option and a listener, leaving the last resolution selected without
        // calling the listeners, so the screen changes only on a pick. Listeners read the dropdown
        // value, so option order must match Screen.resolutions.
        resolutions = Screen.resolutions;
       for(int i = 0; i < resolutions.Length;i++)
        {
            resolutiondropdown.options.Add(new Dropdown.OptionData(ResToString(resolutions[i])));
            resolutiondropdown.SetValueWithoutNotify(i);
            resolutiondropdown.onValueChanged.AddListener((int b) =>
       {
           // Reads the dropdown's current value instead of the argument, so every listener the
           // loop adds applies the same selected resolution.
           Screen.SetResolution(resolutions[resolutiondropdown.value].width, resolutions[resolutiondropdown.value].height, true);
           });
        }
        graphicsdropdown.onValueChanged.AddListener((int a) => 
        {
            QualitySettings.SetQualityLevel(graphicsdropdown.value);
        });
        
    }

    // Update is called once per frame
    void Update()
    {
        // These are independent ifs; as long as the flags are set only through the click handlers,
        // exactly one is true and only one branch runs.
        if(graphics)
        {
            PPESettings();
            vsyncSettings();
            graphicsmenu.SetActive(true);
            settingsBG.sprite = graphicsBG;
            audiomenu.SetActive(false);
        }
        if(audioSets)
        {
            graphicsmenu.SetActive(false);
            settingsBG.sprite = audioBG;
            audiomenu.SetActive(true);
        }
        // The controls tab hides both panels and leaves the background sprite unchanged.
        if(controls)
        {
            graphicsmenu.SetActive(false);
            audiomenu.SetActive(false);
        }
    }
    public void Graphics_Click()
    {
        graphics = true;
        audioSets = false;
        controls = false;
    }
    public void Audio_Click()
    {
        audioSets = true;
        graphics = false;
        controls = false;
    }
    public void Controls_Click()
    {
        controls = true;
        graphics = false;
        audioSets = false;
    }
    string ResToString(Resolution res)
    {
        return res.width + " x " + res.height;
    }
    public void PPESettings()
    {
        Camera.main.GetComponent<PostProcessingBehaviour>().enabled = PPE.isOn;
    }
    public void vsyncSettings()
    {
        // A count of 1 waits for one vertical blank per frame; 0 turns vsync off.
        if(Vsync.isOn)
        {
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }
    }
}
