/*
 * Each frame casts a line from rayCastOrigin to every child of rayCastDestination against the
 * "Default" layer. A hit sets LevelManager2.playerLost and schedules Lose one second later, which
 * sets timeScale to 0.
 */
using UnityEngine;

public class CheckEndGame : MonoBehaviour {
	
	public Transform rayCastOrigin, rayCastDestination;
	
	void Update () {
		CheckCollisions();
	}
	
	void Lose ()
	{
		Time.timeScale = 0;
	}
	
	void CheckCollisions( ) 
	{	RaycastHit hit;
		for (int i = 0; i < rayCastDestination.childCount; i++) {
		if (Physics.Linecast (rayCastOrigin.position, rayCastDestination.GetChild(i).position,out hit,1 << LayerMask.NameToLayer("Default"))) {
			print("1111");
			Invoke("Lose",1);
			LevelManager2.playerLost = true;
				}
			}
	}
}
