/*
 * Drives an upgrade screen from static flags that other code sets when a category is pressed. Each
 * frame, Update handles whichever of the engine, brake or suspension flags are set. For each one
 * it hides the panel's children, shows that category and its image for the current level, and
 * shows the next price. It then records the category in upgradeCategory, clears the flag and saves
 * through Cookies.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour {

	GameObject upEngine;
	GameObject upBreak;
	GameObject upSusp;
	GameObject Price;
	GameObject buy_btn;
	public GameObject[] upEngineArray;
	public GameObject[] upBreakArray;
	public GameObject[] upSuspArray;
	public GameObject[] PriceArray;
	Cookies cookies;

	public static bool engineIsPress = false;
	public static bool breakIsPress = false;
	public static bool suspensionIsPress = false;

	public static int engineNumber = 1;
	public static int breakNumber = 1;
	public static int suspensionNumber = 1;
	public static int upgradeCategory = 0;

	public static int buyPrice=0;

	/// <summary>
	/// Engine levels use entries 1 and 2, brakes 3 and 4, and suspension 5 and 6, through the
	/// offsets passed to setPrice in Update.
	/// </summary>
	public static int[] PriceText = {0,8000,15000,5000,13000,3000,10000};

	void Start () {

		upEngine = GameObject.Find ("MOTOR");
		upBreak = GameObject.Find ("BRAKE");
		upSusp = GameObject.Find ("SUSPENSION");
		Price = GameObject.Find ("Money");
		buy_btn = GameObject.Find ("Buy_btn");
		cookies = GameObject.Find ("GeneralScript").GetComponent<Cookies> ();

		ResetAll ();

	}

	/// <summary>
	/// Hides every child of this object before a category is shown.
	/// </summary>
	void ResetAll(){

		for (int i = 0; i < transform.childCount; i++) {

			transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	void setPrice(int money){

		Price.SetActive (true);

		// This only turns the buy button on when the player can afford it; nothing in this method
		// turns it off.
		if (GeneralScript.totalCoinsForSpent >= PriceText[money]) {
			buy_btn.SetActive(true);
		}

		for (int i=0; i < PriceArray.Length; i++) {

			PriceArray[i].SetActive(false);
		}

		// PriceArray is one slot behind PriceText, so price index 3 shows PriceArray[2].
		PriceArray [money-1].SetActive (true);
		buyPrice = PriceText [money];
	}

	// Update is called once per frame
	void Update () {

		if (engineIsPress) {

			ResetAll ();

			upEngine.SetActive (true);
			setUpgradeEngine();

			// A price appears only while the level is below the array length, so none is shown at
			// the last level.
			if(engineNumber<upEngineArray.Length)
			{ 
				setPrice(engineNumber);
			}

			upgradeCategory  = 1;

			engineIsPress = false;

			cookies.SaveGame();
		}

		if (breakIsPress) {
			
			ResetAll ();
			
			upBreak.SetActive (true);
			setUpgradeBreak();

			if(breakNumber<upBreakArray.Length)
			{    
				// For example, breakNumber 1 gives setPrice(3), so buyPrice becomes 5000.
				setPrice(breakNumber+2);
			}
			upgradeCategory  = 2;

			breakIsPress = false;

			cookies.SaveGame();
		}

		if (suspensionIsPress) {
			
			ResetAll ();
			
			upSusp.SetActive (true);
			setUpgradeSuspension();

			if(suspensionNumber<upSuspArray.Length)
			{    
				setPrice(suspensionNumber+4);
			}

			upgradeCategory  = 3;

			suspensionIsPress = false;

			cookies.SaveGame();
		}
	}

	public void setUpgradeEngine()
	{

		// Element i belongs to level i+1, so engineNumber 1 shows only element 0.
		for (int i = 0; i < upEngineArray.Length; i++) {

			if(i+1 == engineNumber)
			{
				upEngineArray[i].SetActive(true);
			}else
			{
				upEngineArray[i].SetActive(false);
			}

		}
	}


	public void setUpgradeBreak()
	{
		
		for (int i = 0; i < upBreakArray.Length; i++) {
			
			if(i+1 == breakNumber)
			{
				upBreakArray[i].SetActive(true);
			}else
			{
				upBreakArray[i].SetActive(false);
			}
			
		}
	}

	public void setUpgradeSuspension()
	{
		
		for (int i = 0; i < upSuspArray.Length; i++) {
			
			if(i+1 == suspensionNumber)
			{
				upSuspArray[i].SetActive(true);
			}else
			{
				upSuspArray[i].SetActive(false);
			}
			
		}
	}
}
