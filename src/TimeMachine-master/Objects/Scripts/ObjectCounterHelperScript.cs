using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* Alright here it is. Stores all of the products, components, etc of the game, and allows easy iteration through them. Also the single most important script,
 * but it's not even a fraction of how important it was in the beginning. More of a frame shifter.
 */
public static class ObjectCounterHelperScript {
	public static List<GameObject> listOfProduce = new List<GameObject> (); // Lists are the best datatype for storing and iterating.

	/* Text references for the UI at the top-left of the screen. */
	public static Text baconCounter;
	public static Text breadCounter;
	public static Text wheatCounter;
	public static Text pigCounter;
	public static Text sandwichCounter;

	/* Counters that are used throughout the project to make sure everything is streamlined. This type of handling makes it incredibly easy
	 * to find out how many of each type of product there are currently in the game at any one time, without having to iterate through
	 * anything. A bit of a compromise between storage and speed? Understatement.
	 */
	public static int baconCount = 0;
	public static int breadCount = 0;
	public static int wheatCount = 0;
	public static int pigCount = 0;
	public static int sandwichCount = 0;

	// Methodisation! Used more or less whenever something is instantiated or destroyed, to keep track of the entire list as is necessary.
	public static void AddProduce (GameObject produce) {
		listOfProduce.Add (produce);
		ChangeCounter (produce, 1);
	}

	public static void RemoveProduce (GameObject produce) {
		listOfProduce.Remove (produce);
		ChangeCounter (produce, -1);
	}

	/* Handles all of the counting. The whole class just makes sure that everything stays correct and functional if any more objects are added to the game. 
	 * This part is where all of the objects are actually counted and split into the 3 ingredient counters and 2 produce counters.
	 */
	static void ChangeCounter (GameObject produce, int change) {
		switch (produce.tag) {
		case "bacon":
			baconCount += change;
			baconCounter.text = baconCount.ToString ();
			break;
		case "bread":
			breadCount += change;
			breadCounter.text = breadCount.ToString ();
			break;
		case "wheat":
			wheatCount += change;
			wheatCounter.text = wheatCount.ToString ();
			break;
		case "pig":
			pigCount += change;
			pigCounter.text = pigCount.ToString ();
			break;
		case "sandwich":
			sandwichCount += change;
			sandwichCounter.text = sandwichCount.ToString ();
			break;

		default:
			break;
		}
	}

}
