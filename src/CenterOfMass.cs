using UnityEngine;

[System.Serializable]
public class CenterOfMass : MonoBehaviour 
{
	// Declaration
	public GameObject @object;
	
	// Do on every physics frame
	public void FixedUpdate() 
	{
		// Reapplied every physics step, so moving this object moves the centre of mass.
		SetCenterOfMass();
	}
	
	// Currently just sets center of mass to the specified position
	public void SetCenterOfMass() 
	{
		// centerOfMass is in the rigidbody's local space, so this object should be a direct child
		// of @object.
		@object.rigidbody.centerOfMass = this.transform.localPosition;
	}
	
	// Run before start
	public void Main() {}
}
