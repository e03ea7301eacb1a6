/*
 * Keeps the deficit and available labels for sandwiches, bacon, bread, pigs and wheat. Start
 * resets the static produce tracking in ObjectCounterHelperScript, hands it this scene's counter
 * labels and publishes the canvas through UIHelper. Every frame, each Change method is called with
 * 0, which redraws the labels without changing the values. Other code adjusts deficits through the
 * same methods, and TotalDeficit sums them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {


    public Text sandwichDeficitText;
    public Text baconDeficitText;
    public Text breadDeficitText;
    public Text pigDeficitText;
    public Text wheatDeficitText;
    public Text sandwichExcessText;
    public Text baconExcessText;
    public Text breadExcessText;
    public Text pigExcessText;
    public Text wheatExcessText;

    public int sandwichesAvailable;
    public int baconAvailable;
    public int breadAvailable;
    public int pigsAvailable;
    public int wheatAvailable;

    int baconDeficit = 0;
    int breadDeficit = 0;
    int pigDeficit = 0;
    int wheatDeficit = 0;
    /// <summary>
    /// The sandwich deficit starts at -1 while the others start at 0, so TotalDeficit begins at -1.
    /// </summary>
    int sandwichDeficit = -1;

    public Text sandwichCounter;
    public Text baconCounter;
    public Text breadCounter;
    public Text pigCounter;
    public Text wheatCounter;

    // Use this for initialization
    void Start () {
        ObjectCounterHelperScript.listOfProduce.Clear(); // A new game: the last scene's produce is gone.
        // Static fields outlive scene loads, so the counts are zeroed here.
        ObjectCounterHelperScript.baconCount = ObjectCounterHelperScript.breadCount = ObjectCounterHelperScript.pigCount = 0;
        ObjectCounterHelperScript.wheatCount = ObjectCounterHelperScript.sandwichCount = 0;
        // Replaces any label references left from a previous scene with this scene's Text objects.
        ObjectCounterHelperScript.baconCounter = baconCounter;
        ObjectCounterHelperScript.breadCounter = breadCounter;
        ObjectCounterHelperScript.pigCounter = pigCounter;
        ObjectCounterHelperScript.wheatCounter = wheatCounter;
        ObjectCounterHelperScript.sandwichCounter = sandwichCounter;
        UIHelper.uiCanvas = GetComponent<Canvas>();
    }
	
	// Update is called once per frame
	void Update () {
        // REFRESH stuff

        ChangeSandwichDeficit(0);
        // Passing 0 keeps each deficit and only rewrites the labels, so edits to the public
        // available counts show within a frame.
        ChangeBaconDeficit(0);
        ChangeBreadDeficit(0);
        ChangePigDeficit(0);
        ChangeWheatDeficit(0);
    }

    /// <summary>
    /// Adds p, which is negative to lower the deficit: -1 with p = 3 gives 2. Both labels are then
    /// rewritten. The four methods below follow the same pattern.
    /// </summary>
    public void ChangeSandwichDeficit(int p) {
        this.sandwichDeficit += p;
        sandwichDeficitText.text = sandwichDeficit.ToString();
        sandwichExcessText.text = sandwichesAvailable.ToString();
    }
    public void ChangeBaconDeficit(int p) {
        this.baconDeficit += p;
        baconDeficitText.text = baconDeficit.ToString();
        baconExcessText.text = baconAvailable.ToString();
    }
    public void ChangeBreadDeficit(int p) {
        this.breadDeficit += p;
        breadDeficitText.text = breadDeficit.ToString();
        breadExcessText.text = breadAvailable.ToString();
    }
    public void ChangePigDeficit(int p) {
        this.pigDeficit += p;
        pigDeficitText.text = pigDeficit.ToString();
        pigExcessText.text = pigsAvailable.ToString();
    }
    public void ChangeWheatDeficit(int p) {
        this.wheatDeficit += p;
        wheatDeficitText.text = wheatDeficit.ToString();
        wheatExcessText.text = wheatAvailable.ToString();
    }
    /// <summary>
    /// Sums only the five deficits, not the available counts. For example, sandwich -1 plus bacon
    /// 2, with the rest at 0, gives 1.
    /// </summary>
    public int TotalDeficit {
        get { return sandwichDeficit + baconDeficit + breadDeficit + pigDeficit + wheatDeficit; }
    }

}
