using UnityEngine;

[System.Serializable]
public class ButtonApplyModsTrailer : MonoBehaviour {
	
	/// <summary>
	/// Greys the button and turns off its collider, so it takes no press.
	/// </summary>
	public virtual void DisableButton () {
		(GetComponentInChildren(typeof(UISprite)) as UISprite).color = new Color32(127, 127, 127, 255);
		(GetComponent(typeof(BoxCollider)) as BoxCollider).enabled = false;
	}
	
	public virtual void Main () {
	}
}
