/*
 * Toggles a pause menu with Escape or P while the player is alive, freezing game time by setting
 * the time scale to zero and freeing the cursor, and resuming by undoing both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{

    public bool GameIsPaused = false;
    public GameObject pauseMenuUI;

    public PlayerHP php;

    // Use this for initialization
    void Start()
    {
        // Time scale survives scene loads, so a scene entered from a paused state would otherwise
        // start frozen.
        Time.timeScale = 1f;

    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;

        // Relocks and hides the cursor that PauseGame freed for the menu buttons.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;


    }

    void PauseGame()
    {
        print("GameShouldBePaused");
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void backToMenu()
    {
        // Restored before loading, since the menu scene would otherwise run at zero time scale.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    public void quitGame()
    {
        print("Quitting Game...");
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (php.alive == true)
            {
                if (GameIsPaused)
                {
                    Resume();
                }
                else
                {
                    PauseGame();
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            if (php.alive == true)
            {
                if (GameIsPaused)
                {
                    Resume();
                }
                else
                {
                    PauseGame();
                }
            }
        }

    }
}
