using UnityEngine;
using System.Collections;

[System.Serializable]
public class SwitchCrashSound : MonoBehaviour {
	
	public AudioSource[] crashSounds;
	public int current;
	
	/// <summary>
	/// Plays the next crash sound from its start; the sounds take turns.
	/// </summary>
	public virtual IEnumerator PlaySoundCrash () {
		AudioSource crashSound = crashSounds[current];
		current = (current + 1) % crashSounds.Length;
		
		crashSound.Play();
		yield return new WaitForEndOfFrame();
		crashSound.Stop();
		crashSound.Play();
	}
	
	public virtual void Main () {
	}
}
