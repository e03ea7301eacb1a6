/*
 * Handles dropping a produce item, using a trigger on its child object. Trigger enter and exit set
 * hover flags on machines and employees, and record whether the item is over the named target
 * machine or, for sandwiches, over an employee. On left mouse release, while the parent reports
 * mouseOver, a nearby target takes the parent object. The item is then unregistered from
 * ObjectCounterHelperScript and destroyed.
 */
using UnityEngine;

public class TestProduceScript2D : MonoBehaviour {
    public string targetMachineName;

    bool overMachine = false;
    bool overPlayer = false;
    public bool validPosition = false;
    Machine activeMachine;
    Employee activePlayer;
    Machine machine;
    Employee player;
    TestProduceScript parent;

    // Use this for initialization
    void Start () {
        parent = transform.parent.GetComponent<TestProduceScript>();
    }
	
	// Update is called once per frame
	void Update () {
        //check if the game object has been placed correctly
        if (Input.GetMouseButtonUp(0) && parent.mouseOver) {
            // Machines are checked before employees. The distance must be under 2 units: 1.5
            // delivers the item, while 2.0 or more leaves it in place.
            if (overMachine) {
                Vector3 dist = activeMachine.transform.position - transform.position;
                if (dist.magnitude < 2) {
                    activeMachine.RecieveIngredients(transform.parent.gameObject);
                    ObjectCounterHelperScript.RemoveProduce(transform.parent.gameObject);
                    // The whole parent produce object is consumed, not just this child.
                    Destroy(transform.parent.gameObject);
                }
            }
            else if (overPlayer) {
                Vector3 dist = activePlayer.transform.position - transform.position;
                if (dist.magnitude < 2) {
                    activePlayer.Feed();
                    ObjectCounterHelperScript.RemoveProduce(transform.parent.gameObject);
                    Destroy(transform.parent.gameObject);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        // Both lookups run on every trigger and may return null. The fields keep whatever the last
        // collider gave.
        machine = col.GetComponent<Machine>();
        player = col.GetComponent<Employee>();
        if (col.gameObject.name == targetMachineName) {
            activeMachine = machine;
            overMachine = true;
            validPosition = true;
        }
        else if (col.gameObject.tag == "employee" && parent.tag == "sandwich") {
            activePlayer = player;
            overPlayer = true;
            validPosition = true;
        }
        // Any machine or employee touched gets its hover flag, even if it is not a valid target. A
        // collider with both components only flags the machine.
        if (machine != null) {
            machine.itemMouseOver = true;
        }
        else if (player != null) {
            player.itemMouseOver = true;
        }
    }
    void OnTriggerExit2D(Collider2D col) {
        machine = col.GetComponent<Machine>();
        player = col.GetComponent<Employee>();
        if (machine != null) {
            machine.itemMouseOver = false;
        }
        else if (player != null) {
            player.itemMouseOver = false;
        }
        // Leaving any collider clears validPosition, even while another valid target still
        // overlaps.
        validPosition = false;
    }

}
