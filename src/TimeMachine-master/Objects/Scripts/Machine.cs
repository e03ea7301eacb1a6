using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* This script should contain just generic methods and attributes for all machine types, such as starting and stopping production;
 * any additional functions specific to the machine type (checking an ingredient level, for example) should be in a different
 * script, attached to the appropriate machine. */
public class Machine : MonoBehaviour {

	// Lots of Unity references in this one.
	private SpriteRenderer[] spriteRenderers;
	private bool isPressed;
	public GameMenuManager menuManager;
	public UIManager uiManager;
	public int menuIndex;
	public bool mouseOver;
	public bool itemMouseOver;

	private bool making; // Determines whether the object is currently being made, so that the button doesn't do anything if a production run is already in progress.
	private float makeTimer; // A timer to measure how long it takes to make the product.
	private float makeTime;
	private int[] productionRange; // The minimum and maximum number of products that can be created in one run.

	private int[] requiredIngredientsCount; // The number of ingredients needed to produce the output, if applicable.

	public bool canProduce;

	public Animator[] animatedParts; // Attach any animated objects from the workshop/power station, if there are any.
	public GameObject[] flickeringParts; // Similarly, if there are colour-changing (light bulb etc) elements that don't require levels checking.
	public ColorChanger[] colorChangingParts; // Colour-changing parts that run for the length of a production run.
	public GrowingMask[] growingMaskParts; // Masks that grow over the length of a production run.
	public Portal[] spinningParts; // Rotates if active. Used for any rings/wheels/rotating parts of stuff that should only rotate when it's producing.

	/* There's a button, and two text objects - counter, to tell the player how much ingredients are left, and warning - kind of an extra layer of warning that they don't have the
	 * ingredients needed to make this. */
	public Button startButton;
	public Text inputCounter;
	public Text inputWarning;

	private bool bonus;

	/* These are just for the eject animation. Goes out one to three items (if there's an objects for each index), a second apart.
	 * This works well with machines like the sandwich machine, that only have one 'product' type, but will not with the pigsty, which could have
	 * a mix of one, two, or three pigs and wheat for each run */
	public bool outputting;
	private int outputTarget; // The number of items to spit out.
	private int outputCount; // Keeps track of how many items have been spat out.
	private float outputTimer;

	private int outputIndex;

	/* Major gameplay thing here! This is to check whether this machine has been 'used up' by an employee - if you reallocate an employee before they've
	 * reached this time, then the employee becomes another normal, useless one, like you had to begin with. Just for a bit of fun. Makes the whole
	 * pigsty thing more complicated. */
	private bool occupado;

	/* Each machine will have different inputs; this will determine what machine it is, and what inputs it needs. Pigsty, wheat farm, etc. Strings,
	 * because it's easier to write code for that!
	 */
	public string type;

	private int produce; // How many items will be created in one production run.

	/* Lots of objects and audio related disgusting variables below. They're all kind of required; the produce object needs a centre location to spawn from,
	 * etc. 
	 */
	private Vector3 machineCentre;
	public GameObject[] produceObject; // Mostly editor filled variables, between each of the scripts and prefabs.
	private GameObject localProduceObject;
	public AudioClip generateItemSound;
	public AudioClip makeItemSound;
	private AudioClip audioClip;
	private AudioSource audio;

	public bool animated; // THIS IS A TERRIBLE VARIABLE. But needed, because animations are kind of fiddly with the complexity.
	private FrameAnimation frameAnim; // Just needs to start alongside a production run.

	private TimeMachine timeMachine;

	public string toolTipText;

	public Vector3 forceVector = new Vector3 (3, 0, -5);
	public Vector3 randomisation = new Vector3 (0.5f, 0.5f, 0);

	private int[] ingredientsCount = new int[2]; // How many ingredients for each production run will be consumed, if it's needed for that
	// specific production type.

	private float outputTime = 0.5f;

	private List<Color> startColors = new List<Color>();


