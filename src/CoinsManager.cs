/*
 * Coin pickup: when a "Player"-tagged collider enters the trigger, 25 is added to both the level
 * Score and the saved coin total. The coin then floats up 8 units over half a second with iTween
 * and the collect sound plays.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour
{
    private int scoreValue = 25;
	
	void Start() {
		// Points the sound manager at the level camera so this coin's sound plays through it.
		GameObject.Find("Sounds").GetComponent<SoundManager>().SetCamera(GameObject.Find ("Main Camera"));
	}
	
    void OnTriggerEnter( Collider other )
    {
        if( other.tag == "Player" )
        {
            LevelManager2.Score += scoreValue;
			GeneralScript.totalCoinsForSpent += scoreValue;
			
			iTween.MoveTo(gameObject, new Vector3(transform.position.x,transform.position.y + 8,transform.position.z), 0.5f);
			
			GameObject.Find("Sounds").GetComponent<SoundManager>().AddFxSound("collect",1f,false);
        }
    }
	
	void destroytheobj()
	{
		Destroy(gameObject);
	}
}
