/*
 * Component whose Main has an empty body, so calling it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class NoCollidable : MonoBehaviour {
	
	public virtual void Main () {
	}
}
