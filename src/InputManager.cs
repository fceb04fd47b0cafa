/*
 * Drives the Vehicle2D on the same object from presses on "UI"-layer buttons and from device tilt.
 * Touches act on the frame they begin; the mouse acts on every frame Fire1 is held. Buttons maps
 * "Accelerate" to positive torque and "Brake" to negative torque. Accelerometer sets the tilt once
 * sideways acceleration passes 0.15 either way.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private static float tiltAmount = 1;
    private static float accelerate = 1;
    private static bool fire = false;
    
    private Vehicle2D _vehicle;
    
    /// <summary>
    /// Looks the component up on first use and reuses the cached reference afterwards.
    /// </summary>
    public Vehicle2D vehicle
    {
        get
        {
            if( _vehicle == null )
                _vehicle = GetComponent<Vehicle2D>();
            return _vehicle;
        }
    }

	void Start () {
	
	}
	
	

	void Update () {
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch thisTouch = Input.GetTouch(i);
				Ray ray = cam.ScreenPointToRay(thisTouch.position);
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"))) {
					if (thisTouch.phase == TouchPhase.Began) {
						Buttons();
					}
				}
			}
		}else{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"))) {
				// GetButton is true while the button is held, so holding the mouse applies torque
				// on every frame.
				if(Input.GetButton("Fire1")){
					Buttons();
				}
			}
		}
			
		Accelerometer();
	}
	
	RaycastHit hit;
	public Camera cam;
	
	private void Accelerometer()
	{
	  // Between -0.15 and 0.15 no SetTilt call is made.
	  if(Input.acceleration.x > 0.15f)
	  {
		  print ("tilt forward");
	        vehicle.SetTilt(tiltAmount);
	  }else if(Input.acceleration.x < -0.15f){
		  print ("tilt backward");
			vehicle.SetTilt(-tiltAmount);
		}
	}
	
	private void Buttons()
	{
		print (hit.collider.name);
		if(hit.collider.name == "Accelerate")
		{
			print ("accelerate");
			vehicle.SetTorque(accelerate);
		}
		if(hit.collider.name == "Brake")
		{
			print ("brake");
			vehicle.SetTorque(-accelerate);
		}
	}
}
