/*
 * Builds the main menu, options menu and pause components on fresh objects, wires their fields by
 * hand, calls their buttons directly, then checks which panels are active, which scene loads, what
 * is saved and the time scale. Each test starts from the GameTest constructor, which resets time
 * scale, the quit flag, PlayerPrefs and resolution, so saved options only carry across scene loads
 * inside one test.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Map1;

public class MenuTests : GameTest
{
    /// <summary>
    /// The eight panel fields are filled by reflection from their names, so if one is renamed
    /// GetField returns null and SetValue throws; the final Tick gives the menu a frame to start
    /// before any button is pressed.
    /// </summary>
    static MainMenu Menu()
    {
        MainMenu m = Make("Menu").AddComponent<MainMenu>();
        m.MainMenuM = Make("Main");
        foreach (string panel in new[] { "OptionsMenu", "Leaderboard", "BackButton", "Loading", "LoadingDone", "SelectCampaignChapter", "SelectAreaMenu", "ChapterM2" })
            typeof(MainMenu).GetField(panel).SetValue(m, Inactive(panel));
        m.ChapterM1 = Make("ChapterM1");
        m.ld = Make("Bar").AddComponent<Slider>();
        Tick();
        return m;
    }

    [Fact]
    public void MainMenuOpensThePanelsPagesChaptersAndQuits()
    {
        MainMenu m = Menu();
        m.CampaignButton();
        Assert.True(m.SelectCampaignChapter.activeSelf && m.BackButton.activeSelf && !m.MainMenuM.activeSelf);
        m.nextC();
        Assert.True(m.ChapterM2.activeSelf && !m.ChapterM1.activeSelf && !m.BackButton.activeSelf);
        m.prevC();
        Assert.True(m.ChapterM1.activeSelf && !m.ChapterM2.activeSelf && m.BackButton.activeSelf);
        // Back must close the chapter panel and restore the main menu even after a page turn hid
        // and restored the back button.
        m.backbutton();
        Assert.True(m.MainMenuM.activeSelf && !m.SelectCampaignChapter.activeSelf && !m.BackButton.activeSelf);
        m.QuitButton();
        Assert.True(Application.quitRequested);
    }

    [Theory]
    [InlineData("StartButton", "SelectAreaMenu")]
    [InlineData("OptionsButton", "OptionsMenu")]
    [InlineData("LeaderboardButton", "Leaderboard")]
    [InlineData("CampaignButton", "SelectCampaignChapter")]
    public void BackClosesThePanelOfEachArea(string button, string panel)
    {
        MainMenu m = Menu();
        // Each case invokes the named button and reads the panel it should open, so one body
        // checks all four areas against the same back rule.
        typeof(MainMenu).GetMethod(button).Invoke(m, null);
        var open = (GameObject)typeof(MainMenu).GetField(panel).GetValue(m);
        Assert.True(open.activeSelf && !m.MainMenuM.activeSelf);
        m.backbutton();
        Assert.True(!open.activeSelf && m.MainMenuM.activeSelf && !m.BackButton.activeSelf);
    }

    [Fact]
    public void AnAreaLoadsWithTheBarAndAKeyActivatesIt()
    {
        MainMenu m = Menu();
        m.StartButton();
        m.area1button();
        Assert.True(m.Loading.activeSelf && !m.SelectAreaMenu.activeSelf);
        // 3.05 s plus one 0.05 s frame puts the clock at about 3.1 s after the area button; the
        // bar must then be partway, and 0.2 s more must fill it to exactly 1.
        Tick(3.05f);
        Tick();
        Assert.InRange(m.ld.value, 0.1f, 0.8f);
        Tick(0.2f);
        Assert.True(m.LoadingDone.activeSelf);
        Assert.Equal(1f, m.ld.value);
        // The scene stays "Test" a second after loading completes; only Space activates Map1.
        Tick(1);
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        Key("Space");
        Assert.Equal("Map1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheFirstChapterLoadsTheIntro()
    {
        MainMenu m = Menu();
        m.Chapter1button();
        Tick(3.5f);
        // Activation is switched on directly through asyncLoad here instead of by a key.
        m.asyncLoad.allowSceneActivation = true;
        Tick();
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
    }

    static OptionsMenu Options(AudioMixer mixer)
    {
        GameObject go = Make("Options");
        OptionsMenu o = go.AddComponent<OptionsMenu>();
        o.audioMixer = mixer;
        o.resolutionDropdown = go.AddComponent<Dropdown>();
        o.SliderM = Set(go.AddComponent<Slider>(), new { minValue = -40f, maxValue = 0f });
        o.SliderSFX = Set(go.AddComponent<Slider>(), new { minValue = -40f, maxValue = 0f });
        o.tgfullscreen = go.AddComponent<Toggle>();
        o.ass = go.AddComponent<AudioSource>();
        Tick();
        return o;
    }

    [Fact]
    public void OptionsAreAppliedSavedAndRestoredWhenTheMenuStartsAgain()
    {
        OptionsMenu o = Options(new AudioMixer());
        // The constructor set 1920x1080, so the dropdown must start on that entry; index 2 must be
        // the 2560-wide one.
        Assert.Equal("1920 x 1080 @ 60Hz", o.resolutionDropdown.options[o.resolutionDropdown.value].text);
        Assert.Equal(3, o.resolutionDropdown.options.Count);
        o.resolutionDropdown.value = 2;
        o.SetResolution(2);
        o.tgfullscreen.isOn = false;
        o.SetFullscreen(false);
        o.SetMusicVolume(-10);
        o.SetVfxVolume(-20);
        Assert.True(o.ass.isPlaying);
        Assert.Equal(2560, Screen.currentResolution.width);
        Assert.False(Screen.fullScreen);

        // Reloading and forcing 1280x720 before building a second menu means every value checked
        // below can only come from what the first menu saved.
        SceneManager.LoadScene("Test");
        Screen.SetResolution(1280, 720, true);
        var mixer = new AudioMixer();
        OptionsMenu again = Options(mixer);
        Assert.Equal(2, again.resolutionDropdown.value);
        Assert.Equal(2560, Screen.currentResolution.width);
        Assert.False(again.tgfullscreen.isOn || Screen.fullScreen);
        Assert.Equal((-10f, -20f), (again.SliderM.value, again.SliderSFX.value));
        // A new mixer is passed in, so reading -10 and -20 shows the second menu applied the saved
        // volumes when it started.
        mixer.GetFloat("MusicVol", out float music);
        mixer.GetFloat("SFXVol", out float sfx);
        Assert.Equal((-10f, -20f), (music, sfx));
    }

    [Fact]
    public void TheSlidersMinimumMutesAt80()
    {
        var mixer = new AudioMixer();
        OptionsMenu o = Options(mixer);
        // The slider minimum is -40, yet mixer and prefs must both read -80, so the bottom of the
        // range means silence.
        o.SetMusicVolume(o.SliderM.minValue);
        o.SetVfxVolume(o.SliderSFX.minValue);
        mixer.GetFloat("MusicVol", out float music);
        mixer.GetFloat("SFXVol", out float sfx);
        Assert.Equal((-80f, -80f), (music, sfx));
        Assert.Equal((-80f, -80f), (PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("SFXVolume")));
    }

    [Fact]
    public void EscapeOrPPausesAndResumesWhileAliveAndLeadsBackToTheMenu()
    {
        Map1 m = Survival();
        Pause pause = m.GameManager.AddComponent<Pause>();
        pause.php = m.php;
        pause.pauseMenuUI = Inactive("PauseMenu");
        Tick();
        Key("Escape");
        Assert.True(pause.GameIsPaused && pause.pauseMenuUI.activeSelf && Cursor.visible);
        Assert.Equal(0f, Time.timeScale);
        Key("P");
        Assert.False(pause.GameIsPaused || pause.pauseMenuUI.activeSelf || Cursor.visible);
        Assert.Equal(1f, Time.timeScale);
        m.php.alive = false;
        // Once alive is false, Escape must no longer pause.
        Key("Escape");
        Assert.False(pause.GameIsPaused);
        pause.quitGame();
        Assert.True(Application.quitRequested);
        // Time scale is forced to 0 so the last assertion proves backToMenu restores it to 1.
        Time.timeScale = 0;
        pause.backToMenu();
        Assert.Equal(("MainMenu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }
}
