/*
 * Pressing the button loads the scene named fireworks.
 */
using System;
[System.Serializable]
public class BotonFireworks : UnityEngine.MonoBehaviour {
	public virtual void OnPress () 
	{
		UnityEngine.Application.LoadLevel("fireworks");
	}
	public virtual void Main () 
	{
	}
}
