/*
 * Holds the UI state of the game scene: it registers itself in UIHelper, tracks which numbered
 * menu is open, and owns the pause flags that Employee checks before reacting to the mouse.
 * Settings, tooltips, game over and win each pause by setting Time.timeScale to 0. Closing
 * settings or a tooltip rebuilds pausing from the other flags, so closing one overlay does not
 * unpause another. Update steps through the tutorial tooltips, maps Escape and keys 1–7 to menus,
 * and closes a menu on clicks outside a fixed screen rectangle. Muting zeroes volumes and unmuting
 * restores those captured in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMenuManager : MonoBehaviour
{
    public Canvas[] menus;
    public Canvas settingMenu;
    public Canvas gameOverMenu;
    public Canvas winMenu;
    public Canvas tooltip;

    public UIManager uiManager;
    bool settingsOpen;
    bool gameOver;

    bool win;

    bool tooltipOpen;

    /// <summary>
    /// -1 means no menu is shown; any other value indexes menus.
    /// </summary>
    public int activeMenu = -1;

    public bool closed = true;

    public bool pausing;

    /// <summary>
    /// Set by OpenMenu and cleared at the end of Update, so the outside-click test skips one Update
    /// after a menu opens and the opening click does not close it.
    /// </summary>
    public bool opening;
    public TimeMachine timeMachine;

    public int activeEmployee;


    public string[] messages;




    bool tutorial = true;

    public AudioSource musicAudio;
    public float musicVolume;

    /// <summary>
    /// soundvolumes is index-aligned with soundAudio, filled in the same order in Start, so
    /// SwitchSound can restore each source's own volume.
    /// </summary>
    List<AudioSource> soundAudio = new List<AudioSource>();
    List<float> soundvolumes = new List<float>();
    public GameObject[] noisyGameobjects;

    bool musicMuted;
    bool soundMuted;

    public string[] tooltips;
    int tooltipIndex;

    void Start()
    {
        // Other scripts reach this instance through UIHelper, which only works once this Start has
        // run.
        UIHelper.gameMenuManager = this;

        musicVolume = musicAudio.volume;

        foreach (GameObject obj in noisyGameobjects)
        {
            AudioSource[] sources = obj.GetComponents<AudioSource>();
            foreach (AudioSource source in sources)
            {
                soundAudio.Add(source);
            }
        }

        foreach (AudioSource source in soundAudio)
        {
            soundvolumes.Add(source.volume);
        }
    }

    void Update()
    {
        // A new tutorial tip opens only when none is showing, so the sequence advances one step
        // per CloseTooltip until the array ends or SkipTutorial clears tutorial.
        if (tutorial && tooltipIndex < tooltips.Length && !tooltipOpen)
        {
            OpenTooltip(tooltips[tooltipIndex]);
            tooltipIndex++;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape first closes an open menu, then open settings, and otherwise opens settings.
            if (activeMenu != -1)
            {
                CloseMenu();
            }
            else if (settingsOpen)
            {
                CloseSettings();
            }
            else
            {
                OpenSettings();
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            OpenMenu(0);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            OpenMenu(1);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            OpenMenu(2);
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            OpenMenu(3);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            OpenMenu(4);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            OpenMenu(5);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            OpenMenu(6);
        }
        

        // The fixed pixel rectangle is x 288–672, y 72–468; for example, a left click at (100,
        // 300) closes the open menu, while (400, 300) does not.
        if (Input.GetMouseButtonDown(0) && !pausing && activeMenu != -1 && !opening)
        {
            if (Input.mousePosition.x < 288 || Input.mousePosition.x > 672 || Input.mousePosition.y < 72 || Input.mousePosition.y > 468)
            {
                CloseMenu();
            }
        }

        opening = false;
    }

    public void OpenMenu(int m)
    {
        if (activeMenu != -1)
        {
            menus[activeMenu].gameObject.SetActive(false);
        }


        // An index at or beyond menus.Length is only logged, but closed and opening are still set.
        if (m < menus.Length)
        {
            activeMenu = m;
            // Index 7 hands activeEmployee to EmployeeStatsMenu.Open; Employee sets activeEmployee
            // just before calling OpenMenu(7).
            if (m == 7)
            {
                menus[activeMenu].GetComponent<EmployeeStatsMenu>().Open(activeEmployee);
            }
            else
            {
                menus[activeMenu].gameObject.SetActive(true);
            }
            
        }
        else
        {
            print("menu not implemented: " + m);
        }

        closed = false;
        opening = true;
    }
    public void CloseMenu()
    {

        if (activeMenu == 5)
        {
            timeMachine.ClearChoices();
        }

        // Requires activeMenu to be a valid index; Update calls this only after checking
        // activeMenu != -1.
        menus[activeMenu].gameObject.SetActive(false);
        activeMenu = -1;
        closed = true;
    }

    public void OpenSettings()
    {
        settingMenu.gameObject.SetActive(true);
        settingsOpen = true;
        pausing = true;
        Time.timeScale = 0f;
    }

    public void CloseSettings()
    {
        settingMenu.gameObject.SetActive(false);
        settingsOpen = false;
        // The game stays paused if game over, win or a tooltip is still up; timeScale follows the
        // recomputed flag.
        pausing = gameOver || win || tooltipOpen;
        Time.timeScale = pausing ? 0f : 1f;
    }

    public void GameOver(int message)
    {
        // Literal backslash-n sequences in the message become real line breaks.
        gameOverMenu.GetComponentInChildren<Text>().text = messages[message].Replace("\\n", "\n");
        gameOverMenu.gameObject.SetActive(true);
        gameOver = true;
        pausing = true;

        Time.timeScale = 0f;
    }

    public void Win()
    {
        winMenu.gameObject.SetActive(true);
        win = true;
        pausing = true;

        Time.timeScale = 0f;
    }

    public void OpenTooltip(string tip, Vector2 position)
    {
        tooltip.gameObject.SetActive(true);
        tooltip.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = tip;

        tooltipOpen = true;
        pausing = true;

        Time.timeScale = 0f;
    }

    public void OpenTooltip(string tip)
    {
        OpenTooltip(tip, Vector2.zero);
    }

    public void CloseTooltip()
    {
        tooltip.gameObject.SetActive(false);
        tooltipOpen = false;
        pausing = gameOver || win || settingsOpen;

        Time.timeScale = pausing ? 0f : 1f;
    }

    public void SkipTutorial()
    {
        tutorial = false;
        CloseTooltip();
    }

    public void RestartGame()
    {
        // Time.timeScale persists across scene loads, so it is reset first; otherwise a game over
        // pause would carry into the new scene.
        Time.timeScale = 1f;
        SceneManager.LoadScene("main_scene");
    }

    public void ExitToMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenuScene");
    }

    public void SwitchMusic()
    {
        if (musicMuted)
        {
            musicAudio.volume = musicVolume;
            musicMuted = false;
        }
        else
        {
            musicAudio.volume = 0f;
            musicMuted = true;
        }
    }

    public void SwitchSound()
    {
        if (soundMuted)
        {
            // c walks soundvolumes in step with soundAudio, restoring each source's captured
            // volume.
            int c = 0;
            foreach (AudioSource source in soundAudio)
            {
                source.volume = soundvolumes[c];
                c++;
            }
            soundMuted = false;
        }
        else
        {
            foreach (AudioSource source in soundAudio)
            {
                source.volume = 0f;
            }
            soundMuted = true;
        }
    }
}
