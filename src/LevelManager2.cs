/*
 * Runs a level. Start saves progress, resets static state, swaps the banner for a preloaded
 * interstitial ad and unfreezes time. Each Update refreshes the score and distance labels, checks
 * for a win or a loss, handles pause requests and places the finish prefab when TerrainManager
 * asks for it. Other scripts reach it through static fields: ButtonsManager raises inPauseScreen,
 * CheckEndGame raises playerLost and CoinsManager adds to Score. A win or loss waits one second in
 * a coroutine before its screen appears, and interfataDeschisa allows only one to start.
 */
using UnityEngine;
using System.Collections;


public class LevelManager2 : MonoBehaviour {
	
	public static  int nivelCurent;
	
	public static bool interfataDeschisa = false;
	public static bool isPaused;
	public static bool inPauseScreen;
	public static bool playerWin;
	public static bool playerLost;
	
	public static int Score;
	float temDistanta;
	
	/// <summary>
	/// Level n ends once the car's x passes distantaLevel[n]; level 3, for example, ends past 700.
	/// </summary>
	public static float[] distantaLevel = {0,600,650,700,750,800,850,900,950,1000};
	
	GameObject pauseMenu;
	GameObject masina;
	GameObject interfete;
	GameObject interfata;
    GameObject EndGameColliders;
	
	// Interface
	
	GameObject coinsFinal;
	
	GameObject coinsText;
	GameObject distantaText;
	
	ButtonsManager buttonsManager;
	TerrainDisplayer terrainDisplayer;
	Cookies cookies;
	
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AdmobAd.Instance().DestroyBannerAd ();
		AdmobAd.Instance().LoadInterstitialAd (true);
		cookies = GameObject.Find("LevelManager").GetComponent<Cookies>();
		cookies.SaveGame();
		
		terrainDisplayer = GameObject.Find("Endless 2D Terrain").GetComponent<TerrainDisplayer>();
		
		EndGameColliders = GameObject.Find("CheckEndGame");
		
		masina = GameObject.Find("BigFoot");
		interfete = GameObject.Find("Interfete");
		
		interfata = GameObject.Find("Interfata");
		
		distantaText = GameObject.Find("distantaText");
		coinsText = GameObject.Find("scoreText");
		// Statics keep their values across scene loads, so Score and the flags are reset here, for
		// example after a restart.
		Score = 0;
		
		interfataDeschisa = false;
		reseateazaVariabileStatice();
		
		// A loss or an open pause menu leaves timeScale at 0, so it is restored here.
		Time.timeScale = 1;
		
		GeneralScript.currentInterface = "Level";

	}
	
	void reseateazaVariabileStatice ()
	{
		Endless2DTerrain.TerrainManager.genereazafinish = false;
		Endless2DTerrain.TerrainManager.finishgenerat = false;
		
		interfataDeschisa = false;
		isPaused = false;
		inPauseScreen = false;
		playerLost = false;
		playerWin = false;
		
		
	}
	
	void CheckProgress()
	{
			
		// The shown distance is the car's x, rounded and clamped to 0.
		if (masina.transform.position.x <= 0)
			temDistanta = 0;
		else
			temDistanta = Mathf.Round(masina.transform.position.x);
		
		coinsText.GetComponent<TextMesh>().text = Score + " $";
		distantaText.GetComponent<TextMesh>().text = temDistanta.ToString()  + " / " + distantaLevel[nivelCurent].ToString() + " m";
	}

	void Update () 
	{
		
		CheckProgress();
		CheckGameEnd();
		startSound();
		
		// A one-shot request: togglePause acts on the current isPaused, then isPaused flips and
		// the request clears.
		if(inPauseScreen)
		{
			togglePause();
			isPaused = !isPaused;
			inPauseScreen = false;
		}
		// The flag is cleared before spawning, so each request places one finish prefab at the
		// level distance along the terrain, 2.5 units higher and at z 2.3.
		if(Endless2DTerrain.TerrainManager.genereazafinish)
		{
			Endless2DTerrain.TerrainManager.genereazafinish = false;
			GameObject go = Instantiate(Resources.Load("Finish")) as GameObject;
				Vector3 temp = terrainDisplayer.PrefabManager.FindLocationAlongTerrain(distantaLevel[nivelCurent]);
				temp.z = 2.3f;
			temp.y += 2.5f;
			go.transform.position = temp;
		}
		
	}
	
	void levelWin()
	{
		interfata.SetActive(false);
		AdmobAd.Instance().ShowInterstitialAd ();
		GameObject go = Instantiate(Resources.Load("WinScreen")) as GameObject;
		go.transform.parent = interfete.transform;
		// levelKeeper[n] marks level n as won; only a first win raises levelWin, which LevelSelect
		// uses to unlock the next level. A first win of level 2 with levelWin 2 makes it 3.
		if(LevelSelect.levelKeeper[nivelCurent] == 0)
		{
			LevelSelect.levelKeeper[nivelCurent] = 1;	
			LevelSelect.levelWin ++;
		}
		coinsFinal = GameObject.Find("CoinsFinal");
		coinsFinal.GetComponent<TextMesh>().text = Score.ToString() + " $";
		cookies.SaveGame();
	}
	
	void levelLost()
	{
		interfata.SetActive(false);
		cookies.SaveGame();
		AdmobAd.Instance().ShowInterstitialAd ();
		GameObject go = Instantiate(Resources.Load("LostScreen")) as GameObject;
		go.transform.parent = interfete.transform;
	}
	
    public void CheckGameEnd()
    {
        // Win is tested first, so if both conditions hold in the same frame the win is chosen;
        // setting interfataDeschisa then blocks both branches.
        if(masina.transform.position.x > distantaLevel[nivelCurent] && playerWin == false && interfataDeschisa == false)
        {
			StartCoroutine(CountdownCheckWin());
			interfataDeschisa = true;
        }
		else if(playerLost == true && interfataDeschisa == false)
		{
			StartCoroutine(CountdownCheckLost());
			interfataDeschisa = true;
		}
    }
	
	IEnumerator CountdownCheckWin()
	{
		playerWin = true;
		yield return new WaitForSeconds(1);
		levelWin();
	}
	
	IEnumerator CountdownCheckLost()
	{
		playerLost = true;
		// WaitForSeconds counts scaled time.
		yield return new WaitForSeconds(1);
		levelLost();
	}
	
	/// <summary>
	/// Reads isPaused before Update flips it: when it is false, the menu is built and time is
	/// frozen; when it is true, the menu is destroyed and time resumes.
	/// </summary>
	public void togglePause()
    {
        if(isPaused)
        {
            Destroy(GameObject.Find("PauseMenu(Clone)"));
            interfata.SetActive(true);
            Time.timeScale = 1;
        }else{
			GameObject go = Instantiate(Resources.Load("PauseMenu")) as GameObject;
			go.transform.parent = interfete.transform;
			interfata.SetActive(false);
            Time.timeScale = 0;
        }
    }
	void startSound()
	{
		GameObject.Find("Sounds").GetComponent<SoundManager>().SetCamera(GameObject.Find ("Main Camera"));
		GameObject.Find("Sounds").GetComponent<SoundManager>().AddLoopSound("Music",true, 0.6f,true);
	}
	
}
