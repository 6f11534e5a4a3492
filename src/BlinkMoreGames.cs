/*
 * Alternates the child UISprite of the button between two sprite names every second for as long as
 * buttonGames exists.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BlinkMoreGames : MonoBehaviour {
	public GameObject buttonGames;
	
	public virtual void Start () {
		StartCoroutine(Blink());
	}
	
	public virtual IEnumerator Blink()
	{
		// A destroyed GameObject tests false in Unity, so the loop ends when the button is
		// destroyed.
		while (buttonGames)
		{
		yield return new WaitForSeconds(1);
		
		(buttonGames.GetComponentInChildren(typeof(UISprite)) as UISprite).spriteName = "moreGames";
		
		yield return new WaitForSeconds(1);
		
		(buttonGames.GetComponentInChildren(typeof(UISprite)) as UISprite).spriteName = "moreGames+";
		
		}
	}

	public virtual void Main () {
		buttonGames = GameObject.Find("ButtonGames");
	}
}
