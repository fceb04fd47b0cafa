/*
 * Eases the camera toward a target on each physics step. The direction ignores the depth
 * difference between camera and target. Speed grows with distance: at distance 10, smooth 2 and
 * deltaTime 0.02, targetPos lies 0.4 units closer. Lerp with 0.25 then moves a quarter of the
 * remaining way toward targetPos plus offset.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public GameObject target; 
	public float smooth;

	private float interpVelocity;
	private Vector3 targetPos;
	public Vector3 offset;


	void Start()
	{
		// Seeds targetPos so it holds a valid position before the first FixedUpdate.
		targetPos = transform.position; 
	}

    void FixedUpdate ()
	{
		if (target)
		{
			Vector3 posNoZ = transform.position;
		    posNoZ.z = target.transform.position.z;
			
		    Vector3 targetDirection = (target.transform.position - posNoZ);
		
		    interpVelocity = targetDirection.magnitude * smooth;
		
		    targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);

			transform.position = Vector3.Lerp( transform.position, targetPos + offset, 0.25f);

		}
	}
}
