using UnityEngine;

[System.Serializable]
public class TriggerParking : MonoBehaviour {
	
	/// <summary>
	/// How many of the trailer's colliders are inside the parking zone.
	/// </summary>
	public int qtyTriggers;
	
	public virtual void OnTriggerEnter (Collider collider) {
		if (collider.GetComponent(typeof(TrailerControl))) qtyTriggers++;
	}
	
	public virtual void OnTriggerExit (Collider collider) {
		if (collider.GetComponent(typeof(TrailerControl))) qtyTriggers--;
	}
	
	public virtual void Main () {
	}
}
