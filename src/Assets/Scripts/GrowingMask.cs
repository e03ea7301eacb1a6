/*
 * Reveals a SpriteMask by growing its Y scale from zero to the authored value while sliding it
 * upward. Start hides it and moves it down by twice the mask's height. Start(runTime) sets
 * per-second growth and movement rates so both finish in runTime seconds. When full size is
 * reached, Update collapses the mask and returns it to the lowered position.
 */
using UnityEngine;

public class GrowingMask : MonoBehaviour {

    Vector3 startScale;
    Vector3 startPosition;

    float finalScale;
    float scale;

    bool running;

    float rate;

    float moveRate;

    float height;
	// Use this for initialization
	void Start () {
        startScale = transform.localScale;
        finalScale = startScale.y;

        // Measured before the Y scale is zeroed, so it reflects the mask's full authored size.
        height = this.GetComponent<SpriteMask>().bounds.size.y * 2;

        transform.localScale = new Vector3(startScale.x, 0, startScale.z);

        startPosition = this.transform.localPosition - new Vector3(0, height, 0);
        transform.localPosition = startPosition;
	}
	
	// Update is called once per frame
	void Update () {
        if (running)
        {
            scale += rate * Time.deltaTime;
            if (scale >= finalScale)
            {
                running = false;
                scale = 0;
                transform.localPosition = startPosition;
            }
            transform.localScale = new Vector3(startScale.x, scale, startScale.z);

            transform.localPosition = transform.localPosition + new Vector3(0, moveRate * Time.deltaTime, 0);
        }
    }

    public void Start(float runTime)
    {
        // For example, a finalScale of 1 and a runTime of 2 give a growth rate of 0.5 per second,
        // with movement matched to cover the full height in the same time.
        rate = finalScale / runTime;
        moveRate = height / runTime;
        running = true;
    }
}
