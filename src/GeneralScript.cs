/*
 * Main-menu controller driven by static flags. ButtonsManager sets flags such as isNextPress,
 * isBackPress and isBuyPress, and Update clears each one before acting on it. Screens are prefabs
 * loaded from Resources and parented under "Interfete". startInterface records the open screen in
 * currentInterface, which steers movement forward and back through the Title, Upgrade and Level
 * screens. Start loads saved progress and shows a bottom banner ad, and startSound runs every
 * frame.
 */
using UnityEngine;

public class GeneralScript : MonoBehaviour {
	
	public static bool firstTime = true;
	public static bool pausePress = true;
	/// <summary>
	/// Starts true so the first Update, while currentInterface is still null, builds the title
	/// screen.
	/// </summary>
	public static bool isNextPress = true;
	public static string currentInterface;
	public static bool isBackFromLevel = false;
	public static bool isBackPress = false;
	public static bool isBuyPress = false;
	public static bool yesBuyPress = false;
	public static bool noBuyPress = false;
	
	/// <summary>
	/// Starting balance, kept only when no saved value exists.
	/// </summary>
	public static int totalCoinsForSpent = 100000;
	
	public static int wasRated = 0;
	public static int gameCompleted = 0;
	
	
	Cookies cookies;
	GameObject maincamera;
	GameObject carCamera ;
	GameObject interfete;
	GameObject environment;
	GameObject masina;
	
	// Interface
	
	TextMesh coinsText;
	
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.fullScreen = true;
		cookies = GameObject.Find("GeneralScript").GetComponent<Cookies>();
		maincamera = GameObject.Find("Main Camera");
		carCamera = GameObject.Find("Main CameraAll");
		interfete = GameObject.Find("Interfete");
		// Loading here overwrites the static defaults before any screen reads them.
		cookies.LoadGame();
		
		AdmobAd.Instance().LoadBannerAd (AdmobAd.BannerAdType.BANNER, AdmobAd.AdLayout.BOTTOM_CENTER);
	}
	
	void Update () {
		// Deducts Upgrade.buyPrice, then raises the selected category by one, capped at 3. For
		// example, category 2 with breakNumber 1 makes it 2 and sets breakIsPress, as a press of
		// that button would.
		if(isBuyPress)
		{
			isBuyPress = false;
			totalCoinsForSpent -= Upgrade.buyPrice;
			coinsText = GameObject.Find("CoinsTotal").GetComponent<TextMesh>();
			coinsText.text = totalCoinsForSpent.ToString() + " $";
			
			if(Upgrade.upgradeCategory == 1)
			{
				if(Upgrade.engineNumber < 3)
				{
					Upgrade.engineNumber += 1;
					Upgrade.engineIsPress = true;
					}
			}else if(Upgrade.upgradeCategory == 2)
			{
				if(Upgrade.breakNumber < 3)
				{
					Upgrade.breakNumber += 1;
					Upgrade.breakIsPress = true;
					}
			}else if(Upgrade.upgradeCategory == 3)
			{
				if(Upgrade.suspensionNumber < 3)
				{
					Upgrade.suspensionNumber += 1;
					Upgrade.suspensionIsPress = true;
					}
			}
			currentInterface = "UpgradeScreen";
		}
		
		if(isNextPress)
		{
			isNextPress = false;
			// currentInterface is null only before the first screen is built.
			if(currentInterface == null)
			{
				startInterface("TitleScreen");
			}else if(currentInterface == "TitleScreen")
			{
				DestroyAllChildrens(interfete);
				startInterface("UpgradeScreen");
				coinsText = GameObject.Find("CoinsTotal").GetComponent<TextMesh>();
				coinsText.text = totalCoinsForSpent.ToString() + " $";
			}else if(currentInterface == "UpgradeScreen")
			{
				DestroyAllChildrens(interfete);
				startInterface("LevelScreen");
			}else if(currentInterface == "LevelScreen")
			{
				// Plays the highest unlocked level, capped by nrLevels: levelWin 10 with 9 levels
				// plays level 9.
				LevelManager2.nivelCurent = Mathf.Min(LevelSelect.levelWin, LevelSelect.nrLevels);
				Application.LoadLevel("Level");
			}
		}
		if(isBackPress)
		{
			isBackPress = false;
			if(currentInterface == "LevelScreen")
			{
				DestroyAllChildrens(interfete);
				startInterface("UpgradeScreen");
				coinsText = GameObject.Find("CoinsTotal").GetComponent<TextMesh>();
				coinsText.text = totalCoinsForSpent.ToString() + " $";
			}else if(currentInterface == "UpgradeScreen")
			{
				DestroyAllChildrens(interfete);
				startInterface("TitleScreen");
			}
		}else if (currentInterface == "TitleScreen")
		{
			isBackPress = false;
			startSound();
		}
		// Set by ButtonsManager before loading "Main", so returning from a level opens the upgrade
		// screen.
		if(isBackFromLevel)
		{
			DestroyAllChildrens(interfete);
			startInterface("UpgradeScreen");
			coinsText = GameObject.Find("CoinsTotal").GetComponent<TextMesh>();
			coinsText.text = totalCoinsForSpent.ToString() + " $";
			isBackFromLevel = false;
			
		}
		
		startSound();
		
	}
	
	
	/// <summary>
	/// Removes every screen under the parent; Unity destroys the objects at the end of the frame.
	/// </summary>
	void DestroyAllChildrens(GameObject parent)
	{
		foreach (Transform child in parent.transform)
		{
			Destroy(child.gameObject);
		}
	}
	
	void DestroyChildren(string parent)
	{
		Destroy(GameObject.Find(parent + "(Clone)"));	
	}
	
	/// <summary>
	/// The prefab name doubles as the interface name, for example "UpgradeScreen".
	/// </summary>
	void startInterface(string currInt)
	{
		GameObject go = Instantiate(Resources.Load(currInt)) as GameObject;
		go.transform.parent = interfete.transform;
		currentInterface = currInt;
	}
	
	/// <summary>
	/// Points the sound manager at the menu camera and requests the looping music at full volume.
	/// </summary>
	void startSound()
	{
		GameObject.Find("Sounds").GetComponent<SoundManager>().SetCamera(GameObject.Find ("Main CameraAll"));
		GameObject.Find("Sounds").GetComponent<SoundManager>().AddLoopSound("Music",true, 1f,true);
	}
}
