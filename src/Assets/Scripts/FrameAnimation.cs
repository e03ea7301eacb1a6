/*
 * Steps a SpriteRenderer through the sprites array at frameTime per frame, about 30 per second by
 * default. The animation either loops or stops after one pass, and Rerun restarts it from wherever
 * frame was left.
 */
using UnityEngine;

public class FrameAnimation : MonoBehaviour {

    public Sprite[] sprites;
    SpriteRenderer spriteRenderer;

    public float frameTime = 1f / 30f;
    float frameTimer = 0;
    int frame = 0;

    public bool repeat = true;

    public bool running = true;

    // Use this for initialization
    void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = sprites[0];
    }
	
	// Update is called once per frame
	void Update () {
        if (running)
        {

            frameTimer += Time.deltaTime;
            if (frameTimer >= frameTime)
            {
                frame += 1;
                // After the last sprite it wraps to frame 0 and shows it; with repeat off it then
                // stops, so a stopped animation rests on the first sprite.
                if (frame >= sprites.Length)
                {
                    frame = 0;

                    if (!repeat)
                    {
                        running = false;
                    }
                }

                frameTimer = 0f;
                spriteRenderer.sprite = sprites[frame];
            }
        }
	}

    public void Rerun()
    {
        running = true;
    }
}
