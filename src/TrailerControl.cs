using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrailerControl : MonoBehaviour {
	
	public bool isBalancin;
	public GameObject legs;
	public int axles;
	
	/// <summary>
	/// How high the legs rise when hooked, and how fast they move.
	/// </summary>
	public float legsUpHeight = 0.3f;
	public float legsSpeed = 0.2f;
	
	public float brakeInput;
	
	private StatusManager statusManager;
	private BotonEnganche botonEnganche;
	private CarControl carControl;
	
	public virtual void Start () {
		// StatusManager.TotalAxles adds these to the truck's for the toll.
		statusManager.trailerAxles = axles;
	}
	
	public virtual IEnumerator UpLegs () {
		return MoveLegs(legsUpHeight);
	}
	
	public virtual IEnumerator DownLegs () {
		return MoveLegs(0);
	}
	
	public virtual IEnumerator MoveLegs (float height) {
		while (legs && legs.transform.localPosition.y != height) {
			Vector3 position = legs.transform.localPosition;
			float step = legsSpeed * Time.deltaTime;
			
			if (position.y < height) position.y = System.Math.Min(position.y + step, height);
			else position.y = System.Math.Max(position.y - step, height);
			
			legs.transform.localPosition = position;
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// While hooked, the trailer brakes as hard as the truck.
	/// </summary>
	public virtual IEnumerator TrailerBrakes () {
		while (botonEnganche.enganchado) {
			brakeInput = carControl.brakeInput;
			yield return new WaitForFixedUpdate();
		}
		brakeInput = 0;
	}
	
	public virtual void Main () {
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
		botonEnganche = GameObject.Find("EngancheButton").GetComponent(typeof(BotonEnganche)) as BotonEnganche;
		carControl = GameObject.Find("Player").GetComponent(typeof(CarControl)) as CarControl;
	}
}
