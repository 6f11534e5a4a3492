/*
 * Plays a horn in three parts. On press, the start clip plays and the loop begins after
 * delayStart. On release, the end clip plays and the loop stops after delayEnd. Both delays
 * default to half a second.
 */
using System;
[System.Serializable]
public class BotonHorn : UnityEngine.MonoBehaviour {
	public UnityEngine.AudioSource hornStart;
	public UnityEngine.AudioSource hornLoop;
	public UnityEngine.AudioSource hornEnd;
	public float delayStart;
	public float delayEnd;
	public bool pressed;
	public BotonHorn () 
	{
		delayStart = 0.5F;
		delayEnd = 0.5F;
	}
	public virtual void OnPress (System.Object isPressed) 
	{
		pressed = System.Convert.ToBoolean(isPressed);
		if (System.Convert.ToBoolean(isPressed))
		{
			StartCoroutine(StartHorn());
		}
		else
		{
			StartCoroutine(EndHorn());
		}
	}
	public virtual System.Collections.IEnumerator StartHorn () 
	{
		hornStart.Play();
		// The start clip is stopped and restarted one frame later, so it plays again from the
		// beginning.
		yield return new UnityEngine.WaitForEndOfFrame();
		hornStart.Stop();
		hornStart.Play();
		yield return new UnityEngine.WaitForSeconds(delayStart);
		hornLoop.Play();
	}
	public virtual System.Collections.IEnumerator EndHorn () 
	{
		hornEnd.Play();
		yield return new UnityEngine.WaitForEndOfFrame();
		hornEnd.Stop();
		hornEnd.Play();
		// The loop keeps sounding under the end clip for delayEnd seconds before it stops.
		yield return new UnityEngine.WaitForSeconds(delayEnd);
		hornLoop.Stop();
	}
	public virtual void Main () 
	{
		// The three AudioSources are found by object name, and StartHorn and EndHorn use them
		// without checks.
		hornStart = ((UnityEngine.AudioSource)(UnityEngine.GameObject.Find("HornStart").GetComponent(typeof(UnityEngine.AudioSource))));
		hornLoop = ((UnityEngine.AudioSource)(UnityEngine.GameObject.Find("HornLoop").GetComponent(typeof(UnityEngine.AudioSource))));
		hornEnd = ((UnityEngine.AudioSource)(UnityEngine.GameObject.Find("HornEnd").GetComponent(typeof(UnityEngine.AudioSource))));
	}
}