	private void Start () {
		/* Some measures to ensure that the only employee that can start a machine, instantly, is the one that starts it. */
		if(type == "time" || type == "clone")
			occupado = true;
		
		audio = GetComponent <AudioSource> ();

		spriteRenderers = transform.GetComponentsInChildren <SpriteRenderer> ();
		foreach(SpriteRenderer spriteRend in spriteRenderers){
			startColors.Add (spriteRend.color);
		}

		/* This is how the machines will generate their sitiuation-specific stats and variables; with a series of if statements, depending on
		 * the type of the machine.
		 */
		if (type == "bacon"){
			makeTime = StatsHelper.baconCookTime;
			productionRange = StatsHelper.baconProductionRange;
			requiredIngredientsCount = new int[2]{ StatsHelper.requiredPigsForBacon, 0 };
		} 
		else if (type == "bread"){
			makeTime = StatsHelper.breadCookTime;
			productionRange = StatsHelper.breadProductionRange;
			requiredIngredientsCount = new int[2]{ StatsHelper.requiredWheatForBread, 0 };
		} 
		else if (type == "wheat"){
			makeTime = StatsHelper.wheatGrowthTime;
			productionRange = StatsHelper.wheatProductionRange;
			requiredIngredientsCount = new int[2] { 0, 0 };
		}
		else if (type == "pigs"){
			makeTime = StatsHelper.pigGrowthTime;
			productionRange = StatsHelper.pigProductionRange;
			requiredIngredientsCount = new int[2]{ 0, 0 };
		}
		else if (type == "clone"){
			makeTime = StatsHelper.cloneGrowthTime;
			requiredIngredientsCount = new int[2]{ 0, 0 };
		}
		else if (type == "sandwich"){
			makeTime = StatsHelper.sandwichMakeTime;
			productionRange = StatsHelper.sandwichProductionRange;
			requiredIngredientsCount = new int[2]{ StatsHelper.requiredBaconForSandwich, StatsHelper.requiredBreadForSandwich };
		}

		machineCentre = GetComponent <Renderer> ().bounds.center;
		timeMachine = GetComponent <TimeMachine> ();

		/* The bunch of if statements run though the animated parts, ensures that they don't start until they start producing */
		if (animatedParts != null) {
			foreach (Animator anim in animatedParts) {
				anim.speed = 0f;
			}
		}

		if (flickeringParts != null) {
			foreach (GameObject part in flickeringParts) {
				part.gameObject.SetActive (false);
			}
		}

		if (spinningParts != null) {
			foreach (Portal part in spinningParts) {
				part.active = false;
			}
		}

		if (animated) {
			frameAnim = transform.GetChild (0).GetComponent <FrameAnimation> (); 
			frameAnim.frameTime = makeTime / frameAnim.sprites.Length; // Ensures that animation always completes.
			frameAnim.repeat = false;
			frameAnim.running = false;
		}
	}

	// Update is called once per frame
	private void Update() {

		/* Changes colour according to whether the mouse is hovering over it, and it can be clicked and interacted with. */
		if (menuManager.closed && !menuManager.pausing && (mouseOver || itemMouseOver)) {
			foreach (SpriteRenderer spriteRend in spriteRenderers) {
				spriteRend.color = Color.red;
			}
		} else {
			int i = 0;
			foreach (SpriteRenderer spriteRend in spriteRenderers) {
				spriteRend.color = startColors [i];
				i++;
			}
		}

		// This is all to do with production
		if (making) { // While

			makeTimer += Time.deltaTime; 

			if (makeTimer >= makeTime) { // A production run has been completed:

				print (type);

				// This is in case the power station has something weird, special, and production-specific. For eaxmple this lovely little hard-coded bit. 
				if (type != "time" && type != "clone") {
					produce = UnityEngine.Random.Range (productionRange [0], productionRange [1]); 
					if (bonus) { //If an employee has a 'bonus', he will for sure output a little more than the top range of his job.
						produce++;
					}
				} else {
					produce = 1;
				}

				OutputProduce (produce, 0);

				// Reset for next run
				makeTimer = 0f; 
				audio.loop = false;
			}
		}

		/* Explained in variables. These if statements check if there's enough ingredients in for the next production run.
		 * If the machine is an ingredient-needing, it also checks and enables or disables whether the warning text will be shown. */ 
		if (type == "bacon" || type == "bread" || type == "sandwich") {
			if (ingredientsCount [0] >= requiredIngredientsCount [0] && ingredientsCount [1] >= requiredIngredientsCount [1]) { 
				inputWarning.enabled = false;
				if(!canProduce && !making){
					canProduce = true;
				}
			} else if (canProduce) {
				canProduce = false;
				inputWarning.enabled = true;
			}
			if (canProduce && !making) { 
				startButton.interactable = true;
			} else {
				startButton.interactable = false;
			}
		} else if (type != "time") { // The time machine can swallow products and use it for its own means, so means nothing to it.
			if (!making) {
				canProduce = true;
				startButton.interactable = true;
			} else {
				canProduce = false;
				startButton.interactable = false;
			}
		}

		// Also all explained above.
		if (outputting) {
			outputTimer += Time.deltaTime;
			if (outputTimer >= outputTime) {
				localProduceObject = Instantiate (produceObject [outputIndex], machineCentre - new Vector3 (0f, 1f, 0f), Quaternion.identity);
				if(type != "clone"){
					localProduceObject.GetComponent <Rigidbody> ().AddForce (forceVector + new Vector3(UnityEngine.Random.Range(-randomisation.x, 
						randomisation.x), UnityEngine.Random.Range(-randomisation.y, randomisation.y), UnityEngine.Random.Range(-randomisation.z, randomisation.z)), ForceMode.Impulse);
					ObjectCounterHelperScript.AddProduce (localProduceObject);
				}
				audio.clip = generateItemSound;
				audio.Play ();
				outputCount++;
				outputTimer = 0f;
				if (outputCount >= outputTarget) {
					outputting = false;
					outputCount = 0;
				}
			}
		}
	}


/* These methods make it clickable, and decide when to open the menu that deals with allocating and managing employees, because
 * all of the machines have the same allocation menu.*/


	private void OnMouseDown () {
		if(menuManager.closed && !menuManager.pausing){
			isPressed = true;
			menuManager.OpenMenu (menuIndex);
		}
	}

