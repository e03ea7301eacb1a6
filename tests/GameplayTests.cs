/*
 * Runs whole games through text commands, starting in main_scene, and checks the machines, the
 * drag rules, hunger, the debts from stealing, cloning and the loose test scripts by reading the
 * UI dump from "show", object names and positions, and the static stores in StatsHelper, UIHelper
 * and ObjectCounterHelperScript. A test changes StatsHelper values before InGame so that the new
 * scene starts with them; the base class puts them back before the next test. Every "wait" moves
 * game time, and the timing asserts are chosen around the growth, cook and payback times that the
 * test set.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Positions are compared within 0.01 units rather than exactly, because dragged objects snap
    /// to float coordinates.
    /// </summary>
    static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    /// <summary>
    /// Counts the objects with this name that FindObjectsOfType returns, which is how the tests
    /// count health bars.
    /// </summary>
    static int Active(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    [Fact]
    public void StartRunsATimedRunWithThePartsMovingThenEjectsProduceCountedOnTheUi()
    {
        // With every input requirement at zero, machines 3 to 5 can start with empty hoppers, so
        // all six starts happen at once and finish in one timed run.
        StatsHelper.requiredPigsForBacon = StatsHelper.requiredWheatForBread = 0;
        StatsHelper.requiredBaconForSandwich = StatsHelper.requiredBreadForSandwich = 0;
        StatsHelper.cloneGrowthTime = 10;
        InGame();
        foreach (var key in new[] { 1, 2, 3, 4, 5, 7 })
            Play("key Alpha" + key, "button Start");
        // This is checked before Escape closes the last menu, while the Start label still shows
        // the run.
        Assert.Contains("StartText: Making...", Play("show"));
        // Five seconds in, which is about halfway through the 10-second clone run, every part
        // should be moving.
        Play("key Escape", "wait 5");
        Assert.True(Find<FrameAnimation>("PigstyAnimation").running);
        Assert.InRange(GameObject.Find("WheatMask").transform.localScale.y, 0.3f, 0.7f);
        var glow = Find<SpriteRenderer>("BaconGlow");
        Assert.True(glow.enabled);
        Assert.InRange(glow.color.r, 0.4f, 0.8f);
        Assert.Equal(1f, Find<Animator>("BreadMixer").speed);
        Assert.NotNull(GameObject.Find("SandwichLight"));
        Assert.InRange(GameObject.Find("CloneRing").transform.eulerAngles.z, 200f, 300f);
        // No counter should read 1 before the run has ended.
        Assert.DoesNotContain("Counter: 1", Play("show"));

        // 5 + 5.6 = 10.6 seconds, which is past the 10-second clone time, so every run is over and
        // its produce has been ejected.
        string shown = Play("wait 5.6", "show");
        foreach (var item in new[] { "Pig", "Wheat", "Bacon", "Bread", "Sandwich" })
            Assert.Contains(item + "Counter: 1", shown);
        Assert.False(Find<FrameAnimation>("PigstyAnimation").running);
        Assert.Equal(0f, GameObject.Find("WheatMask").transform.localScale.y);
        Assert.False(Find<Portal>("CloneRing").active);
        // Five items: one pig, wheat, bacon, bread and sandwich each. The new clone is not counted
        // as produce.
        Assert.Equal(5, ObjectCounterHelperScript.listOfProduce.Count);
    }

    [Fact]
    public void ProduceOnItsMachineIsFedInElsewhereGoesBackOnTheFloorStaysAndEnoughLeftStartsTheNextRun()
    {
        // This fixes the pig run's output, and the test expects four pigs from it.
        StatsHelper.pigProductionRange = new[] { 4, 5 };
        InGame();
        Play("key Alpha1", "button Start", "key Escape", "wait 16");
        Assert.Contains("PigCounter: 4", Play("show"));
        // The Bacon menu reads its hopper, not the floor, so with four pigs on the floor it still
        // warns and keeps Start disabled.
        Assert.Contains("InputWarning: Not enough ingredients!", Play("key Alpha3", "show"));
        Assert.False(Find<Machine>("BaconMachine").startButton.interactable);

        var before = ObjectCounterHelperScript.listOfProduce.Select(p => p.transform.position).ToList();
        Play("key Escape", "drag pig WheatFarm");
        // Dropping a pig on another machine's input puts every item back where it was.
        Assert.All(before.Zip(ObjectCounterHelperScript.listOfProduce), p => Assert.True(Distance(p.First, p.Second.transform.position) < 0.01f));

        Play("drag pig TimeMachineFloor");
        // A pig dropped on the time machine floor is added to that floor's count.
        Assert.Equal(1, UIHelper.timeMachineFloor.pigNumber);

        // Out of four pigs, one is on the floor and two are fed in, yet the counter shows 2, so
        // the pig on the floor still counts.
        string shown = Play("drag pig BaconMachine", "drag pig BaconMachine", "key Alpha3", "show");
        Assert.Contains("InputCounter: Pig content: 2", shown);
        Assert.DoesNotContain("InputWarning", shown);
        Assert.Contains("PigCounter: 2", shown);
        Assert.True(Find<Machine>("BaconMachine").startButton.interactable);
        // Starting takes one pig from the hopper, so its content goes from 2 to 1.
        Assert.Contains("InputCounter: Pig content: 1", Play("button Start", "show"));
        // After the 10-second cook, the pig left in the hopper has been used by a second run that
        // started by itself, which is why the label reads "Making..." again.
        shown = Play("wait 10.1", "show");
        Assert.Contains("InputCounter: Pig content: 0", shown);
        Assert.Contains("StartText: Making...", shown);
        Assert.Contains("BaconCounter: 1", shown);
    }

    [Fact]
    public void AWorkerOnAFreeMachineGivesTheBonusAnOccupiedOneRefusesAndMovingOnFreesTheLast()
    {
        InGame();
        Play("drag Worker1 Pigsty");
        // A worker dropped on a free machine snaps to that machine's spot at (-8, -2).
        Assert.True(Distance(new Vector3(-8, -2), GameObject.Find("Worker1").transform.position) < 0.01f);
        var start = GameObject.Find("Worker2").transform.position;
        Play("drag Worker2 Pigsty");
        // The Pigsty already has a worker, so Worker2 is refused and stays where it started.
        Assert.True(Distance(start, GameObject.Find("Worker2").transform.position) < 0.01f);
        Play("drag Worker2 WheatFarm");
        Assert.True(Distance(new Vector3(-4, -2), GameObject.Find("Worker2").transform.position) < 0.01f);

        // With a worker on it, the pig run yields two pigs.
        Assert.Contains("PigCounter: 2", Play("key Alpha1", "button Start", "key Escape", "wait 11", "show"));
        // Moving Worker1 to the BaconMachine frees the Pigsty, so the Professor can now snap to
        // (-8, -2).
        Play("drag Worker1 BaconMachine", "drag Professor Pigsty");
        Assert.True(Distance(new Vector3(-8, -2), GameObject.Find("Professor").transform.position) < 0.01f);
    }

    [Fact]
    public void HungerGrowsTheBarShowsOnHoverOrAbove08ASandwichFeedsAndStarvingEndsWorkersAndTheGame()
    {
        InGame();
        // This orders one sandwich and steals it, then waits two seconds so that it arrives.
        Play("key Alpha6", "button Sandwich+", "button Steal", "key Escape", "wait 2");
        // The rate is set after arrival, so one second of waiting should add about 0.1 hunger.
        StatsHelper.hungerRate = 0.1f;
        var worker = Find<Employee>("Worker1");
        float hunger = worker.hunger;
        Play("wait 1");
        Assert.InRange(worker.hunger - hunger, 0.09f, 0.11f);
        Assert.DoesNotContain("HealthBarName", Play("show"));
        // The bar is hidden while hunger is low and only appears with its employee's name when the
        // mouse is over that worker.
        Assert.Contains("HealthBarName: " + StatsHelper.employeeNames[worker.employeeIndex], Play("mouse 426 297", "show"));

        // 7.5 more seconds at 0.1 per second takes every hunger value past 0.8, so all three bars
        // show without hovering.
        Assert.Equal(3, Play("mouse 20 20", "wait 7.5", "show").Split('\n').Count(l => l.StartsWith("HealthBarName")));
        Assert.Contains("playing yum on Worker1", Play("drag sandwich Worker1", "show"));
        Assert.True(worker.hunger < 0.05f);

        // The Professor was not fed and starves two seconds later. That ends the game and removes
        // Worker2, while the fed Worker1 stays with its own bar.
        Assert.Contains("GameOverMenuText: The Professor starved.", Play("wait 2", "show"));
        Assert.Null(GameObject.Find("Worker2"));
        Assert.NotNull(GameObject.Find("Worker1"));
        Assert.Equal(2, Active("HealthBar"));
    }

    [Fact]
    public void ADebtPaidFromTheTimeMachineFloorWhenThePortalOpensWinsTheGame()
    {
        // With every production time at one second, the 1.6-second waits are enough for each step
        // of the chain.
        StatsHelper.pigGrowthTime = StatsHelper.wheatGrowthTime = StatsHelper.baconCookTime = StatsHelper.breadCookTime = StatsHelper.sandwichMakeTime = 1;
        StatsHelper.initialPaybackTime = 25;
        InGame();
        string shown = Play("show");
        // The game starts owing one sandwich, due in about 25 seconds.
        Assert.Contains("SandwichDeficit: -1", shown);
        Assert.Matches("Countdown: 00:2[45]", shown);
        Play("key Alpha1", "button Start", "key Alpha2", "button Start", "key Escape", "wait 1.6",
            "drag pig BaconMachine", "drag wheat BreadMachine", "key Alpha3", "button Start", "key Alpha4", "button Start", "key Escape", "wait 1.6",
            "drag bacon SandwichMachine", "key Alpha5");
        // Bacon alone is not enough, so Start stays disabled until the bread arrives.
        Assert.False(Find<Machine>("SandwichMachine").startButton.interactable);
        Play("key Escape", "drag bread SandwichMachine", "key Alpha5", "button Start", "key Escape", "wait 1.6", "drag sandwich TimeMachineFloor");
        Assert.Contains("SandwichExcess: 1", Play("show"));

        var timeMachine = Find<TimeMachine>("TimeMachine");
        // Seconds until the first payback is due. The game clock has to leave at least 5.5 seconds
        // for the checks before it.
        float left = timeMachine.paybackTimes[0] - Time.time;
        Assert.InRange(left, 5.5f, 20f);
        // The countdown shows whole seconds as two digits, so 12.7 seconds left shows as "00:12".
        Assert.Contains($"Countdown: 00:{(int)left:D2}", Play("show"));
        Play($"wait {left - 4.5f:0.00}");
        var box = Find<Image>("SandwichBox");
        // From 4.5 seconds before the deadline, the box blinks, so its state differs between two
        // checks half a second apart.
        bool shownOnce = box.enabled;
        Play("wait 0.5");
        Assert.NotEqual(shownOnce, box.enabled);
        Assert.NotNull(GameObject.Find("IncomingWarning"));
        Assert.False(Find<Portal>("LeftHand").active);

        // Half a second after the deadline, the portal has taken the sandwich from the floor,
        // clearing the deficit. Five seconds later the game is won and the portal is gone.
        Play("wait 5");
        Assert.NotNull(GameObject.Find("Portal"));
        Assert.True(Find<Portal>("LeftHand").active);
        Assert.Null(GameObject.Find("sandwich"));
        Assert.Contains("SandwichDeficit: 0", Play("show"));
        Assert.Contains("WinMenuText", Play("wait 5", "show"));
        Assert.Null(GameObject.Find("Portal"));
    }

    [Fact]
    public void ADebtThatFindsAnItemMissingOnTheFloorEndsTheGame()
    {
        // Each stolen item comes due 10 seconds after the steal, while the starting debt is pushed
        // to 100 seconds so it plays no part.
        StatsHelper.paybackTime = 10;
        StatsHelper.initialPaybackTime = 100;
        InGame();
        Play("key Alpha6", "button Pig+", "button Pig+", "button Steal", "key Escape", "wait 3");
        Assert.Equal(2, UIHelper.timeMachineFloor.pigNumber);
        // One of the two stolen pigs is taken off the floor, so the debt that comes due finds it
        // missing.
        Play("drag pig BaconMachine", "wait 10");
        Assert.Contains("GameOverMenuText: The future came to collect and found nothing.", Play("show"));
        Assert.Equal(0f, Time.timeScale);
        Play("key Escape", "key Escape");
        // After game over, Escape does not restart time.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void StealEjectsTheOrderAndAddsADebtForEachItemThatComesToCollectLater()
    {
        StatsHelper.paybackTime = 10;
        StatsHelper.initialPaybackTime = 100;
        InGame();
        // 2 pigs minus 1 gives a pig order of 1. Pig- shows because a pig is ordered, while Bread-
        // is absent with nothing ordered.
        string shown = Play("key Alpha6", "button Pig+", "button Pig+", "button Wheat+", "button Pig-", "show");
        Assert.Contains("PigOrder: 1", shown);
        Assert.Contains("WheatOrder: 1", shown);
        Assert.NotNull(GameObject.Find("Pig-"));
        Assert.Null(GameObject.Find("Bread-"));

        float stealTime = Time.time;
        shown = Play("button Steal", "wait 2", "show");
        Assert.NotNull(GameObject.Find("Portal"));
        foreach (var line in new[] { "PigCounter: 1", "WheatCounter: 1", "PigDeficit: -1", "WheatDeficit: -1", "BreadCounter: 0" })
            Assert.Contains(line, shown);
        var timeMachine = Find<TimeMachine>("TimeMachine");
        // The steal added one debt per item, due 10 seconds after stealTime.
        Assert.Equal(new[] { "wheat", "pig" }.Length, timeMachine.paybackTimes.Count(t => Math.Abs(t - stealTime - 10) < 0.1f));

        // Stealing clears the order, and the Pig- button goes with it.
        Assert.Contains("PigOrder: 0", Play("key Escape", "key Alpha6", "show"));
        Assert.Null(GameObject.Find("Pig-"));
        // After 2 + 16 seconds both debts have been collected from the floor. Only the starting
        // sandwich debt remains, and no menu reports a loss.
        shown = Play("key Escape", "wait 16", "show");
        foreach (var line in new[] { "PigCounter: 0", "WheatCounter: 0", "PigDeficit: 0", "WheatDeficit: 0", "SandwichDeficit: -1" })
            Assert.Contains(line, shown);
        Assert.DoesNotContain("MenuText", shown);
    }

    [Fact]
    public void TheCloneMachineMakesANewWorkerWithAGeneratedNameAndItsOwnHealthBar()
    {
        StatsHelper.cloneGrowthTime = 1;
        InGame();
        // The clone run lasts one second, so the new worker exists after 1.6 seconds.
        Play("key Alpha7", "button Start", "key Escape", "wait 1.6");
        var clone = Find<Employee>("Worker");
        Assert.Equal(4, StatsHelper.employeeNames.Distinct().Count());
        // Indexes 0 to 2 belong to the starting three employees, so the clone gets 3 and a fourth
        // distinct name.
        Assert.Equal(3, clone.employeeIndex);
        Assert.Equal(4, Active("HealthBar"));
        Assert.Same(clone, clone.myHealthBar.employee);
    }

    [Fact]
    public void TestScriptsDragAndTurnLogATriggerAndSpawnProduce()
    {
        InGame();
        // These objects are built by hand so that the test scripts run outside any machine.
        var turner = new GameObject("Turner", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(mouse_event));
        turner.transform.position = new Vector3(-4, -4);
        var collider = new GameObject("Collider", typeof(BoxCollider2D), typeof(TestCollider));
        collider.transform.position = new Vector3(0, -4);
        var spawner = new GameObject("Spawner", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TestMachineScript));
        spawner.transform.position = new Vector3(4, -4);
        spawner.GetComponent<TestMachineScript>().produceObject = Find<Machine>("Pigsty").produceObject[0];
        var output = new StringWriter();
        var console = Console.Out;
        // The scripts write to the console, so it is redirected here to check their messages and
        // restored in finally for the later tests.
        Console.SetOut(output);
        try
        {
            Play("mouse 20 20", "wait 0.1");
            Assert.Equal(Color.red, turner.GetComponent<SpriteRenderer>().color);
            // At this mouse position the turner faces 90 degrees, and it turns back to 0 once the
            // mouse leaves.
            Play("mouse 264 54");
            Assert.Equal(90f, turner.transform.eulerAngles.z);
            // Pressing and moving drags the turner, which is why it turns blue and follows the
            // mouse to (-3.33, -3.89).
            Play("down", "mouse 300 60");
            Assert.Equal(Color.blue, turner.GetComponent<SpriteRenderer>().color);
            Assert.True(Distance(new Vector3(-3.33f, -3.89f), turner.transform.position) < 0.01f);
            Play("up", "mouse 20 20");
            Assert.Equal(0f, turner.transform.eulerAngles.z);

            Play("drag Collider BaconMachine");
            // The dragged collider snaps to the BaconMachine's spot at (2, -2), and its trigger
            // logs a message.
            Assert.True(Distance(new Vector3(2, -2), collider.transform.position) < 0.01f);
            Assert.Contains("COLLISSSSION", output.ToString());

            Play("click Spawner");
            Assert.Contains("Created a new product", output.ToString());
            // A click on the spawner makes exactly one produce object from the Pigsty's prefab.
            Assert.Single(ObjectCounterHelperScript.listOfProduce);
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
