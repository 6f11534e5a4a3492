// Stand-in for the vehicle physics package: plain car inputs that move the Rigidbody along the
// truck's heading, engine RPM that follows the throttle, and a follow camera.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float steerInput;
	public float motorInput;
	public float brakeInput;
	public float handbrakeInput;
	public float acceleration = 3;
	public float braking = 8;

	public virtual void FixedUpdate()
	{
		Vector3 heading = transform.rotation * Vector3.forward;
		float speed = Vector3.Dot(rigidbody.velocity, heading) + motorInput * acceleration * Time.deltaTime;
		float slowing = (brakeInput + handbrakeInput) * braking * Time.deltaTime;
		speed = speed > slowing ? speed - slowing : speed < -slowing ? speed + slowing : 0;
		rigidbody.velocity = heading * speed;
		transform.position = transform.position + rigidbody.velocity * Time.deltaTime;
	}
}

public class CarSound : MonoBehaviour
{
	public float engineRPM;
	public float engineIdleRPM = 700;
	public float engineMaxRPM = 2500;
	public bool engineRunning;

	public void StartEngineRemote()
	{
		engineRunning = true;
	}

	public void StopEngineRemote()
	{
		engineRunning = false;
	}

	public virtual void Update()
	{
		float throttle = System.Math.Abs(GetComponent<CarControl>().motorInput);
		float target = engineRunning ? engineIdleRPM + throttle * (engineMaxRPM - engineIdleRPM) : 0;
		engineRPM = Mathf.Lerp(engineRPM, target, Time.deltaTime * 3);
	}
}

public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float height;
	public float targetHeightRatio;
	public float heightDamping;
	public float rotationDamping;
	public float velocityDamping;

	public void SetTarget(string name)
	{
		target = GameObject.Find(name).transform;
	}

	public virtual void LateUpdate()
	{
		if (target)
			transform.position = target.position - target.rotation * Vector3.forward * distance + new Vector3(0, height, 0);
	}
}
