/*
 * Saves and restores progress in PlayerPrefs: coins, the three upgrade levels, the count of levels
 * won and the per-level completion array, all held in static fields of other classes. SaveGame
 * writes them all. LoadGame copies each stored value into its field, so it must run before those
 * fields are read.
 */
using UnityEngine;

public class Cookies : MonoBehaviour {
	
	/// <summary>
	/// Deletes every PlayerPrefs key, not only the ones used here.
	/// </summary>
	public void RessetAll()
	{
	PlayerPrefs.DeleteAll();	
	}
	
	public void SaveGame()
	{
		PlayerPrefs.SetInt("totalCoinsForSpent", GeneralScript.totalCoinsForSpent);
		PlayerPrefs.SetInt("engineNumber",Upgrade.engineNumber);
		PlayerPrefs.SetInt("breakNumber", Upgrade.breakNumber);
		PlayerPrefs.SetInt("suspensionNumber", Upgrade.suspensionNumber);
		PlayerPrefs.SetInt("levelWin", LevelSelect.levelWin);
		PlayerPrefsX.SetIntArray("levelKeeper",LevelSelect.levelKeeper);
	}
	
	public void LoadGame()
	{
		// A value is read only when its key exists; otherwise the field keeps its default, so on a
		// first run totalCoinsForSpent stays at 100000.
		if(PlayerPrefs.HasKey("totalCoinsForSpent")) { 
			GeneralScript.totalCoinsForSpent = PlayerPrefs.GetInt("totalCoinsForSpent");}
		else {
			PlayerPrefs.GetInt("totalCoinsForSpent",GeneralScript.totalCoinsForSpent);}
		
		if(PlayerPrefs.HasKey("engineNumber")) { 
			Upgrade.engineNumber = PlayerPrefs.GetInt("engineNumber");}
		else {
			// For the engine and brake levels, the default is written back so the key exists on
			// the next load.
			PlayerPrefs.SetInt("engineNumber",Upgrade.engineNumber);}
		
		if(PlayerPrefs.HasKey("breakNumber")) { 
			Upgrade.breakNumber = PlayerPrefs.GetInt("breakNumber");}
		else {
			PlayerPrefs.SetInt("breakNumber",Upgrade.breakNumber);}
		
		if(PlayerPrefs.HasKey("suspensionNumber")) { 
			Upgrade.suspensionNumber = PlayerPrefs.GetInt("suspensionNumber");}
		else {
			PlayerPrefs.GetInt("suspensionNumber",Upgrade.suspensionNumber);}
		
		if(PlayerPrefs.HasKey("levelWin")) { 
			LevelSelect.levelWin = PlayerPrefs.GetInt("levelWin");}
		else {
			PlayerPrefs.GetInt("levelWin",LevelSelect.levelWin);}
		
		if(PlayerPrefs.HasKey("levelKeeper")) { 
			LevelSelect.levelKeeper = PlayerPrefsX.GetIntArray("levelKeeper");}
		else {
			PlayerPrefsX.SetIntArray("levelKeeper",LevelSelect.levelKeeper);}
	}
}
