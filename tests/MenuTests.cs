/*
 * Checks the menus and screens by playing commands: employee generation, the main menu slider, the
 * cutscene's fade and skip, the tutorial pause, Escape and the settings menu, the machine and
 * employee menus and the tooltip, muting, and restarting or exiting from each end screen. Each
 * test starts on the main menu with fresh statics, and it reads the open menu from
 * GameMenuManager's activeMenu and menus or from the "show" text dump.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void GeneratedEmployeesAreTheProfessorAndWorkersWithNamesNeverGivenTwice()
    {
        // Asking for the Professor always returns the index of the fixed name "The Professor".
        Assert.Equal("The Professor", StatsHelper.employeeNames[StatsHelper.GenerateEmployee(true)]);
        // Thirteen workers in a row must never share a name.
        var workers = Enumerable.Range(0, 13).Select(i => StatsHelper.employeeNames[StatsHelper.GenerateEmployee(false)]).ToList();
        Assert.Equal(13, workers.Distinct().Count());
        // Each generated employee has ten stats.
        Assert.Equal(10, StatsHelper.employeeStats.Last().Length);
    }

    [Fact]
    public void MainMenuStartLoadsTheCutscene()
    {
        Assert.Contains("Subtitles: ", Play("button Start", "wait 0.1", "show"));
    }

    [Fact]
    public void SliderLabelShowsValueAndUnitAndFollowsTheSlider()
    {
        // The label starts at a one- or two-digit number of years and then follows the slider
        // exactly.
        Assert.Matches(@"SliderText: [1-9]\d? years", Play("show"));
        Assert.Contains("SliderText: 42 years", Play("slide Slider 42", "show"));
    }

    [Fact]
    public void CutsceneFadesLinesInTurnAndAClickMovesOnToTheNextLine()
    {
        Play("button Start", "wait 2");
        var text = Find<Text>("Subtitles");
        // Two seconds in, the first line is still fading in, so its red channel lies between 0 and
        // 1.
        Assert.InRange(text.color.r, 0.1f, 0.9f);
        Assert.Equal("You built a time machine.", text.text);
        Play("wait 2");
        Assert.True(text.color.r >= 1f);
        // A press and release shows the next line at once, without waiting for the fade.
        Assert.Contains("Subtitles: You borrowed food from the future.", Play("down", "up", "show"));
        Play("wait 6");
        Assert.Equal("Now the future wants it back.", text.text);
        Play("wait 6");
        // At the end of the last line the cutscene loads main_scene, where the Countdown is shown.
        Assert.NotNull(GameObject.Find("Countdown"));
    }

    [Fact]
    public void EscapeSkipsTheCutscene()
    {
        Assert.Contains("Countdown: ", Play("button Start", "wait 0.1", "key Escape", "wait 0.1", "show"));
    }

    [Fact]
    public void TutorialTooltipsShowOneByOneWithTheGamePausedUntilSkipped()
    {
        // The steps are played one by one here instead of calling InGame, because InGame skips the
        // tutorial.
        Play("button Start", "wait 0.1", "key Escape", "wait 0.1");
        Assert.Contains("TutorialText: Make food in the machines", Play("show"));
        Assert.Equal(0f, Time.timeScale);
        // While a tooltip is shown, two presses of Escape leave time stopped.
        Play("key Escape", "key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("TutorialText: Drag produce", Play("button OK", "show"));
        Assert.Equal(0f, Time.timeScale);
        // Time is still stopped after Skip. It only starts again with the last Escape.
        Assert.DoesNotContain("TutorialText", Play("key Escape", "button Skip", "wait 1", "show"));
        Assert.Equal(0f, Time.timeScale);
        Play("key Escape");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapePausesInSettingsResumeOrEscapeCloseAndAnOpenMenuClosesFirst()
    {
        InGame();
        Assert.Contains("SettingsMenuText: Paused", Play("key Escape", "show"));
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("SettingsMenuText", Play("button Resume", "show"));
        Assert.Equal(1f, Time.timeScale);
        Play("key Escape", "key Escape");
        // A second Escape closes the settings menu.
        Assert.False(Manager.settingMenu.gameObject.activeSelf);
        Play("key Alpha2", "key Escape");
        // With a machine menu open, Escape closes that menu and does not open the settings menu.
        Assert.Equal(-1, Manager.activeMenu);
        Assert.False(Manager.settingMenu.gameObject.activeSelf);
    }

    [Fact]
    public void KeysOrAClickOnAMachineOpenItsMenuAndAClickOutsideClosesIt()
    {
        InGame();
        Play("key Alpha4");
        Assert.True(Manager.menus[3].gameObject.activeSelf);
        Play("key Alpha7");
        // Opening another machine's menu closes the one that was open.
        Assert.False(Manager.menus[3].gameObject.activeSelf);
        Assert.True(Manager.menus[6].gameObject.activeSelf);
        // A click inside the open menu keeps it open, and a click outside closes it.
        Play("mouse 400 300", "down", "up");
        Assert.Equal(6, Manager.activeMenu);
        Play("mouse 20 20", "down", "up");
        Assert.Equal(-1, Manager.activeMenu);
        Play("click TimeMachine");
        Assert.Equal(5, Manager.activeMenu);
        // A click on the TimeMachine opens menu 5, the order menu.
        Assert.Contains("WheatOrder: 0", Play("show"));
    }

    [Fact]
    public void MusicAndSoundMuteAndUnmute()
    {
        InGame();
        Play("key Escape");
        // Music toggles the music volume between 0 and 1.
        Assert.Contains("playing music on GameMenuManager, volume 0", Play("button Music", "show"));
        Assert.Contains("playing music on GameMenuManager, volume 1", Play("button Music", "show"));
        Play("button Sound");
        // Sound mutes every AudioSource on the noisy objects but leaves the music volume alone.
        Assert.All(Manager.noisyGameobjects.SelectMany(o => o.GetComponents<AudioSource>()), a => Assert.Equal(0f, a.volume));
        Assert.Equal(1f, Manager.musicAudio.volume);
        Play("button Sound");
        Assert.All(Manager.noisyGameobjects.SelectMany(o => o.GetComponents<AudioSource>()), a => Assert.Equal(1f, a.volume));
    }

    [Fact]
    public void RestartReloadsMainSceneAndExitLoadsTheMainMenuFromSettingsGameOverAndWin()
    {
        InGame();
        Play("key Alpha1", "button Start", "key Escape", "wait 10.6");
        // Restart builds a fresh main_scene, so the pig made before it is gone and time runs at 1
        // again.
        Assert.Contains("PigCounter: 0", Play("key Escape", "button Restart", "wait 0.1", "button Skip", "show"));
        Assert.Equal(1f, Time.timeScale);
        Play("key Alpha1", "button Start", "key Escape", "wait 10.6");
        Assert.Contains("PigCounter: 1", Play("show"));
        // Only the pig from the new run is listed, none from the earlier scene.
        Assert.Single(ObjectCounterHelperScript.listOfProduce);

        // At a hunger rate of 1 per second, the Professor starves within one second.
        StatsHelper.hungerRate = 1;
        Assert.Contains("GameOverMenuText: The Professor starved.", Play("wait 1", "show"));
        Assert.Contains("Title: TimeMachine", Play("button Exit", "wait 0.1", "show"));

        // This is reset before the next game, or the Professor would starve again at once.
        StatsHelper.hungerRate = 0;
        InGame();
        Manager.Win();
        Assert.Contains("WinMenuText", Play("show"));
        // Restarting from the win screen shows the tutorial again.
        Assert.Contains("TutorialText", Play("button Restart", "wait 0.1", "show"));
        Play("key Escape");
        Assert.Contains("Title: TimeMachine", Play("button Exit", "wait 0.1", "show"));
    }

    [Fact]
    public void AShortClickOnAnEmployeeOpensMenu7WithItsNameAndStats()
    {
        InGame();
        Play("click Worker2");
        int index = Find<Employee>("Worker2").employeeIndex;
        Assert.Equal(7, Manager.activeMenu);
        string shown = Play("show");
        Assert.Contains("EmployeeName: " + StatsHelper.employeeNames[index], shown);
        Assert.Contains("EmployeeStats: " + string.Join(", ", StatsHelper.employeeStats[index]), shown);
        // A click outside closes menu 7.
        Play("mouse 20 20", "down", "up");
        Assert.False(Manager.menus[7].gameObject.activeSelf);
    }

    [Fact]
    public void AMachinesTooltipFollowsTheMouseWhileNoMenuIsOpen()
    {
        InGame();
        // Hovering over the Pigsty shows its tooltip.
        Play("mouse 156 162");
        Assert.Contains("ToolTipText: Pigsty: grows pigs", Play("show"));
        var toolTip = GameObject.Find("ToolTip").transform.position;
        Play("mouse 166 152");
        // Moving the mouse 10 pixels right moves the tooltip by the same amount, checked to three
        // decimals.
        Assert.Equal(10, GameObject.Find("ToolTip").transform.position.x - toolTip.x, 3);
        // Once a menu is open the tooltip is hidden, and it stays hidden after the menu closes and
        // the mouse moves away.
        Assert.DoesNotContain("ToolTipText", Play("key Alpha1", "wait 0.1", "show"));
        Assert.DoesNotContain("ToolTipText", Play("key Escape", "mouse 20 20", "show"));
    }
}
