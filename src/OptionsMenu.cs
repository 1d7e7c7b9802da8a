/*
 * Keeps the options screen and PlayerPrefs in step: Start fills the resolution dropdown from the
 * screen's modes and loads the saved resolution, fullscreen flag and volumes into the widgets and
 * the engine, while the public setters, as widget handlers, apply each change at once and save it,
 * with flag keys telling the next Start that a saved value exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Collections.Generic;

public class OptionsMenu : MonoBehaviour {

	public AudioMixer audioMixer;
	/// <summary>
	/// The saved ResolutionIndex is a position in this array, so it names the same mode only while
	/// the platform lists modes in the same order.
	/// </summary>
	private Resolution[] resolutions;
	public Dropdown resolutionDropdown;
	public int QualityIndex;
	public float VolM ;
	public float VolSFX;

	public Slider SliderM;
	public Slider SliderSFX;
	public Toggle tgfullscreen;

	public bool toogleON;
	public AudioSource ass;

	// Use this for initialization
	void Start () {

        // An unset key reads as 0, so this branch runs until SetResolution has been called once.
        if (PlayerPrefs.GetInt("FirstResChange") == 0)  //indica se é a primeira vez que  altera a resolution
        {
            resolutions = Screen.resolutions;
            resolutionDropdown.ClearOptions();
            List<string> options = new List<string>();

            int currentResolutionIndex = 0;
            for (int i = 0; i < resolutions.Length; i++)
            {
                string option = resolutions[i].ToString();
                options.Add(option);

                // Refresh rate is ignored and the loop keeps going, so if 1920x1080 is listed at
                // both 60 and 144 Hz, the later index is chosen.
                if (resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
                {
                    currentResolutionIndex = i;
                    PlayerPrefs.SetInt("ResolutionIndex", i); //usar para guardar a res inicial
                }
            }

            resolutionDropdown.AddOptions(options);
            resolutionDropdown.value = currentResolutionIndex; //usar guardado
            resolutionDropdown.RefreshShownValue();
        }
        else
        {
            resolutions = Screen.resolutions;
            resolutionDropdown.ClearOptions();
            List<string> options = new List<string>();

            int currentResolutionIndex = 0;
            for (int i = 0; i < resolutions.Length; i++)
            {
                string option = resolutions[i].ToString();
                options.Add(option);
            }

            resolutionDropdown.AddOptions(options);
            resolutionDropdown.value = PlayerPrefs.GetInt("ResolutionIndex"); //usaar guardado
            print("ResolutionIndex");
            print(PlayerPrefs.GetInt("ResolutionIndex"));
            resolutionDropdown.RefreshShownValue();
            SetResolution(PlayerPrefs.GetInt("ResolutionIndex")); //usar guardado
            print(Screen.currentResolution.width);
            print(Screen.currentResolution.height);
        }
        
        // Saved as 0 for on and 1 for off, so a player with no saved choice starts fullscreen.
        if (PlayerPrefs.GetInt("FullScreen") == 0)  //usar guardado
		{
			tgfullscreen.isOn = true;
			Screen.fullScreen = true;
			
		} 
		else 
		{
			tgfullscreen.isOn = false;
			Screen.fullScreen = false;
			
		}

		 // Volumes are restored only after their setters have run once; otherwise the sliders and
		 // mixer keep their scene values.
		 if (PlayerPrefs.GetInt("FirstPlayV") == 1) //usar guardado

		{
			VolM = PlayerPrefs.GetFloat("MusicVolume");
			SliderM.value = VolM;
			audioMixer.SetFloat("MusicVol", VolM);
		}

		if (PlayerPrefs.GetInt("FirstPlaySFX") == 1) //usar guardado

		{
			VolSFX = PlayerPrefs.GetFloat("SFXVolume"); //usar guardado
			SliderSFX.value = VolSFX;
			audioMixer.SetFloat("SFXVol", VolSFX);
		}
}

	public void SetResolution (int resolutionIndex)
	{
        // The argument is replaced by the dropdown's current value, so the dropdown must already
        // show the wanted entry, as Start arranges before its call.
        resolutionIndex = resolutionDropdown.value;

        Resolution resolution = resolutions[resolutionIndex];
		Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);

        PlayerPrefs.SetInt("ResolutionIndex", resolutionIndex);

        PlayerPrefs.SetInt("FirstResChange", 1); //guardar primeira altera;cao da resolução    

    }

	public void SetMusicVolume (float volume)
	{
		Debug.Log(SliderM);
		if (volume == SliderM.minValue)
		{
			// At the slider's bottom the group is set to -80 dB, the mixer's floor, and -80 is
			// also the value that gets saved.
			volume = -80;
			audioMixer.SetFloat("MusicVol", -80);
			SliderM.value = SliderM.minValue;
		} else
		{
		audioMixer.SetFloat("MusicVol", volume);
		}
		PlayerPrefs.SetFloat("MusicVolume", volume); //guardar volume
		Debug.Log(volume);
		PlayerPrefs.SetInt("FirstPlayV", 1);
	
	}

	public void SetVfxVolume (float volume)
	{
		if (volume == SliderSFX.minValue)
		{
			volume = -80;
			audioMixer.SetFloat("SFXVol", -80);
			SliderSFX.value = SliderSFX.minValue;
		} else
		{
		audioMixer.SetFloat("SFXVol", volume);
		}
		PlayerPrefs.SetFloat("SFXVolume", volume); //guardar volume
		PlayerPrefs.SetInt("FirstPlaySFX", 1);
		// Plays the sample only if it is not already sounding, so dragging the slider does not
		// restart it at every step.
		if (!ass.isPlaying && ass.isActiveAndEnabled)
		{
			ass.Play();
		}
		Debug.Log(volume);
	}

	public void SetFullscreen (bool isFullscreen)
	{
		print("FullScreen:");
		if (tgfullscreen.isOn)
		{
			Screen.fullScreen = true;
			PlayerPrefs.SetInt("FullScreen", 0);
			print("on");
		} else
		{
			Screen.fullScreen = false;
			PlayerPrefs.SetInt("FullScreen", 1);
			print("off");
		}
	}


}
