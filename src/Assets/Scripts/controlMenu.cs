using UnityEngine;

/// <summary>
/// Empty component: Start and Update do nothing.
/// </summary>
public class controlMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }

    void Update () {
    }
}
