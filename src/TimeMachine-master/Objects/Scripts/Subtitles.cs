/*
 * Plays the intro lines as a timed cycle: wait, fade in, hold, fade out, then the next line. A
 * left click jumps straight to a fully shown hold. Escape, or the last line fading out, loads
 * main_scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/* Need a good explanation text thing and this seemed to be an acceptable tutorial style at the time. Fades the intro lines in and out one by one,
 * and moves on to the main scene once they're done.
 */ 
public class Subtitles : MonoBehaviour {

	private bool holding;
	private bool fading;
	private bool materialising;
	private bool waiting = true;

	private Text text;

	public string[] lines;
	private float holdTimer;
	private float holdTime = 2f;
	private float waitTimer;
	private float waitTime = 1.5f;

	private float fadeSpeed = 0.02f;
	private int lineIndex;

	void Start () {
		text = GetComponent<Text> ();
		lineIndex = 0;
		waiting = true;
		waitTimer = 0f;
		holdTimer = 0f;
		text.text = lines [lineIndex];
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			text.color = Color.white;
			// A click during fade-in or waiting only snaps the current line to white and holding.
			// During hold or fade-out it shows the next line, or loads the scene once all lines
			// are used.
			if (!materialising && !waiting) {
				if (lineIndex < lines.Length) {
					text.text = lines [lineIndex];
					lineIndex++;
				} else {
					SceneManager.LoadScene ("main_scene");
				}
			}
			waiting = false;
			holding = true;
			fading = false;
			materialising = false;
			holdTimer = 0f;
			waitTimer = 0f;
		} else if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene ("main_scene");
		}

		if (materialising) {
			// Each frame adds 0.02 per channel, so a fade from 0 to 1 takes 50 frames, whatever
			// the frame rate.
			text.color = new Color (text.color.r + fadeSpeed, text.color.b + fadeSpeed, text.color.g + fadeSpeed);
			if (text.color.r >= 1f) {
				materialising = false;
				holding = true;
			}
		} else if (holding) {
			holdTimer += Time.deltaTime;
			if (holdTimer >= holdTime) {
				holding = false;
				holdTimer = 0f;
				fading = true;
			}
		} else if (fading) {
			text.color = new Color (text.color.r - fadeSpeed, text.color.b - fadeSpeed, text.color.g - fadeSpeed);
			if (text.color.r <= 0f) {
				fading = false;
				waiting = true;
				// lineIndex was already advanced when this line appeared, so equality means the
				// last line has just faded out.
				if (lineIndex == lines.Length) {
					SceneManager.LoadScene ("main_scene");
				}
			}
		} else if (waiting) {
			waitTimer += Time.deltaTime;
			if (waitTimer >= waitTime) {
				waiting = false;
				waitTimer = 0f;
				materialising = true;
				// Shows the line and then advances, so lineIndex counts the lines shown so far.
				text.text = lines [lineIndex];
				lineIndex++;
			}
		}
	}
}
