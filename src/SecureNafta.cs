/*
 * Empty marker: AutoTollTrigger opens its toll panel only for colliders carrying it.
 */
using UnityEngine;

[System.Serializable]
public class SecureNafta : MonoBehaviour {
	
	public virtual void Main () {
	}
}
