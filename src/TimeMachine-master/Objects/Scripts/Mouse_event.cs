using UnityEngine;

/* This is just a demonstration script to test how the click and drag stuff works. More or less obsolete now, but useful for understanding how this stuff works.*/
public class mouse_event : MonoBehaviour
{
	private SpriteRenderer m_SpriteRenderer;
	private Color m_colour;
	private Vector2 mousePosition;
	private Vector2 objPosition;
	private bool isPressed;

	void Start()
	{
		m_SpriteRenderer = GetComponent<SpriteRenderer>();

		// Initialise the color as red
		m_SpriteRenderer.color = Color.red;
	}

	void Update()
	{
		Pressed ();
	}

	void OnMouseDown()
	{
		m_SpriteRenderer.color = Color.blue;
		isPressed = true;

	}

	void OnMouseUp()
	{
		m_SpriteRenderer.color = Color.red;
		isPressed = false;
	}

	void OnMouseEnter()
	{
		RotateLeft ();
	}

	void OnMouseExit()
	{
		RotateRight ();
	}

	void RotateLeft(){
		transform.Rotate (Vector3.forward * 90);
	}

	void RotateRight(){
		transform.Rotate (Vector3.back * 90);
	}

	void Pressed (){
		if (isPressed) {
			mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
			transform.position = objPosition;
		}
	}

}
