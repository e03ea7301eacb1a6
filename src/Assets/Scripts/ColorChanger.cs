/*
 * Fades a sprite's colour from startColor toward endColor over a set time, then hides it again.
 * The parameterless Start caches the SpriteRenderer and hides it; Start(runTime) shows it, works
 * out a per-second step for each RGB channel and arms Update. Update adds that step each frame,
 * beginning from the renderer's current colour, until the red channel passes endColor.r, then
 * snaps back to startColor and hides the sprite.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {

    public Color startColor;
    public Color endColor;

    SpriteRenderer spriteRenderer;
    bool running;
    float[] rate;
    bool pos = true;

    // Use this for initialization
    void Start ()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (running)
        {
            Color targetColor = spriteRenderer.color;

            targetColor = new Color(targetColor.r + rate[0] * Time.deltaTime, targetColor.g + rate[1] * Time.deltaTime, targetColor.b + rate[2] * Time.deltaTime);

            // Only red is checked, using the direction stored in pos; for example, red going from
            // 0 to 1 over 2 seconds stops on the first frame red exceeds 1.
            if ((targetColor.r > endColor.r && pos) | (targetColor.r < endColor.r && !pos))
            {
                targetColor = startColor;
                spriteRenderer.enabled = false;
                running = false;
            }

            spriteRenderer.color = targetColor;
        }
	}

    public void Start(float runTime)
    {
        spriteRenderer.enabled = true;
        rate = new float[] { (endColor.r - startColor.r) / runTime, (endColor.g - startColor.g) / runTime, (endColor.b - startColor.b)/runTime };
        running = true;

        if (endColor.r > startColor.r)
        {
            pos = true;
        }
        else
        {
            pos = false;
        }
    }
}
