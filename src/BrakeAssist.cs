using UnityEngine;

[System.Serializable]
public class BrakeAssist : MonoBehaviour {
	
	/// <summary>
	/// The braking factor: 1 without a trailer.
	/// </summary>
	public float trailerCoeficiente = 1;
	
	public virtual void Main () {
	}
}