	private void OnMouseUp () {
		isPressed = false;
	}

	private void OnMouseEnter() {
		mouseOver = true;
		UIHelper.toolTipText = toolTipText; // Tries to make a handy tooltip with some text at the top of the screen.
	}

	private void OnMouseExit() {
		mouseOver = false;
		UIHelper.toolTipText = null;
	}


/* Happens when the Make/Start button on a Machine is clicked. */

	public void StartMaking () {
		making = true; // Production has started!
		audio.clip = makeItemSound;
		audio.loop = true;
		audio.Play ();
		audio.loop = true;
		startButton.transform.GetChild (0).GetComponent <Text> ().text = "Making...";

		/* Makes sure the machine takes the appropriate amount of ingredients required to make this product - and also updates the counters at the bottom
		 * right of the screen that display a machine's ingredients count, if it has one.
		 */
		ingredientsCount [0] -= requiredIngredientsCount [0]; 
		ingredientsCount [1] -= requiredIngredientsCount [1]; 
		if (inputCounter != null) {
			UpdateCounters ();
		}

		outputTimer = outputTime; // Ensures that the output timer goes off at the very end.
		
		// Just starts everything off again, going through all bits of the machine to make them work.
		if (animatedParts != null) {
			foreach (Animator anim in animatedParts) {
				anim.speed = 1f;
			}
		}

		if (flickeringParts != null) {
			foreach (GameObject part in flickeringParts) {
				part.gameObject.SetActive (true);
			}
		}

		if (colorChangingParts != null) {
			foreach (ColorChanger colChan in colorChangingParts) {
				colChan.Start (makeTime);
			}
		}

		if (growingMaskParts != null) {
			foreach (GrowingMask grow in growingMaskParts) {
				grow.Start (makeTime);
			}
		}

		if (spinningParts != null) {
			foreach (Portal port in spinningParts) {
				port.active = true;
			}
		}

		if (animated)
			frameAnim.Rerun ();
	}
	
	// When the machine is an ingredient-needing machine, and has recieved an ingredient. So no, not when it actually starts making itself.
	public void RecieveIngredients (GameObject input) {
		// This is all just for ensuring the right sound effect actually sounds. 
		audio.clip = input.GetComponent <TestProduceScript>().onDestroySound;
		audio.Play (); 

		int index = 0; // The variable associated with the ingredients count variable, either pig or bacon. 0 or 1, ashamedly.
		if (type == "sandwich" && input.tag == "bread") {
			index = 1;
		}
		ingredientsCount [index]++;
		UpdateCounters ();
	}

	private void UpdateCounters () {
		switch (type) {
		case "bacon":
			inputCounter.text = "Pig content: " + ingredientsCount [0].ToString ();
			break;
		case "bread":
			inputCounter.text = "Wheat content: " + ingredientsCount [0].ToString ();
			break;
		case "sandwich":
			inputCounter.text = "Bacon content: " + ingredientsCount [0].ToString () + "\n Bread content: " + ingredientsCount [1].ToString ();
			break;
		default:
			break;
		}
	}


	/* This handles the ejection of products from a machine. The two variations of the function is so that one ('OutputProduce (3, 0)') will
	* produce, for example, three pig models, all of the same type, while the other(s) (OutputProduce (1, 1), with the difference between them
	* that the index is different*/
	public void OutputProduce(int i, int p){

		foreach(Animator anim in animatedParts){
			anim.speed = 0f;
		}

		// Same stuff as with the StartMaking method above.
		if (flickeringParts != null) {
			foreach (GameObject part in flickeringParts) {
				part.gameObject.SetActive (false);
			}
		}

		if (spinningParts != null) {
			foreach (Portal part in spinningParts) {
				part.active = false;
			}
		}

		if(type != "time")
			startButton.transform.GetChild (0).GetComponent < Text > ().text = "Start";

		outputTarget = i; // How many times to go.
		outputIndex = p; // Which products in the produce object array to use
		outputting = true; // Starts off the exporting.
		making = false; // Production has ended if it's just finishing a production run.

		/* Where the start-of-production excess thing happens. */
		if (type == "bacon" || type == "bread" || type == "sandwich") {
			if(ingredientsCount[0] >= requiredIngredientsCount[0] && ingredientsCount[1] >= requiredIngredientsCount[1]){
				StartMaking ();
			}
		}
	}

	/* If only one object of that specific type needs moving. This essentially just exists to differentiate between one- and multi-product-generating machines */
	public void OutputProduce (int p){ 
		OutputProduce (1, p);
	}

	/* If an employee is reallocated here, it will add a bonus to side of production - if the employee is still 'occupado'. Then it sets the machine to 'occupado' again.*/
	public bool AddEmployee (){
		if (!occupado) {
			bonus = true;
			print ("BONUS");
			occupado = true;
			return true;
		} else {
			print ("OCCUPADO!");
			return false;
		}
	}

	// When an employee is removed.
	public void RemoveEmployee (){ 
		bonus = false;
		occupado = false;
		print ("Bonus gone.");
	}
}
