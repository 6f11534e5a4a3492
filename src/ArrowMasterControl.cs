/*
 * Turns the left and right button flags into a steering value giroReal in about -1 to 1. Each
 * physics step it scales that value by a speed-based factor and writes it to
 * CarControl.steerInput.
 */
using UnityEngine;

[System.Serializable]
public class ArrowMasterControl : MonoBehaviour {
	
	public CarControl carControl;
	private StatusManager statusManager;
	
	public bool leftPressed = false;
	public bool rightPressed = false;
	
	public float giroReal = 0;
	public float speed = 0.5f;
	public float steerSpeedAdjust;
	public float fastCenterSpeed;

	
	public virtual void FixedUpdate () {
		
		//left right
		if ( leftPressed )
		{
		
			// Steering against the current direction moves back toward zero fastCenterSpeed times
			// faster than normal turning.
			if (giroReal > 0) giroReal += speed * fastCenterSpeed * Time.deltaTime * -1;
		else {
			if ( giroReal > -1 ) giroReal += speed * Time.deltaTime * -1;
			}
			
		} else if ( rightPressed )
				{
				if (giroReal < 0) giroReal += speed * fastCenterSpeed * Time.deltaTime;
				else {
			if ( giroReal < 1 ) giroReal += speed * Time.deltaTime;
				}
					
				}else{
					// With no button held, giroReal drifts back toward zero and stops being
					// corrected once it is within 0.009 of it.
					if (giroReal > 0.009f) {
				giroReal -= speed * Time.deltaTime;
			} 
			else if (giroReal < -0.009f) {
				giroReal += speed * Time.deltaTime;

			    }
				}

		if (statusManager.velocity <= 90){
			
			// The factor shrinks with speed: at 20 it is 1, at 65 it is 0.5, and at 90 it is
			// 0.2222, the same constant used above 90.
			steerSpeedAdjust = Mathf.InverseLerp(110,20,statusManager.velocity);
			
		}else{
			
			steerSpeedAdjust = 0.222222f;
			
			}
		
		carControl.steerInput = giroReal * steerSpeedAdjust;
		
	}

	public virtual void Main () {
		carControl = GameObject.Find("Player").GetComponent(typeof(CarControl)) as CarControl;
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
	}
}
