using UnityEngine;

[System.Serializable]
public class DetectJoint : MonoBehaviour {
	
	public bool aptoEnganchar;
	public bool workCompleted;
	
	/// <summary>
	/// The trailer is in position while its collider (on the object with TrailerControl) is inside
	/// the fifth wheel; once the job is settled it is not offered again.
	/// </summary>
	public virtual void OnTriggerEnter (Collider collider) {
		if (collider.GetComponent(typeof(TrailerControl)) && !workCompleted) aptoEnganchar = true;
	}
	
	public virtual void OnTriggerExit (Collider collider) {
		if (collider.GetComponent(typeof(TrailerControl))) TriggerExit();
	}
	
	public virtual void TriggerExit () {
		aptoEnganchar = false;
	}
	
	public virtual void Main () {
	}
}
