/*
 * Drives the main menu. Buttons swap which panel is active and record the open panel in area for
 * the back button. Each map or chapter button shows the loading screen, hides its menu and stores
 * a scene number in areaToLoad. It then starts LoadYourAsyncScene, which waits three seconds,
 * loads the matching scene with activation held back, and fills the slider. Update switches to the
 * loaded scene on the first key press after GoScene is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Code of the open panel, read by backbutton: 3 is options, 4 the leaderboard, 5 area select,
    /// 6 the campaign chapters and 0 the main menu.
    /// </summary>
    int area;
    public GameObject MainMenuM;
    public GameObject OptionsMenu;
    public GameObject Leaderboard;
    public GameObject BackButton;
    public GameObject Loading;
    public GameObject LoadingDone;
    public GameObject SelectCampaignChapter;
    public Slider ld;
    /// <summary>
    /// Set once loading has reached its hold point. Update then waits for a key press.
    /// </summary>
    public bool GoScene = false;
    public AsyncOperation asyncLoad;
    public GameObject SelectAreaMenu;
    /// <summary>
    /// Scene number for LoadYourAsyncScene: 1 to 3 are Map1 to Map3, and 4 to 12 are the campaign
    /// chapters in order.
    /// </summary>
    int areaToLoad;

    public GameObject ChapterM1, ChapterM2;


    /// <summary>
    /// The back button is hidden on the second chapter page, so prevC is the only way back to the
    /// first page.
    /// </summary>
    public void nextC()
    {
        ChapterM1.SetActive(false);
        ChapterM2.SetActive(true);
        BackButton.SetActive(false);
    }
    public void prevC()
    {
        ChapterM1.SetActive(true);
        ChapterM2.SetActive(false);
        BackButton.SetActive(true);
    }

        void Start()
    {
        // A time scale of 0 left over from a paused scene would stall the WaitForSeconds in
        // LoadYourAsyncScene, which uses scaled time.
        Time.timeScale = 1f;
    }

    public void CampaignButton()
    {
        MainMenuM.SetActive(false);
        SelectCampaignChapter.SetActive(true);
        BackButton.SetActive(true);
        // Marks the chapter list so backbutton closes SelectCampaignChapter.
        area = 6;
    }

    public void area1button()
    {
        Loading.SetActive(true);
        SelectAreaMenu.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 1;
        // The coroutine is started by name, so renaming LoadYourAsyncScene needs this string
        // changed too. The cursor is locked and hidden ready for play.
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void area2button()
    {
        Loading.SetActive(true);
        SelectAreaMenu.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 2;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void area3button()
    {
        Loading.SetActive(true);
        SelectAreaMenu.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 3;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void Chapter1button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        // Chapter buttons store their chapter number plus 3. Chapter1button stores 4, which loads
        // Intro, and Chapter9button stores 12, which loads Map9Campaign.
        areaToLoad = 4;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter2button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 5;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter3button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 6;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter4button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 7;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter5button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 8;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter6button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 9;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter7button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 10;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter8button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 11;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void Chapter9button()
    {
        Loading.SetActive(true);
        SelectCampaignChapter.SetActive(false);
        BackButton.SetActive(false);
        areaToLoad = 12;
        StartCoroutine("LoadYourAsyncScene");
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void StartButton()
    {
        MainMenuM.SetActive(false);
        SelectAreaMenu.SetActive(true);
        BackButton.SetActive(true);
        // Marks the area list so backbutton closes SelectAreaMenu.
        area = 5;
    }

    public void OptionsButton()
    {
        MainMenuM.SetActive(false);
        OptionsMenu.SetActive(true);
        BackButton.SetActive(true);
        // Marks the options panel so backbutton closes OptionsMenu.
        area = 3;
    }
    public void LeaderboardButton()
    {
        MainMenuM.SetActive(false);
        Leaderboard.SetActive(true);
        BackButton.SetActive(true);
        // Marks the leaderboard so backbutton closes Leaderboard.
        area = 4;
    }

    IEnumerator LoadYourAsyncScene()
    {
        // The three-second pause keeps the loading screen up before any loading begins.
        yield return new WaitForSeconds(3);
        // Each areaToLoad value maps to one scene name. For example, 5 loads Map2Campaign and 8
        // loads Map5Campaign.
        switch (areaToLoad)
        {
            case 1:
                asyncLoad = SceneManager.LoadSceneAsync("Map1");
                break;
            case 2:
                asyncLoad = SceneManager.LoadSceneAsync("Map2");
                break;
            case 3:
                asyncLoad = SceneManager.LoadSceneAsync("Map3");
                break;
            case 4:
                asyncLoad = SceneManager.LoadSceneAsync("Intro");
                break;
            case 5:
                asyncLoad = SceneManager.LoadSceneAsync("Map2Campaign");
                break;
            case 6:
                asyncLoad = SceneManager.LoadSceneAsync("Map3Campaign");
                break;
            case 7:
                asyncLoad = SceneManager.LoadSceneAsync("Map4Campaign");
                break;
            case 8:
                asyncLoad = SceneManager.LoadSceneAsync("Map5Campaign");
                break;
            case 9:
                asyncLoad = SceneManager.LoadSceneAsync("Map6Campaign");
                break;
            case 10:
                asyncLoad = SceneManager.LoadSceneAsync("Map7Campaign");
                break;
            case 11:
                asyncLoad = SceneManager.LoadSceneAsync("Map8Campaign");
                break;
            case 12:
                asyncLoad = SceneManager.LoadSceneAsync("Map9Campaign");
                break;



        }
        //This doesnt allow scene to automatically switch when done loading, we need to activate this to move on to the other scene.
        asyncLoad.allowSceneActivation = false;
        //loads the scene
        while (asyncLoad.progress < 0.9f)
        {
            // With activation held back, Unity stops progress at 0.9, so the loop ends there. The
            // slider shows the raw value each frame, climbing from 0 to about 0.9.
            ld.value = asyncLoad.progress;
            print(asyncLoad.progress);
            yield return null;
        }

        // The slider is forced to full and the done prompt appears. GoScene hands the final switch
        // to Update.
        ld.value = 1f;
        print("load done");
        LoadingDone.SetActive(true);
        GoScene = true;

        



    }
    public void QuitButton()
    {
        // Application.Quit has no effect when running inside the editor.
        Application.Quit();
    }
    public void backbutton()
    {
        // Each case shows the main panel again, hides the panel that area names and resets area to
        // 0. Cases 1 and 2 only hide the back button. An area of 0 reaches the default and changes
        // no panels.
        switch (area)
        {
            case 6:
                MainMenuM.SetActive(true);
                SelectCampaignChapter.SetActive(false);
                
                BackButton.SetActive(false);
                area = 0;
                break;
            case 5:
                MainMenuM.SetActive(true);
                SelectAreaMenu.SetActive(false);
                BackButton.SetActive(false);
                area = 0;
                break;
            case 4:
                MainMenuM.SetActive(true);
                Leaderboard.SetActive(false);
                BackButton.SetActive(false);
                area = 0;
                break;
            case 3:
                MainMenuM.SetActive(true);
                OptionsMenu.SetActive(false);
                BackButton.SetActive(false);
                area = 0;
                break;
            case 2:
                MainMenuM.SetActive(true);
                BackButton.SetActive(false);

                area = 0;
                break;
            case 1:
                MainMenuM.SetActive(true);
                BackButton.SetActive(false);

                area = 0;
                break;
            default:
                print("Incorrect intelligence level.");
                break;
        }
    }

    private void Update()
    {
        // GoScene is cleared first so that held or later keys don't repeat the activation.
        if(GoScene && Input.anyKey)
        {
            GoScene = false;
            asyncLoad.allowSceneActivation = true;
        }
    }
}
