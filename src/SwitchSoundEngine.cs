/*
 * Main finds the TurboAccel and TurboSlowDown sources. Accel and SlowDown each stop one sound
 * before playing the other, so only one turbo sound plays at a time.
 */
using UnityEngine;

[System.Serializable]
public class SwitchSoundEngine : MonoBehaviour {
	
	private AudioSource accelSound;
	private AudioSource slowDownSound;
	
	public virtual void Accel () {
		slowDownSound.Stop();
		accelSound.Play();
	}
	
	public virtual void SlowDown () {
		accelSound.Stop();
		slowDownSound.Play();
	}
	
	public virtual void Main () {
		accelSound = GameObject.Find("TurboAccel").GetComponent(typeof(AudioSource)) as AudioSource;
		slowDownSound = GameObject.Find("TurboSlowDown").GetComponent(typeof(AudioSource)) as AudioSource;
	}
}
