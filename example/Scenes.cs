/*
 * Builds each scene's objects in code. Register maps the three scene names to builder methods that
 * Engine.Load runs, and small helpers create plain, UI, labelled, button, menu and sprite objects
 * and size their colliders. MainMenu and Cutscene are short. MainScene wires the UI texts, menus,
 * produce and worker templates, the seven machines and the employees into the managers' fields, so
 * each script finds its references already set when it wakes. Templates and menus are left
 * inactive, so they get no Awake until they are shown or copied. The engine walks objects in
 * creation order, so the order of calls here is the order of their Awake and Start calls.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/* The game's three scenes, built in code with the real scripts and their fields set as Unity's scene files would set them.
 * Texts are short; art is blank. Objects are built in the order their Starts need: the UI canvas (UIManager) before the employees. */
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MainMenuScene", MainMenu);
        Engine.AddScene("cutscene", Cutscene);
        Engine.AddScene("main_scene", MainScene);
    }

    /// <summary>
    /// Positions are local to the parent, which is set first; a null parent makes a root object, so
    /// x and y are then world coordinates.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y, params Type[] types)
    {
        var obj = new GameObject(name, types);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y);
        return obj;
    }

    /// <summary>
    /// Adding RectTransform makes the object's transform a RectTransform, which Program.Target
    /// reads as already in screen pixels; UI objects always sit at local (0, 0).
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] types) => Obj(name, parent, 0, 0, types.Append(typeof(RectTransform)).ToArray());

    static Text Label(string name, Transform parent, string text)
    {
        var label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// With a label, the button gets a child Text named after it plus Text, e.g. StartText; buttons
    /// given no label have no child.
    /// </summary>
    static Button Btn(string name, Transform parent, Action click, string label = null)
    {
        var button = Ui(name, parent, typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(click);
        if (label != null)
            Label(name + "Text", button.transform, label);
        return button;
    }

    /// <summary>
    /// Menus start inactive, so their scripts wait for the first SetActive(true) to wake.
    /// </summary>
    static Canvas Menu(string name, Transform parent)
    {
        var menu = Ui(name, parent, typeof(Canvas));
        menu.SetActive(false);
        return menu.GetComponent<Canvas>();
    }

    static GameObject Sprite(string name, Transform parent, float x, float y, float width, float height, params Type[] types)
    {
        // Prepend puts the SpriteRenderer right after the transform, ahead of the colliders and
        // scripts.
        var obj = Obj(name, parent, x, y, types.Prepend(typeof(SpriteRenderer)).ToArray());
        obj.GetComponent<SpriteRenderer>().size = new Vector3(width, height);
        // Every collider takes the sprite's size: a 2D one gets width by height, a 3D one reuses
        // the width for depth, so a 0.8 produce box is 0.8 on all three axes.
        foreach (var collider in obj.GetComponents<Collider2D>())
            collider.size = new Vector2(width, height);
        foreach (var collider in obj.GetComponents<Collider>())
            collider.size = new Vector3(width, height, width);
        return obj;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void MainMenu()
    {
        var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        Label("Title", canvas, "TimeMachine");
        // The MenuManager object is created while the arguments are evaluated, before Btn makes
        // the button, and the button calls its StartGame.
        Btn("Start", canvas, Obj("MenuManager", null, 0, 0, typeof(MenuManager)).GetComponent<MenuManager>().StartGame, "Start");
        var slider = Ui("Slider", canvas, typeof(Slider)).GetComponent<Slider>();
        var label = Label("SliderText", canvas, "").gameObject.AddComponent<SliderText>();
        label.unit = "years";
        label.slider = slider;
        // Each slider change calls the label's ChangeValue; the label has its slider and unit set
        // just above.
        slider.onValueChanged.AddListener(value => label.ChangeValue());
        Obj("controlMenu", null, 0, 0, typeof(controlMenu));
    }

    static void Cutscene()
    {
        var text = Label("Subtitles", Ui("Canvas", null, typeof(Canvas)).transform, "");
        text.color = new Color(0, 0, 0);
        text.gameObject.AddComponent<Subtitles>().lines = new[] {
            "You built a time machine.", "You borrowed food from the future.", "Now the future wants it back." };
    }

    static void MainScene()
    {
        // The camera sits at z = -10; with the engine's 540-pixel height and orthographic size 5,
        // one unit is 54 pixels, so the time machine at (-4.2, 2) lands on screen at (253.2, 378).
        Obj("Main Camera", null, 0, 0, typeof(Camera)).transform.position = new Vector3(0, 0, -10);

        // The UI: stock and debt texts, counters, the flashing item boxes, the countdown, the warning, the tooltip and the health-bar prefab.
        var canvas = Ui("Canvas", null, typeof(Canvas), typeof(UIManager)).transform;
        var ui = canvas.GetComponent<UIManager>();
        string[] items = { "Sandwich", "Bacon", "Bread", "Pig", "Wheat" };
        // Makes one label per item, named item plus kind and starting at 0, in the items order, so
        // t[0] is Sandwich and t[4] is Wheat in each tuple below.
        Text[] Texts(string kind) => items.Select(item => Label(item + kind, canvas, "0")).ToArray();
        var t = Texts("Deficit");
        (ui.sandwichDeficitText, ui.baconDeficitText, ui.breadDeficitText, ui.pigDeficitText, ui.wheatDeficitText) = (t[0], t[1], t[2], t[3], t[4]);
        t = Texts("Excess");
        (ui.sandwichExcessText, ui.baconExcessText, ui.breadExcessText, ui.pigExcessText, ui.wheatExcessText) = (t[0], t[1], t[2], t[3], t[4]);
        t = Texts("Counter");
        (ui.sandwichCounter, ui.baconCounter, ui.breadCounter, ui.pigCounter, ui.wheatCounter) = (t[0], t[1], t[2], t[3], t[4]);
        // The boxes follow the same Sandwich-to-Wheat order and go to the time machine as its item
        // counter boxes.
        var boxes = items.Select(item => Ui(item + "Box", canvas, typeof(Image), typeof(Flasher)).GetComponent<Flasher>()).ToArray();
        foreach (var box in boxes)
            box.flashImage = true;
        var countdown = Label("Countdown", canvas, "00:00").gameObject.AddComponent<Countdown>();
        var warning = Label("IncomingWarning", canvas, "The future is coming to collect!").gameObject.AddComponent<Flasher>();
        // The warning starts hidden; the time machine gets it as incomingWarning.
        warning.gameObject.SetActive(false);
        var toolTip = Ui("ToolTip", canvas, typeof(ToolTipScript)).GetComponent<ToolTipScript>();
        Ui("ToolTipBackground", toolTip.transform, typeof(Image));
        Label("ToolTipText", toolTip.transform, "").rectTransform.rect = new Rect(0, 0, 200, 30);
        var healthBar = Ui("HealthBar", canvas, typeof(HealthBarScript)).GetComponent<HealthBarScript>();
        Ui("HealthBarBackground", healthBar.transform, typeof(Image));
        Ui("HealthBarForeground", healthBar.transform, typeof(Image));
        Label("HealthBarName", healthBar.transform, "");
        (healthBar.startColor, healthBar.endColor) = (new Color(0, 1, 0), new Color(1, 0, 0));
        healthBar.gameObject.SetActive(false);

        // The menus: settings, game over, win, the tutorial tooltip, and menus 0-7.
        var manager = Obj("GameMenuManager", null, 0, 0, typeof(AudioSource), typeof(GameMenuManager)).GetComponent<GameMenuManager>();
        manager.musicAudio = manager.GetComponent<AudioSource>();
        (manager.musicAudio.clip, manager.musicAudio.loop) = (Clip("music"), true);
        manager.uiManager = ui;
        manager.messages = new[] { "The future came to collect and found nothing.", "The Professor starved." };
        manager.tooltips = new[] { "Make food in the machines: 1-7 open their menus.", "Drag produce onto the machine that takes it.",
            "Pay the future back on the time machine's floor, and feed your employees sandwiches." };
        // Each end menu gets its text plus Restart and Exit buttons; the settings menu reuses it
        // and adds Resume, Music and Sound.
        Canvas EndMenu(string name, string text)
        {
            var menu = Menu(name, canvas);
            Label(name + "Text", menu.transform, text);
            Btn("Restart", menu.transform, manager.RestartGame);
            Btn("Exit", menu.transform, manager.ExitToMenu);
            return menu;
        }
        manager.settingMenu = EndMenu("SettingsMenu", "Paused");
        Btn("Resume", manager.settingMenu.transform, manager.CloseSettings);
        Btn("Music", manager.settingMenu.transform, manager.SwitchMusic);
        Btn("Sound", manager.settingMenu.transform, manager.SwitchSound);
        manager.gameOverMenu = EndMenu("GameOverMenu", "");
        manager.winMenu = EndMenu("WinMenu", "The future is paid back. You win!");
        manager.tooltip = Menu("Tutorial", canvas);
        Label("TutorialText", Ui("TutorialBox", manager.tooltip.transform, typeof(Image)).transform, "");
        Btn("OK", manager.tooltip.transform, manager.CloseTooltip);
        Btn("Skip", manager.tooltip.transform, manager.SkipTutorial);
        // The array index is the menu number: machines pass 0 to 6 below, and the employee stats
        // menu is 7.
        manager.menus = new[] { "Pigsty", "WheatFarm", "BaconMachine", "BreadMachine", "SandwichMachine", "TimeMachine", "CloneMachine", "Employee" }
            .Select(name => Menu(name + "Menu", canvas)).ToArray();
        var stats = manager.menus[7].gameObject.AddComponent<EmployeeStatsMenu>();
        stats.nameText = Label("EmployeeName", stats.transform, "");
        stats.statsText = Label("EmployeeStats", stats.transform, "");

        // The time machine's floor comes before the time machine, which then takes the mouse over it.
        var floor = Obj("TimeMachineFloor", null, -4.2f, 2, typeof(BoxCollider), typeof(ProduceCounter));
        // The floor's box is 4 by 4, twice the time machine's 2 by 2. A point at (-5.5, 2) is 1.3
        // units from their shared centre, outside the machine but inside the floor, so the floor
        // is hovered there.
        floor.GetComponent<BoxCollider>().size = new Vector3(4, 4, 100);

        // Prefabs: produce, a worker for the clone machine.
        GameObject Produce(string tag, string target)
        {
            var obj = Sprite(tag, null, 0, 0, 0.8f, 0.8f, typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource), typeof(TestProduceScript));
            obj.tag = tag;
            // Through the engine's physics step, each frame keeps 1 - 2/60 of the velocity, about
            // 96.7 %, so a throw slows to half in about 20 frames.
            obj.GetComponent<Rigidbody>().drag = 2;
            var script = obj.GetComponent<TestProduceScript>();
            (script.onClickSound, script.onDestroySound) = (Clip("pick"), Clip("munch"));
            var trigger = Obj(tag + "Trigger", obj.transform, 0, 0, typeof(BoxCollider2D), typeof(TestProduceScript2D));
            trigger.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
            trigger.GetComponent<TestProduceScript2D>().targetMachineName = target;
            obj.SetActive(false);
            return obj;
        }
        var pig = Produce("pig", "BaconMachine");
        var wheat = Produce("wheat", "BreadMachine");
        var bacon = Produce("bacon", "SandwichMachine");
        var bread = Produce("bread", "SandwichMachine");
        var sandwich = Produce("sandwich", "");
        // Workers are tagged employee and share the health-bar template and a satisfied clip; only
        // the Professor is made with player set.
        GameObject Worker(string name, float x, float y, bool player)
        {
            var obj = Sprite(name, null, x, y, 1, 1.5f, typeof(BoxCollider2D), typeof(AudioSource), typeof(Employee));
            obj.tag = "employee";
            var employee = obj.GetComponent<Employee>();
            (employee.player, employee.healthBar, employee.satisfiedClip) = (player, healthBar, Clip("yum"));
            return obj;
        }
        var workerPrefab = Worker("Worker", 0, 0, false);
        // The clone machine's template is hidden straight away, so it neither wakes nor counts for
        // the mouse.
        workerPrefab.SetActive(false);

        // The machines, menus 0-6; between them they use every production part once.
        Machine MakeMachine(string name, string type, int menu, float x, float y, string tip, string counter, params GameObject[] produce)
        {
            // Every machine is a 2 by 2 sprite with a 2D box, which the produce's 2D boxes can
            // overlap; the part arrays start empty, and callers fill at most one kind each.
            var machine = Sprite(name, null, x, y, 2, 2, typeof(BoxCollider2D), typeof(AudioSource), typeof(Machine)).GetComponent<Machine>();
            (machine.menuManager, machine.uiManager, machine.menuIndex, machine.type, machine.toolTipText) = (manager, ui, menu, type, tip);
            (machine.produceObject, machine.generateItemSound, machine.makeItemSound) = (produce, Clip("pop"), Clip("whirr"));
            (machine.animatedParts, machine.flickeringParts, machine.colorChangingParts, machine.growingMaskParts, machine.spinningParts) =
                (new Animator[0], new GameObject[0], new ColorChanger[0], new GrowingMask[0], new Portal[0]);
            var menuTransform = manager.menus[menu].transform;
            // The time machine's menu is the steal menu, so it gets no Start button and leaves
            // startButton unset.
            if (type != "time")
                machine.startButton = Btn("Start", menuTransform, machine.StartMaking, "Start");
            // Only machines that take ingredients get the counter label, which starts with the
            // given text, and the warning label.
            if (counter != null)
            {
                machine.inputCounter = Label("InputCounter", menuTransform, counter);
                machine.inputWarning = Label("InputWarning", menuTransform, "Not enough ingredients!");
            }
            return machine;
        }
        var pigsty = MakeMachine("Pigsty", "pigs", 0, -6, -2, "Pigsty: grows pigs", null, pig);
        pigsty.animated = true;
        Obj("PigstyAnimation", pigsty.transform, 0, 0, typeof(SpriteRenderer), typeof(FrameAnimation)).GetComponent<FrameAnimation>().sprites =
            new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        var farm = MakeMachine("WheatFarm", "wheat", 1, -2, -2, "Wheat farm: grows wheat", null, wheat);
        var mask = Obj("WheatMask", farm.transform, 0, 0, typeof(SpriteMask), typeof(GrowingMask));
        mask.GetComponent<SpriteMask>().size = new Vector3(2, 1);
        farm.growingMaskParts = new[] { mask.GetComponent<GrowingMask>() };
        var baconMachine = MakeMachine("BaconMachine", "bacon", 2, 2, -2, "Bacon machine: pigs in, bacon out", "Pig content: 0", bacon);
        // The glow is a separate root sprite placed over the bacon machine at (2, -2), not a
        // child, and its renderer starts at the dim start colour.
        var glow = Sprite("BaconGlow", null, 2, -2, 2, 2, typeof(ColorChanger)).GetComponent<ColorChanger>();
        (glow.startColor, glow.endColor) = (new Color(0.2f, 0.2f, 0.2f), new Color(1, 0.4f, 0));
        glow.GetComponent<SpriteRenderer>().color = glow.startColor;
        baconMachine.colorChangingParts = new[] { glow };
        var breadMachine = MakeMachine("BreadMachine", "bread", 3, 6, -2, "Bread machine: wheat in, bread out", "Wheat content: 0", bread);
        breadMachine.animatedParts = new[] { Obj("BreadMixer", breadMachine.transform, 0, 0, typeof(Animator)).GetComponent<Animator>() };
        var sandwichMachine = MakeMachine("SandwichMachine", "sandwich", 4, 2, 2.5f, "Sandwich machine: bacon and bread in, sandwiches out",
            "Bacon content: 0\n Bread content: 0", sandwich);
        sandwichMachine.flickeringParts = new[] { Obj("SandwichLight", sandwichMachine.transform, 0, 1, typeof(SpriteRenderer)) };
        var cloneMachine = MakeMachine("CloneMachine", "clone", 6, 6, 2.5f, "Clone machine: makes a new worker", null, workerPrefab);
        cloneMachine.spinningParts = new[] { Obj("CloneRing", cloneMachine.transform, 0, 0, typeof(Portal)).GetComponent<Portal>() };

        // The time machine: floor, two hands, the portal and the steal menu (menu 5), in StealOrder's order.
        var machine = MakeMachine("TimeMachine", "time", 5, -4.2f, 2, "Time machine: pay the future back, or steal from it", null,
            wheat, pig, bread, bacon, sandwich);
        machine.gameObject.AddComponent<AudioSource>();
        // Together with the one Sprite added, the time machine carries three AudioSources.
        machine.gameObject.AddComponent<AudioSource>();
        var timeMachine = machine.gameObject.AddComponent<TimeMachine>();
        var hands = Obj("Hands", machine.transform, 0, 0);
        foreach (var hand in new[] { "LeftHand", "RightHand" })
            Obj(hand, hands.transform, 0, 0, typeof(Portal)).GetComponent<Portal>().active = false;
        Obj("Portal", machine.transform, 0, 0, typeof(Portal)).SetActive(false);
        (timeMachine.timeMachineContainer, timeMachine.uiManager, timeMachine.incomingWarning, timeMachine.itemCounterBoxes) =
            (floor.GetComponent<ProduceCounter>(), ui, warning, boxes);
        (timeMachine.incomingWarningSound, timeMachine.openSound, timeMachine.closeSound, timeMachine.runningSound) =
            (Clip("siren"), Clip("open"), Clip("close"), Clip("hum"));
        string[] stealOrder = { "Wheat", "Pig", "Bread", "Bacon", "Sandwich" };
        var steal = manager.menus[5].transform;
        timeMachine.decrementButtons = new Button[5];
        timeMachine.orderCounters = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // Each pass takes its own copy; without it the lambdas would share i and all see 5
            // once the loop ends.
            int item = i;
            Btn(stealOrder[i] + "+", steal, () => timeMachine.OrderSteal(item));
            // Buttons are named after the item, e.g. Wheat+ and Wheat-; each minus button starts
            // hidden and is kept in decrementButtons at the item's index.
            timeMachine.decrementButtons[i] = Btn(stealOrder[i] + "-", steal, () => timeMachine.CancelSteal(item));
            timeMachine.decrementButtons[i].gameObject.SetActive(false);
            timeMachine.orderCounters[i] = Label(stealOrder[i] + "Order", steal, "0");
        }
        Btn("Steal", steal, timeMachine.StealOrder);
        manager.timeMachine = timeMachine;
        countdown.timeMachine = timeMachine;
        toolTip.menuManager = manager;

        // The employees: the professor (the player) and two workers.
        var employees = new[] { Worker("Professor", -7.5f, 1, true), Worker("Worker1", -1, 0.5f, false), Worker("Worker2", 0.5f, 0.5f, false) };
        // These are ten objects, the seven machines and the three employees; the hidden worker and
        // produce templates are left out.
        manager.noisyGameobjects = new[] { pigsty, farm, baconMachine, breadMachine, sandwichMachine, cloneMachine, machine }
            .Select(m => m.gameObject).Concat(employees).ToArray();
    }
}
