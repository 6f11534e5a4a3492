/*
 * On press, asks ModsManagerTrailerMenu to create its directory and load the saved textures, then
 * disables the apply button.
 */
using UnityEngine;

[System.Serializable]
public class PaintTrailerButton : MonoBehaviour{
	
	ModsManagerTrailerMenu modsManagerTrailerMenu;
	
	[HideInInspector]
	public ButtonApplyModsTrailer buttonApplyModsTrailer;
	
	public bool pressed = false;
	
	public virtual void OnPress(object isPressed)
	{
		//detect if is pressed
		pressed = (bool)isPressed;
		
		// Only the press acts; a release just updates pressed.
		if ((bool)isPressed)
		{
			modsManagerTrailerMenu.CreateDir();
			modsManagerTrailerMenu.GetSavedTex();
			buttonApplyModsTrailer.DisableButton();
		}
	}

	/// <summary>
	/// Resolves both collaborators from named scene objects; OnPress dereferences them.
	/// </summary>
	public virtual void Main () {
		//instantiate
		modsManagerTrailerMenu = GameObject.Find("LevelManager").GetComponent(typeof(ModsManagerTrailerMenu)) as ModsManagerTrailerMenu;
		
		buttonApplyModsTrailer = GameObject.Find("ButtonApplyModsTrailer").GetComponent(typeof(ButtonApplyModsTrailer)) as ButtonApplyModsTrailer;

	}
}
