using UnityEngine;

public class RotateAround : MonoBehaviour {

    public int speed = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        // Scaled by frame time, so speed is degrees per second.
        transform.Rotate(new Vector3(0, Time.deltaTime * speed, 0)); 

    
	}
}
