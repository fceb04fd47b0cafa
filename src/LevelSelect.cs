/*
 * Builds the level grid for levels 1 to nrLevels. A level shows its unlocked icon when levelWin
 * reaches it; otherwise it shows the locked icon and its button collider is disabled so raycasts
 * miss it. levelKeeper has 10 slots so level numbers index it directly.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
	
	public static int[] levelKeeper = new int[10];
	
	public static int levelWin = 1;
	
	public static int nrLevels = 9;
	
	Cookies cookies;
	
	void Start () {
		
		SetUpLevelSelect();
		// LoadGame runs after SetUpLevelSelect, so the grid uses the values already in the static
		// fields.
		cookies = GameObject.Find("GeneralScript").GetComponent<Cookies>();
		cookies.LoadGame();
	}
	
	void SetUpLevelSelect()
	{
		
		for(int i = 1; i <= nrLevels; i++)
		{
			GameObject level = GameObject.Find("level" + i);
			GameObject locked = GameObject.Find("locked" + i);
			GameObject unlocked = GameObject.Find("unlocked" + i);
			// With levelWin 3, levels 1 to 3 are unlocked and 4 to 9 are locked.
			if(levelWin >= i)
			{
				locked.SetActive(false);
				unlocked.SetActive(true);
			}else{
				locked.SetActive(true);
				unlocked.SetActive(false);
				level.GetComponent<BoxCollider>().enabled = false;
			}
		}
		
	}
}
