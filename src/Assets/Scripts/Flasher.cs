/*
 * Makes a UI Text or Image blink. The blink is either a swap between white and red or a toggle of
 * visibility. Awake picks the component from the flashImage flag. Update flips the state every
 * flashTime seconds while flashing is enabled. StopFlashing freezes it white and visible, and
 * StartFlashing resumes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flasher : MonoBehaviour
{

    float flashTimer;
    
    public bool colourFlash;
    public bool flashImage;

    Text text;
    Image image;

    /// <summary>
    /// Length of each half of the blink, so a full on/off cycle takes one second.
    /// </summary>
    float flashTime = 0.5f;

    bool flashing = true;
    bool flashEnabled = true;

    /// <summary>
    /// Only one of image or text is fetched, so flashImage must already be set when Awake runs; the
    /// other reference stays null for the rest of the component's life.
    /// </summary>
    void Awake()
    {
        if (flashImage)
        {
            image = this.gameObject.GetComponent<Image>();
        }
        else
        {
            text = this.gameObject.GetComponent<Text>();
        }
            
    }

    void Update()
    {
        if (flashEnabled)
        {
            flashTimer += Time.deltaTime;

            if (flashTimer >= flashTime)
            {
                // The flashing flag records which half of the cycle comes next: true turns the
                // target white or hidden, false turns it red or visible.
                if (flashing)
                {
                    if (colourFlash)
                    {
                        if (flashImage)
                        {
                            image.color = Color.white;
                        }
                        else
                        {
                            text.color = Color.white;
                        }
                    }
                    else
                    {
                        if (flashImage)
                        {
                            image.enabled = false;
                        }
                        else
                        {
                            text.enabled = false;
                        }
                    }
                        
                    flashing = false;
                }
                else
                {
                    if (colourFlash)
                    {
                        if (flashImage)
                        {
                            image.color = Color.red;
                        }
                        else
                        {
                            text.color = Color.red;
                        }

                    }
                    else
                    {
                        if (flashImage)
                        {
                            image.enabled = true;
                        }
                        else
                        {
                            text.enabled = true;
                        }
                    }
                    flashing = true;
                }
                flashTimer = 0;
            }
        }

    }

    /// <summary>
    /// Does nothing if already stopped; otherwise leaves the target white and shown whichever mode
    /// is in use.
    /// </summary>
    public void StopFlashing()
    {
        if (flashEnabled)
        {
            flashEnabled = false;

            if (flashImage)
            {
                image.color = Color.white;
                image.enabled = true;
            }
            else
            {
                text.color = Color.white;
                text.enabled = true;
            }
            flashTimer = 0;
        }
    }

    public void StartFlashing()
    {
        if (!flashEnabled)
        {
            flashEnabled = true;
            // Setting the timer to flashTime makes the very next Update toggle at once instead of
            // waiting half a second.
            flashTimer = flashTime;
        }
    }
}
