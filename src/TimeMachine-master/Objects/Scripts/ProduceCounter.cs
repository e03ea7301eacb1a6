using System.Collections.Generic;
using UnityEngine;

/* Keeps track of all the products that actually exist within the time machine. One of the species that survived past all of the updating.*/
public class ProduceCounter : MonoBehaviour {
	[Tooltip("Five different types of products can be stored and counted within the time machine; this variable denotes which.")]
	public string produceType; // Not used, because DEPENDENCIES ARE PRETTY ANNOYING

	// Will keep track of how many products of each type is within the collider, and store a reference to those objects.
	public int pigNumber; 
	public int wheatNumber;
	public int breadNumber;
	public int baconNumber;
	public int sandwichNumber;
	public List<GameObject> pigs = new List<GameObject> ();
	public List<GameObject> wheat = new List<GameObject> ();
	public List<GameObject> bread = new List<GameObject> ();
	public List<GameObject> bacon = new List<GameObject> ();
	public List<GameObject> sandwiches = new List<GameObject> ();

	private int produceNumberTemp; // Deprecated :(
	private Collider localCollider; // Collider of the TimeMachine object. TimeMachine object stores the collider in a list. Probably not optimal but who cares.

	void Start () {
		localCollider = GetComponent <Collider> ();

		UIHelper.timeMachineFloor = this; // Just to set this object as the active time machine. Silly, because it will not be used for a while.
	}

	void Update () {
		/* This entire bit of code:
		 * 
		 * 1) Clears the object references up, so that the code doesn't get confused during the time machine's usage.
		 * 
		 * 2) Iterates through the main list (which, yes, will probably run terribly with 200 or so products, but now whatever)
		 * 		and checks if any of those products are in the collider's bounds, defining the time machine. Because if they are,
		 * 		they will get sucked anyway, and therefore this class is also in control of the number of items - and what those
		 * 		products actually ARE, by tag.
		 * 
		 * 3) Keeps the count visible on the UI at the bottom left of the screen. As usual.
		 */
		pigs.Clear ();
		wheat.Clear ();
		bread.Clear ();
		bacon.Clear ();
		sandwiches.Clear ();

		int i = 0;
		foreach (GameObject obj in ObjectCounterHelperScript.listOfProduce) {
			if (localCollider.bounds.Contains (obj.GetComponent <Renderer> ().bounds.center)) {
				switch (obj.tag) {
				case "pig":
					pigs.Add (obj);
					break;
				case "wheat":
					wheat.Add (obj);
					break;
				case "bread":
					bread.Add (obj);
					break;
				case "bacon":
					bacon.Add (obj);
					break;
				case "sandwich":
					sandwiches.Add (obj);
					break;
				default:
					break;
				}
				i++;
			}
		}
		pigNumber = pigs.Count;
		wheatNumber = wheat.Count;
		breadNumber = bread.Count;
		baconNumber = bacon.Count;
		sandwichNumber = sandwiches.Count;
	}


	/* Necessary for when the product IS in the object count; otherwise, some products will get inputted into the machine that they're
	 * not even in the machine's bounds, and thus are being suucked up by a machine they have nothing to do with, and the counters
	 * become informationally useless.
	 */
	public bool Contains (GameObject obj) {
		if (pigs.Contains (obj) || wheat.Contains (obj) || bacon.Contains (obj) || bread.Contains (obj) || sandwiches.Contains (obj)) {
			return true;
		}
		return false;
	}
}
