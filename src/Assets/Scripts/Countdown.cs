using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour {

    public TimeMachine timeMachine;
    Text text;
	
    float next_time;

    float time_left;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {

        // update the countdowntimer if there's a timetravel happening
        if (timeMachine.paybackTimes.Count > 0 && time_left <= 0)
        {
            next_time = timeMachine.paybackTimes[0];
        }

        time_left = next_time - Time.time;

        if (time_left < 0)
        {
            time_left = 0;
        }

        int ti = (int)time_left;
        int minutes = ti / 60;
        ti -= minutes * 60;

        text.text = minutes.ToString("D2") + ":" + ti.ToString("D2"); 
	}
}
