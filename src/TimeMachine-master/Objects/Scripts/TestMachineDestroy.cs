using UnityEngine;

/* Another test script, when I was working on the machine interactions. Don't work.
 */
public class TestMachineDestroy : MonoBehaviour {
	private int numberOfOverlaps;
	private int consumedGoods;

	// Use this for initialization
	void Start () {
		consumedGoods = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
