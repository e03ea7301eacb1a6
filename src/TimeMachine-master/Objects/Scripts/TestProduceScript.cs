using UnityEngine;

/* The script attached to all 'product' objects within the game. Kind of un-organised, which is fully my fault. Needs a lot of cleaning up!
 */
public class TestProduceScript : MonoBehaviour
{
    private Vector2 mousePosition;
    private Vector2 objPosition;
    private Vector3 startPos;
    public bool isPressed;
	private AudioSource audioSource;
	public AudioClip onClickSound;
	public AudioClip onDestroySound;

	public bool mouseOver;

	/* Now for the animation when an item is sucked up. It needs a lot of controllers as which ones will be sucked up and sent off by the time machine and into destruction
	 * is variable over time and user interactions.
	 */
	private bool sucking;
	private float suckTime;
	private Vector3 suckCentre = new Vector3 (-4.2f, 2f, 0); // Centre of the time machine effective radius thing.
	private float suckForce = 3f;

    void Start()
    {
        audioSource = GetComponent <AudioSource> ();
		audioSource.playOnAwake = false; // Not sure why this is here, but it prevents a bug so it must stay!
    }

    void Update()
    {
        Pressed();
		if (sucking) {
			/* Equation of motion. Product moves towards time machine. Incredibly source-of-nauseating-bugs, it really ruined my Friday once.
			 * Speed increases more rapidly the more time has passed since it entered the effective zone, with the force variable as a controller.
			 */ 
			GetComponent <Rigidbody> ().velocity = (suckCentre - transform.position).normalized * suckForce * (Time.time - suckTime);
			if ((suckCentre - transform.position).magnitude < 0.1) {
				Destroy (this.gameObject); // When the product has come within a centimetre of the centre of the time machine, deletes off the face of the 3D world.
			}
		}
    }

	void OnMouseEnter () { // Will be used with the colour and glowing effect, the point of this script is to add life to a boring prefab
		mouseOver = true;
	}

	void OnMouseExit () {
		mouseOver = false;
	}

    void OnMouseDown()
    {
		if (mouseOver) {
			startPos = transform.position;
			isPressed = true;
			GetComponent<Rigidbody> ().isKinematic = true;
			audioSource.clip = onClickSound;
			audioSource.Play ();
		}
    }

    void OnMouseUp()
    {
		if (isPressed) { // So that this doesn't break when an employee removes a gas ball or a similar small inventory object.
			isPressed = false;
			GetComponent<Rigidbody> ().isKinematic = false;
			if (!transform.GetChild (0).GetComponent < TestProduceScript2D > ().validPosition && !UIHelper.timeMachineFloor.Contains (gameObject)) {
				transform.position = startPos; // Resets position if it's released somewhere it shouldn't be. Simple as that.
			}
		}
    }

    void Pressed()
    {
        if (isPressed)
        {
            mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            objPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            transform.position = objPosition;
        }
    }

	public void Suck () {
		GetComponent <Collider> ().enabled = false; // Necessary; otherwise products will often collide with the time machine on their way, which is no good, because who wants to see
		// a floating wheat item? No one that's who!

		suckTime = Time.time; 
		sucking = true; // As above, so below.
	}
}
