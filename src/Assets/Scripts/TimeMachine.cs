/*
 * Runs a time machine that lends produce now and takes it back later. Each frame it copies the
 * container's produce counts to the UI and moves through a warning, open and closed cycle. After a
 * warning of warningTime seconds the portal opens. It then either pulls owed items out of the
 * container or, after StealOrder, hands the ordered produce out through the Machine one type at a
 * time, and it closes openTime seconds later. Each stolen unit adds a type and a due time to the
 * parallel deficit and paybackTimes lists. Entries within warningTime of their due time are
 * batched into retrievalDeficit and trigger the next incoming warning, where a missing item ends
 * the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeMachine : MonoBehaviour {

    public ProduceCounter timeMachineContainer;
    public UIManager uiManager;
    public Flasher incomingWarning;

    GameMenuManager gameMenuManager;

    float warningTimer = 0f;
    bool warning = false;
    /// <summary>
    /// Serves both as the length of the warning phase and as how far ahead of a payback time an
    /// owed item is queued for retrieval.
    /// </summary>
    float warningTime = 5f;
    float openTimer = 0f;
    float openTime = 5f;
    bool open = false;
    GameObject portal;
    Portal[] hands;
    List<string> impendingDeficit = new List<string>();
    /// <summary>
    /// Parallel with paybackTimes: entry i is a produce type owed at time paybackTimes[i], and
    /// AddDeficit and the scan in Update keep both lists the same length.
    /// </summary>
    List<string> deficit;
    public List<float> paybackTimes;
    /// <summary>
    /// Snapshot of the types to take at the next incoming opening; while it is non-empty a
    /// retrieval is pending and no other is scheduled.
    /// </summary>
    string[] retrievalDeficit = new string[0];
    List<string> removalList = new List<string>();

    /// <summary>
    /// Per-type counts the player has ordered to steal, indexed as in StealOrder; cleared once
    /// every type has been output.
    /// </summary>
    int[] order = new int[5];

    // sounds
    public AudioClip incomingWarningSound;
    public AudioClip openSound;
    public AudioClip closeSound;
    public AudioClip runningSound;
    AudioSource audioSource;
    AudioSource audioSource2;

    // steal menu stuffs
    public Button[] decrementButtons;
    public Text[] orderCounters;
    public Flasher[] itemCounterBoxes;

    Machine machine;
    bool stealing = false;
    bool wasStealing = false;
    int stealIndex;
    /// <summary>
    /// Per-type number of objects already claimed in the current retrieval, used as the next index
    /// into each container list.
    /// </summary>
    int[] removed;
    /// <summary>
    /// Set by an incoming warning; tells the opening step whether this opening takes items.
    /// </summary>
    bool incomingTunnel = false;

    // Use this for initialization
    void Start () {
        for (int i = 0; i < itemCounterBoxes.Length; i++) {
            itemCounterBoxes[i].StopFlashing();
        }
        // Add audio clips
        AudioSource[] sources = gameObject.GetComponents<AudioSource>();
        audioSource = sources[1];
        audioSource2 = sources[2];
        audioSource2.clip = runningSound;
        portal = transform.GetChild(1).gameObject;
        hands = new Portal[] { transform.GetChild(0).GetChild(0).GetComponent<Portal>(), transform.GetChild(0).GetChild(1).GetComponent<Portal>() };
        machine = GetComponent<Machine>();
        gameMenuManager = machine.menuManager;
        // The game starts with one sandwich owed initialPaybackTime seconds after start.
        deficit = new List<string>() { "sandwich" };
        paybackTimes = new List<float>() { Time.time + StatsHelper.initialPaybackTime };
    }
	
	// Update is called once per frame
	void Update () {
        uiManager.sandwichesAvailable = timeMachineContainer.sandwichNumber;
        uiManager.baconAvailable = timeMachineContainer.baconNumber;
        uiManager.breadAvailable = timeMachineContainer.breadNumber;
        uiManager.pigsAvailable = timeMachineContainer.pigNumber;
        uiManager.wheatAvailable = timeMachineContainer.wheatNumber;
        if (warning) {
            warningTimer += Time.deltaTime;
            if (warningTimer >= warningTime) {
                audioSource.loop = false;
                warningTimer = 0;
                warning = false;
                open = true;
                incomingWarning.gameObject.SetActive(false);
                audioSource.clip = openSound;
                audioSource.Play();
                audioSource2.Play();
                portal.SetActive(true);
                hands[0].active = true;
                hands[1].active = true;
                print("Suck count: " + retrievalDeficit.Length);
                List<GameObject> suckedProduce = new List<GameObject>();
                // Only an opening that followed an incoming warning takes items; a steal opening
                // reaches here with incomingTunnel false.
                if (retrievalDeficit.Length > 0 && incomingTunnel) {
                    incomingTunnel = false;
                    // Fresh per retrieval so AttemptRetrieval indexes each list from 0; for
                    // example two owed bacon with three in the container take items[0] and
                    // items[1].
                    removed = new int[5];
                    foreach (string item in retrievalDeficit) {
                        GameObject sucked = AttemptRetrieval(item);
                        //GAME OVER
                        if (sucked == null) {
                            print("GAME OVER");
                            gameMenuManager.GameOver(0);
                        }
                        else {
                            suckedProduce.Add(sucked);
                        }
                    }
                    retrievalDeficit = new string[0];
                    // The taken objects are removed and sucked only after every owed item has been
                    // matched against the container lists.
                    foreach (GameObject obj in suckedProduce) {
                        ObjectCounterHelperScript.RemoveProduce(obj);
                        obj.GetComponent<TestProduceScript>().Suck();
                    }
                }
            }
        }
        else if (open) {
            // Outputs one produce type per frame in which the Machine is idle, so the types leave
            // one after another.
            if (stealing && !machine.outputting) {
                if (order[stealIndex] > 0) {
                    machine.OutputProduce(order[stealIndex], stealIndex);
                }
                ++stealIndex;
                //check if all stealing has been done
                if (stealIndex == order.Length) {
                    stealing = false;
                    wasStealing = true;
                    order = new int[5];
                }
            }
            else if (!stealing) {
                // The open timer runs only once stealing is done, so the portal stays open
                // openTime seconds after the last output.
                openTimer += Time.deltaTime;
                //executed when the portals are done
                if (openTimer >= openTime) {
                    //resetting the timer
                    openTimer = 0f;
                    //wiping the boolean
                    open = false;
                    //turning off the portal
                    portal.SetActive(false);
                    //stopping the menu's counter flashing
                    for (int i = 0; i < itemCounterBoxes.Length; i++) {
                        itemCounterBoxes[i].StopFlashing();
                    }
                    hands[0].active = false;
                    hands[1].active = false;
                    //close sounds go!
                    audioSource.clip = closeSound;
                    audioSource.Play();
                    audioSource2.Stop();

                    //check if the player wins
                    if (uiManager.TotalDeficit >= 0) {
                        //PLAYER WINS
                        gameMenuManager.Win();
                    }

                    // A steal started during an incoming warning skips the retrieval at opening
                    // but leaves retrievalDeficit set, so the pending retrieval gets a fresh
                    // warning here.
                    if (retrievalDeficit.Length > 0 && wasStealing) {
                        OpenPortal(true);
                    }
                }
            }
        }
        // Moves every owed item due within warningTime seconds into impendingDeficit; with
        // warningTime 5, an item due at 103 is queued once Time.time passes 98.
        float currTime = Time.time;
        removalList.Clear();
        for (int i = 0; i < paybackTimes.Count; i++) {
            if (paybackTimes[i] - currTime < warningTime) {
                impendingDeficit.Add(deficit[i]);
                removalList.Add(deficit[i]);
            }
        }
        //cleaning out the list of deficit and payback times
        foreach (string item in removalList) {
            int index = deficit.IndexOf(item);
            paybackTimes.RemoveAt(index);
            deficit.RemoveAt(index);
        }
        //check if we're ready to retrieval
        if (impendingDeficit.Count > 0 && !warning && !open && retrievalDeficit.Length == 0) {
            //pass parameters for portal opening
            retrievalDeficit = new string[impendingDeficit.Count];
            impendingDeficit.CopyTo(retrievalDeficit);
            string str = impendingDeficit.Count.ToString() + " TAKING: ";
            impendingDeficit.Clear();
            OpenPortal(true);
            foreach (var item in retrievalDeficit) {
                str += item + ", ";
            }
            print(str);
        }
    }

    /// <summary>
    /// Starts the warning phase. An incoming warning flashes the counter box of each owed type,
    /// shows the warning and loops its sound. Otherwise the timer is set to its end, so the next
    /// Update opens the portal at once with no warning and no retrieval.
    /// </summary>
    void OpenPortal(bool incoming) {
        warning = true;
        if (incoming) {
            foreach (string item in retrievalDeficit) {
                    switch (item) {
                        case "sandwich":
                            itemCounterBoxes[0].StartFlashing();
                            break;
                        case "bacon":
                            itemCounterBoxes[1].StartFlashing();
                            break;
                        case "bread":
                            itemCounterBoxes[2].StartFlashing();
                            break;
                        case "pig":
                            itemCounterBoxes[3].StartFlashing();
                            break;
                        case "wheat":
                            itemCounterBoxes[4].StartFlashing();
                            break;
                    }
            }
            incomingWarning.gameObject.SetActive(true);
            audioSource.clip = incomingWarningSound;
            audioSource.loop = true;
            audioSource.Play();
            incomingTunnel = true;
        }
        else {
            incomingTunnel = false;
            warningTimer = warningTime;
        }
    }
    /// <summary>
    /// Picks the object for one owed item of the given type, records the claim in removed and
    /// changes that type's UI deficit by +1, the opposite of StealOrder's -1. It returns the next
    /// unclaimed object if the count allows, else null, and removed grows either way. Example: with
    /// baconNumber 1 and removed[1] already 1, the check 1 &gt;= 2 fails, so the result is null. An
    /// unrecognised type leaves availableItems at 0 and returns null.
    /// </summary>
    GameObject AttemptRetrieval(string type) {
        int availableItems = 0;
        List<GameObject> items = new List<GameObject>();
        int removedIndex = 0;
        switch (type) {
            case "sandwich":
                availableItems = timeMachineContainer.sandwichNumber;
                items = timeMachineContainer.sandwiches;
                removedIndex = 0;
                uiManager.ChangeSandwichDeficit(1);
                break;
            case "bacon":
                availableItems = timeMachineContainer.baconNumber;
                items = timeMachineContainer.bacon;
                uiManager.ChangeBaconDeficit(1);
                removedIndex = 1;
                break;
            case "bread":
                availableItems = timeMachineContainer.breadNumber;
                items = timeMachineContainer.bread;
                uiManager.ChangeBreadDeficit(1);
                removedIndex = 2;
                break;
            case "pig":
                availableItems = timeMachineContainer.pigNumber;
                items = timeMachineContainer.pigs;
                uiManager.ChangePigDeficit(1);
                removedIndex = 3;
                break;
            case "wheat":
                availableItems = timeMachineContainer.wheatNumber;
                items = timeMachineContainer.wheat;
                uiManager.ChangeWheatDeficit(1);
                removedIndex = 4;
                break;
        }
        GameObject output = null;
        if (availableItems >= removed[removedIndex] + 1) {
            output = items[removed[removedIndex]];
        }
        removed[removedIndex]++;
        return output;
    }
    /// <summary>
    /// One entry goes into each list so the two stay aligned by index.
    /// </summary>
    public void AddDeficit(string type, float time) {
        deficit.Add(type);
        paybackTimes.Add(time);
    }
    /// <summary>
    /// Adds one unit of type p to the steal order; its decrement button appears when the count
    /// leaves zero.
    /// </summary>
    public void OrderSteal(int p) {
        if (order[p] == 0) {
            decrementButtons[p].gameObject.SetActive(true);
        }
        ++order[p];
        orderCounters[p].text = order[p].ToString();
    }
    /// <summary>
    /// Removes one unit; the decrement button is hidden at zero, so the count cannot be lowered
    /// past it from the UI.
    /// </summary>
    public void CancelSteal(int p) {
        --order[p];
        orderCounters[p].text = order[p].ToString();
        if (order[p] == 0) {
            decrementButtons[p].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Starts a steal: OpenPortal(false) skips the warning, and each ordered unit lowers its type's
    /// UI deficit by one and becomes an owed item due paybackTime seconds from now. Here index 0 is
    /// wheat through 4, sandwich. Example: order {2,0,0,0,1} adds two wheat and one sandwich, all
    /// with the same due time. Update then outputs the units through the Machine.
    /// </summary>
    public void StealOrder() {
        stealing = true;
        stealIndex = 0;
        OpenPortal(false);
        float giveUpTime = Time.time;
        // for each diff type of produce
        for (int i = 0; i < order.Length; i++) {
            switch (i) {
                case 0:
                    for (int j = 0; j < order[i]; j++) {
                        uiManager.ChangeWheatDeficit(-1);
                        AddDeficit("wheat", (giveUpTime + StatsHelper.paybackTime));
                    }
                    break;
                case 1:
                    for (int j = 0; j < order[i]; j++) {
                        uiManager.ChangePigDeficit(-1);
                        AddDeficit("pig", (giveUpTime + StatsHelper.paybackTime));
                    }
                    break;
                case 2:
                    for (int j = 0; j < order[i]; j++) {
                        uiManager.ChangeBreadDeficit(-1);
                        AddDeficit("bread", (giveUpTime + StatsHelper.paybackTime));
                    }
                    break;
                case 3:
                    for (int j = 0; j < order[i]; j++) {
                        uiManager.ChangeBaconDeficit(-1);
                        AddDeficit("bacon", (giveUpTime + StatsHelper.paybackTime));
                    }
                    break;
                case 4:
                    for (int j = 0; j < order[i]; j++) {
                        uiManager.ChangeSandwichDeficit(-1);
                        AddDeficit("sandwich", (giveUpTime + StatsHelper.paybackTime));
                    }
                    break;

            }
        }
    }
    /// <summary>
    /// Resets the shown counts and hides every decrement button; the order array itself is reset in
    /// Update once a steal finishes.
    /// </summary>
    public void ClearChoices() {
        foreach (Text text in orderCounters) {
            text.text = "0";
        }
        foreach (Button button in decrementButtons) {
            button.gameObject.SetActive(false);
        }
    }

}
