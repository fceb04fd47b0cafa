// Stand-in for the engine's 2D vehicle physics: the torque given for a physics step speeds the car
// along x (forward for +, backward for -), it slows with none; the tilt given turns the body about
// z. The ground is flat, so moving along x keeps the car on it.
using UnityEngine;

public class Vehicle2D : MonoBehaviour
{
	public float acceleration = 20, maxSpeed = 40, tiltSpeed = 60;
	public float speed;
	float torque, tilt;

	public void SetTorque(float torque) => this.torque = torque;

	public void SetTilt(float tilt) => this.tilt = tilt;

	void FixedUpdate()
	{
		float dt = Time.deltaTime;
		speed = torque != 0 ? System.Math.Clamp(speed + torque * acceleration * dt, -maxSpeed, maxSpeed) : speed * (1 - dt);
		transform.position = transform.position + new Vector3(speed * dt, 0, 0);
		transform.Rotate(new Vector3(0, 0, tilt * tiltSpeed * dt));
		torque = tilt = 0;
	}
}
