/*
 * Each click spawns a copy of produceObject at this object's renderer centre, pushes it with a
 * fixed impulse and adds it to the shared produce list.
 */
using UnityEngine;

public class TestMachineScript : MonoBehaviour {
	private Vector3 machineCentre;
	public GameObject produceObject;
	private GameObject localProduceObject;

	// Use this for initialization
	void Start () {
		// Captured once, so spawns keep using the starting centre if the object later moves.
		machineCentre = GetComponent <Renderer> ().bounds.center;
	}
	
	// Update is called once per frame
	void Update () {
		
	}	

	void OnMouseDown() {
		localProduceObject = Instantiate (produceObject, machineCentre, Quaternion.identity);
		localProduceObject.GetComponent <Rigidbody> ().AddForce (new Vector3 (3f, 5f, 0f), ForceMode.Impulse);
		// Added directly rather than through AddProduce, so the per-tag counters and their text
		// stay unchanged.
		ObjectCounterHelperScript.listOfProduce.Add (localProduceObject);
		print ("Created a new product");
		print (ObjectCounterHelperScript.listOfProduce.Count);
	}
}
