/*
 * Gives the rigidbody a single impulse of thrust along world Z when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class AddImpulse : MonoBehaviour {
	
	public float thrust;
	
	
	public virtual void Start () {
		rigidbody.AddForce(0 , 0 , 1 * thrust , ForceMode.Impulse);
	}

	public virtual void Main () {
	}
}
