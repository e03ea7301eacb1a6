using UnityEngine;

/* Well, what can I say? This script handles the animatino of the time machine and it's attached parts, whirling spiral of activity. */
public class Portal : MonoBehaviour
{
    [Tooltip("How fast it should rotate (in degrees/second)")]
    public float rotationSpeed = 50f;
    public bool active = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
		if(active){ // The only thing this script does. So kind of worthless to have as a standalone class.
	        Vector3 rotationZ = transform.eulerAngles;
			transform.eulerAngles = new Vector3 (rotationZ.x, rotationZ.y, rotationZ.z + Time.deltaTime * rotationSpeed);
		}
    }
}
