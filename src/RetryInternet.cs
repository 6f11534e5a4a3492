/*
 * On press, starts the RetryInternet coroutine of the component found on Main Camera.
 */
using UnityEngine;

[System.Serializable]
public class RetryInternet : MonoBehaviour {
	
	public c antiPiracy;
	
	public bool pressed = false;
	
	public virtual void OnPress(object isPressed)
	{
		//detect if is pressed
		pressed = (bool)isPressed;

		// Only the press starts it, so each tap starts one more coroutine.
		if ((bool)isPressed) StartCoroutine(antiPiracy.RetryInternet());

	}
	
	public virtual void Main () {
		//instantiate
		antiPiracy = GameObject.Find("Main Camera").GetComponent(typeof(c)) as c;
	}
}
