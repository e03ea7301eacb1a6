/*
 * Lets the object be dragged with the mouse and logs a message when a 2D trigger is entered.
 * Pressed runs every frame but moves the object only between mouse down and mouse up.
 */
using UnityEngine;

/* Another testing script. Not really needed anymore; lets me try out different stuff! */
public class TestCollider: MonoBehaviour
{
    private Vector2 mousePosition;
    private Vector2 objPosition;
    private bool isPressed;

    void Start()
    {
        
    }

    void Update()
    {
        Pressed();
    }

    void OnMouseDown()
    {
        isPressed = true;
    }

    void OnMouseUp()
    {
        isPressed = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        print("COLLISSSSION");
    }

    void Pressed()
    {
        if (isPressed)
        {
            mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            // objPosition is a Vector2, so the assigned position always has z of 0.
            transform.position = objPosition;
        }
    }
}
