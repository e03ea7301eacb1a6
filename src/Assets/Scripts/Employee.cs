/*
 * Drives one draggable employee sprite: it tints its sprites red while hovered, pushes its
 * position, hunger and index into UIHelper for the tooltip, and raises hunger every frame. A mouse
 * press starts a drag only while menus are closed and nothing pauses, and Update then moves the
 * sprite to the cursor. On release the sprite is placed at a workable Machine it touched, or sent
 * back. A release soon after the press also opens menu 7 for this employee. When hunger passes 1,
 * the player employee ends the game and any other destroys itself and its bar.
 */
using UnityEngine;

public class Employee : MonoBehaviour
{
    /// <summary>
    /// Longest press-to-release time, in seconds, that still counts as a click and opens the stats
    /// menu.
    /// </summary>
    float clickTimer = 0.1f;
    SpriteRenderer[] spriteRenderers;
    bool isPressed = false;
    public bool mouseOver = false;
    public bool itemMouseOver = false;
    Vector2 mousePosition;
    Vector2 objPosition;

    /// <summary>
    /// Starts at 0, rises by StatsHelper.hungerRate per second, returns to 0 in Feed, and any value
    /// above 1 means starvation in Update.
    /// </summary>
    public float hunger = 0;

    bool overMachine;
    Machine machine;
    /// <summary>
    /// Machine the employee was last placed at; its slot is released only once another machine
    /// accepts the employee, and it is the fallback spot when a machine refuses.
    /// </summary>
    Machine last_machine;

    Vector3 lastPosition;

    Vector3 employeeCentre;
    float clickTime;

    AudioSource audioSource;

    public AudioClip satisfiedClip;
    public bool player;
    public HealthBarScript healthBar;
    public HealthBarScript myHealthBar;
    public int employeeIndex;
    // Use this for initialization
    void Start ()
    {
        spriteRenderers = this.transform.GetComponentsInChildren<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
        // The returned index keys the name shown on the health bar and is passed to the stats
        // menu.
        employeeIndex = StatsHelper.GenerateEmployee(player);
        // The bar is a separate copy under the UI canvas rather than a child, so it is linked back
        // here to follow this employee and read its hunger.
        myHealthBar = Instantiate(healthBar, UIHelper.uiCanvas.transform);
        myHealthBar.employee = this;
    }
	
	// Update is called once per frame
	void Update ()
    {
        //render red if we are mouseOver, else white
        if (mouseOver | itemMouseOver)
        {
            // Either hover flag tints every child sprite red; otherwise all are set back to white
            // each frame.
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                spriteRenderer.color = Color.red;
            }
        }
        else
        {
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                spriteRenderer.color = Color.white;
            }
        }

        //set tooltip information
        if (mouseOver)
        {
            employeeCentre = this.transform.position;
            // While hovered, tooltip data is written into UIHelper's static fields every frame;
            // OnMouseExit sets UIHelper.hunger to -1.
            UIHelper.targetPosition = employeeCentre;
            UIHelper.hunger = hunger;
            UIHelper.currentEmployeeIndex = employeeIndex;

        }

        //mouse drag/drop
        if (isPressed)
        {
            mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // The screen point converts with z 0, and storing the result in a Vector2 drops depth,
            // so the dragged employee sits at z 0.
            objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            this.transform.position = objPosition;
        }

        //hunger
        hunger += StatsHelper.hungerRate * Time.deltaTime;

        // For example, with a hungerRate of 0.01 an employee fed to 0 crosses 1 after about 100
        // seconds.
        if (hunger > 1)
        {
            if(player)
            {
                UIHelper.gameMenuManager.GameOver(1);
            }
            else
            {
                // The health bar is not a child of this object, so it must be destroyed on its
                // own.
                Destroy(myHealthBar.gameObject);
                Destroy(gameObject);
            }
        }
	}

    void OnMouseEnter()
    {
        if (UIHelper.gameMenuManager.closed && !UIHelper.gameMenuManager.pausing)
        {
            mouseOver = true;
        }
    }

    void OnMouseExit()
    {
        mouseOver = false;
        UIHelper.hunger = -1;
    }

    void OnMouseDown()
    {
        
        // mouseOver is only set on entry while menus were closed and unpaused, so a cursor that
        // entered during a pause cannot start a drag.
        if (UIHelper.gameMenuManager.closed && !UIHelper.gameMenuManager.pausing && mouseOver)
        {

            isPressed = true;
            lastPosition = this.transform.position;
            clickTime = Time.time;

        }
    }
    
   
    void OnMouseUp()
    {
        if (isPressed)
        {
            isPressed = false;

            if (overMachine)
            {
                
                print(machine);
                // The old machine's slot is released only after the new one accepts; a refused
                // drop returns to the old machine, or to lastPosition if there is none.
                bool worked_in_machine = machine.AddEmployee();
                if (worked_in_machine)
                {
                    this.transform.position = machine.transform.position + new Vector3(-2, 0, 0);
                    if (last_machine != null)
                    {
                        last_machine.RemoveEmployee();
                    }
                    last_machine = machine;
                }
                else if (last_machine != null)
                {
                    this.transform.position = last_machine.transform.position + new Vector3(-2, 0, 0);
                }
                else
                {
                    this.transform.position = lastPosition;
                }
            }
            else
            {
                this.transform.position = lastPosition;
            }
            // Measured from the press with Time.time; a quick release still runs the drop logic
            // above before opening menu 7.
            if (Time.time - clickTime <= clickTimer)
            {
                UIHelper.gameMenuManager.activeEmployee = employeeIndex;
                UIHelper.gameMenuManager.OpenMenu(7);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Machine m = col.GetComponent<Machine>();
        if (m != null && m.tag != "unworkable")
        {
            machine = m;
            overMachine = true;
        }
    }

    public void Feed()
    {
        audioSource.clip = satisfiedClip;
        audioSource.Play();

        hunger = 0;
    }
}
