/*
 * Shows the slider's value and a unit in this object's Text. Start sets a random whole number from
 * 1 to 99, and only later ChangeValue calls write the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderText : MonoBehaviour {

    public string unit;
    public Slider slider;
    Text text;
    bool start = true;

    // Use this for initialization
    void Start () {
        text = GetComponent<Text>();
        slider.value = Random.Range(1, 100);
        ChangeValue();
    }

    public void ChangeValue() {
        if (start) {
            start = false;
        }
        else {
            text.text = slider.value + " " + unit;
        }
    }
}
