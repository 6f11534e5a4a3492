using UnityEngine;
using System.Collections;

[System.Serializable]
public class AcelerometerCam : MonoBehaviour {
	
public Quaternion gyroInicial;
public Quaternion gyroInicialInverted = Quaternion.identity;
	
	/// <summary>
	/// The gyro is enabled only where the device reports one. Update reads the attitude either way.
	/// </summary>
	public virtual void Awake () {
		//detect if sup gyro
        if(SystemInfo.supportsGyroscope) Input.gyro.enabled = true;
	}
	
	public virtual void Start () {
		StartCoroutine(DelayGyroStart());
	}
	
	public virtual void Update () {
			// Gives the attitude relative to the one sampled at calibration, so the pose at that
			// moment becomes zero rotation.
			Quaternion giro = gyroInicialInverted * Input.gyro.attitude; //gyro values
			// Maps the device gyro frame into the camera's local frame. The fixed pre- and
			// post-rotations must stay as they are to keep the axes matched.
			this.transform.localRotation = Quaternion.Euler(180,180,0) * giro * new Quaternion(0,0,1,0) ;
	}
	
	public virtual IEnumerator DelayGyroStart()
	{
		// Waits 0.2 s before sampling the reference attitude. Until then the reference is the
		// identity, so the camera follows the raw attitude.
		yield return new WaitForSeconds(0.2f);
		
		//set gyro to 0
		gyroInicial = Input.gyro.attitude;
		//avoid inverted
        gyroInicialInverted = Quaternion.Inverse(gyroInicial);
	}
	
	/// <summary>
	/// Re-centres the camera on the device's current orientation.
	/// </summary>
	public virtual void CenterCam()
	{
		//set gyro to 0
			gyroInicial = Input.gyro.attitude;
		//avoid inverted
            gyroInicialInverted = Quaternion.Inverse(gyroInicial);
		
	}

	public virtual void Main () {
	}
}
