/*
 * Turns Escape presses and taps or clicks on "UI"-layer colliders into menu and level actions.
 * Update casts a ray from cam through each touch point, acting when that touch ends, or through
 * the mouse position when no touch is present, acting on the frame Fire1 goes down. The result is
 * stored in hit, and Buttons matches the hit collider's name. Most matches raise static flags that
 * GeneralScript, Upgrade and LevelManager2 read and clear in their own Update; others load a scene
 * directly. Escape opens or closes the exit dialog on the title screen, asks to go back on the
 * upgrade and level screens, and asks to toggle pause inside a level.
 */
using UnityEngine;
using System;

public class ButtonsManager : MonoBehaviour {

	/// <summary>
	/// Shared by Update and Buttons: Buttons reads the collider from the most recent successful
	/// raycast, so it is only called right after one.
	/// </summary>
	RaycastHit hit;

	/// <summary>
	/// Cleared when the purchase dialog or the exit dialog is answered.
	/// </summary>
	public static bool interfataDeschisa = false;

	/// <summary>
	/// Whether the exit dialog should be showing; Escape on the title screen and the "No" button
	/// flip it, and toggleExit reads it to decide whether to create or remove the dialog.
	/// </summary>
	public static bool isExitPress = false;

	public Camera cam;

	// Interface
	GameObject statsInterface;
	
	GameObject musicButonStop;
	GameObject fxButonStop;
	
	GameObject musicButonPlay;
	GameObject fxButonPlay;
	
	GameObject exitScreen;
	
	GeneralScript generalScript;
	
	LevelManager2 levelManager;
	
	string url;

	/// <summary>
	/// Caches the scene's controller by scene name; in any other scene both references stay null.
	/// </summary>
	void Start () {
		if(Application.loadedLevelName == "Main")
		{
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		}
		else if(Application.loadedLevelName == "Level")
		{
		levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager2>();
		}

	}
	
	void Update () {
		
		// exit in main screen
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// GeneralScript sets currentInterface to the name of the screen it builds, and
			// LevelManager2 sets it to "Level", so these checks tell the menu screens apart.
			if(GeneralScript.currentInterface == "TitleScreen")
			{
				isExitPress = !isExitPress;
				toggleExit();
			}
			if(GeneralScript.currentInterface == "UpgradeScreen" || GeneralScript.currentInterface == "LevelScreen")
			{
				GeneralScript.isBackPress = true;
			}
			if(Application.loadedLevelName == "Level")
			{
			// Only while no win or loss screen is open; LevelManager2 treats inPauseScreen as a
			// request to toggle pause, so a second Escape resumes.
			if(!LevelManager2.interfataDeschisa)
			{
				print("apare pauza");
				LevelManager2.inPauseScreen = true;
			}
			}
		}
		
		if (Input.touchCount > 0) {
			// Every touch is tested in the same frame, so two touches ending on buttons run
			// Buttons twice, each with the hit from its own raycast.
			for (int i = 0; i < Input.touchCount; i++) {
				Touch thisTouch = Input.GetTouch(i);
				Ray ray = cam.ScreenPointToRay(thisTouch.position);
				// Shifting 1 by the layer index builds a mask, so only colliders on the "UI" layer
				// can be hit.
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"))) {
					// Acting on Ended fires a button on release, whereas InputManager acts on
					// Began.
					if (thisTouch.phase == TouchPhase.Ended) {
						Buttons();
					}
				}
			}
		}else{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"))) {
				if(Input.GetButtonDown("Fire1")){
					Buttons();
				}
			}
		}
	}
	
	/// <summary>
	/// Creates the ExitScreen prefab under "Interfete" when isExitPress is true; otherwise finds
	/// and destroys it by the "(Clone)" name Unity gives instantiated copies.
	/// </summary>
	void toggleExit()
	{
		if(isExitPress)
		{
			print("exit screen on");
			exitScreen = Instantiate(Resources.Load("ExitScreen")) as GameObject;
			exitScreen.transform.parent = GameObject.Find("Interfete").transform;
		}else{
			print("exit screen off");
			Destroy(GameObject.Find("ExitScreen(Clone)"));
		}
	}
	
	/// <summary>
	/// The checks are separate ifs, so a name matching several patterns triggers each of them; most
	/// use Contains, while level, purchase, exit and store buttons need an exact name.
	/// </summary>
	void Buttons()
	{
		// Title Screen
		if(hit.collider.name.Contains("Back"))
		{
			GeneralScript.isBackPress = true;
		}
		if(hit.collider.name.Contains("Next"))
		{
			GeneralScript.isNextPress = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		
		// Upgrade Screen
		if(hit.collider.name.Contains("Engine_btn"))
		{
			Upgrade.engineIsPress = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name.Contains("Break_btn"))
		{
			Upgrade.breakIsPress = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name.Contains("Suspension_btn"))
		{
			Upgrade.suspensionIsPress = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name.Contains("Buy_btn"))
		{
			print(hit.collider.name);
			GeneralScript.isBuyPress = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}

		
		// Level Select
		for(int i = 1; i <= LevelSelect.nrLevels; i++)
		{
			if(hit.collider.name == "level" + i)
			{
				LevelManager2.nivelCurent = i;
				Application.LoadLevel("Level");
				GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
			}
		}
		
		// Pause Screen
		if(hit.collider.name.Contains("Pause_btn"))
		{
			LevelManager2.inPauseScreen = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name.Contains("Main_Pause"))
		{
			Application.LoadLevel("Main");
			// Tells GeneralScript to open the upgrade screen instead of the title screen once the
			// "Main" scene runs.
			GeneralScript.isBackFromLevel = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name.Contains("Restart_Pause"))
		{
			Application.LoadLevel("Level");
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name.Contains("Resume_Pause"))
		{
			// Raises the same request as Pause_btn; LevelManager2 flips isPaused on each request,
			// so this closes the pause menu.
			LevelManager2.inPauseScreen = true;
		}

		
		
		// End Level
		if(hit.collider.name.Contains("NextLevel"))
		{
			// Takes the same path as Main_Pause: back to the "Main" scene and its upgrade screen.
			Application.LoadLevel("Main");
			GeneralScript.isBackFromLevel = true;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name.Contains("RestartLevel"))
		{
			Application.LoadLevel("Level");
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}

		
		// register purchase buttons
		if(hit.collider.name == "No_Buy")
		{
			interfataDeschisa = false;
			GeneralScript.noBuyPress = true;
		}
		if(hit.collider.name == "Yes_Buy")
		{
			interfataDeschisa = false;
			GeneralScript.yesBuyPress = true;
		}
		
		// register exit buttons
		if(hit.collider.name == "No")
		{
			Destroy(GameObject.Find("ExitScreen(Clone)"));
			interfataDeschisa = false;
			isExitPress = !isExitPress;
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("ButtonClick",1,false);
		}
		if(hit.collider.name == "Yes")
		{
			Application.Quit();
		}
		
		// Opens a store search link through the platform's URL handler.
		if(hit.collider.name == "More_btn")
		{
			Application.OpenURL("market://search?q=pub:LANLEBEX Studio Games");
		}
	
	}
	
}
