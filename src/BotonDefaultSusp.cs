/*
 * Resets the suspension settings to their defaults when the button is pressed, then uses a timer
 * in FixedUpdate to ignore further presses for about 0.7 seconds.
 */
using System;
[System.Serializable]
public class BotonDefaultSusp : UnityEngine.MonoBehaviour {
	public SuspManagerMenu suspManagerMenu;
	public bool pressed;
	public float timer;
	public bool startTimer;
	public virtual void FixedUpdate () 
	{
		if (startTimer)
		{
			timer += 1 * UnityEngine.Time.deltaTime;
			if (timer > 0.7F)
			{
				startTimer = false;
				timer = 0;
			}
		}
	}
	public virtual void OnPress (System.Object isPressed) 
	{
		pressed = System.Convert.ToBoolean(isPressed);
		// timer is zero only while no cooldown runs, so a press during the cooldown does nothing.
		if (System.Convert.ToBoolean(isPressed) && timer == 0 )
		{
			suspManagerMenu.ResetToDefault();
			startTimer = true;
		}
	}
	public virtual void Main () 
	{
		suspManagerMenu = ((SuspManagerMenu)(UnityEngine.GameObject.Find("LevelManager").GetComponent("SuspManagerMenu")));
	}
}
