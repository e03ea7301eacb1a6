using System.Collections.Generic;
using UnityEngine;

/* Similar to the ObjectCOunterHelper class, this stores all of the 'constant' stats that the user might want to access and/or modify in 
 * game. If this class is added to, this is more or less where the employee generation code goes too, so this game will be an 'R.P.G'.*/
public static class StatsHelper {
	/* In-game constant bits, found on all machines. usually refers to how long machines take to make something, but also stuff like
	 * pay-out timers (how long before the player gets money from pumping the gas ball).
	 */
	public static float pigGrowthTime = 10f;
	public static float wheatGrowthTime = 10f;
	public static float baconCookTime = 10f;
	public static float breadCookTime = 10f;
	public static float sandwichMakeTime = 10f;
	public static float cloneGrowthTime = 30f;
	public static float initialPaybackTime = 30f;
	public static float paybackTime = 30f;
	public static float hungerRate = 0.02f;

	// Relationship between an employee's skill level in a specific production type and the amount of items produced.
	public static int[] pigProductionRange = new int[] { 1, 2 };
	public static int[] wheatProductionRange = new int[] { 1, 2 };
	public static int[] baconProductionRange = new int[] { 1, 2 };
	public static int[] breadProductionRange = new int[] { 1, 2 };
	public static int[] sandwichProductionRange = new int[] { 1, 2 };

	// The amount of each product that the machine uses during one run. Not really accurate to the skill level, because it's not really skill,
	// as long as the employees put enough ingredients in.
	public static int requiredPigsForBacon = 1;
	public static int requiredWheatForBread = 1;
	public static int requiredBaconForSandwich = 1;
	public static int requiredBreadForSandwich = 1;

	/* One-by-one lists for each employee: one is their name and the other is their statistics! Added to whenever employees are generated. List indices
	 * are used for their differential variables, which is simple and means only one variable for each piece of info is needed.
	 */
	public static List<string> employeeNames = new List<string>();
	public static List<int[]> employeeStats = new List<int[]>();

	/* A list of possible names, from which employees' names are picked from. It's unlikely that a save-system will be needed before release so they generate
	 * randomly each time.
	 */
	private static List<string> namePool = new List<string>(){"Goeff", "Jimmy", "Karl", "Peter", "Barry", "Dave", "Amadeus", "Dimitri", "Horatio", "Valentino", "Hector", "Faust",
		"Bob"};
	
	/* Generates an employee. Yup, that's about it. If it's the player it needs a special name. */
	public static int GenerateEmployee(bool player){ // Have to pass the return to an integer.
		if (player)
			employeeNames.Add ("The Professor");
		else {
			string selectedName = namePool [UnityEngine.Random.Range (0, namePool.Count)];
			employeeNames.Add (selectedName);
			namePool.Remove (selectedName); // Stops the same names from being generated twice.
		}
		employeeStats.Add (new int[]{ UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100),
			UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100),
			UnityEngine.Random.Range(0, 100)}); // Length 10; one for each machine, four for gas, and one for treadmill.
		return employeeNames.Count - 1; // The most recent addition to the list is the one that was just added, so it can be accesed with index nameslist size -1. 
	}
}
