/*
 * Deals 10 damage and plays a crash sound when a collider without NoCollidable enters this trigger
 * while the player is alive, then ignores further hits until a timer runs out.
 */
using UnityEngine;

[System.Serializable]
public class ApplyDamage : MonoBehaviour {
	
	public StatusManager statusManager;
	public SwitchCrashSound switchCrashSound;
	
	public float timer;
    /// <summary>
    /// Starting true means hits are ignored for the first 3 s, the initial delay.
    /// </summary>
    public bool timerOn = true;
	public float delay = 3;
	
	public virtual void OnTriggerEnter(Collider collider)
	{
		var delayDamage = 0.5f;
		
		NoCollidable noCollidable = collider.GetComponent(typeof(NoCollidable)) as NoCollidable;
		
		if (statusManager.isAlive && timerOn == false && noCollidable == null)
		{
			
			statusManager.ApplyDamage(10);
			StartCoroutine(switchCrashSound.PlaySoundCrash());
			// After the first hit the cooldown becomes 0.5 s, and nothing here sets delay back to
			// 3.
			delay = delayDamage;
			timerOn = true;
			
		}
	}
	
	public virtual void FixedUpdate () {
		Timer();
	}
	
	public virtual void Timer()
	{
		// Controls the timer system
        if (timerOn){
			// Time.deltaTime read inside FixedUpdate gives the fixed step, so the timer counts
			// seconds.
			timer += 1 * Time.deltaTime;
			
			if (timer>delay){
                timerOn = false;
                timer = 0;
		}
		}
	}

	public virtual void Main () {
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
		switchCrashSound = GameObject.Find("CrashSound").GetComponent(typeof(SwitchCrashSound)) as SwitchCrashSound;
	}
}
