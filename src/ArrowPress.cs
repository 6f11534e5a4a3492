/*
 * Forwards a UI press on a left or right arrow to ArrowMasterControl's leftPressed or rightPressed
 * flag, chosen by the direccion string.
 */
using UnityEngine;

[System.Serializable]
public class ArrowPress : MonoBehaviour
{
	private ArrowMasterControl arrowMasterControl;
	
	public string direccion ;
	public int estadoDireccion;
	
	public bool pressed = false;
	
	public virtual void OnPress(object isPressed)
	{
		//detect if is pressed
		pressed = (bool)isPressed;
		
		// Only the exact strings "left" and "right" have an effect. Any other direccion only
		// updates pressed and estadoDireccion.
		if ((bool)isPressed) {
		
			estadoDireccion = 1;
			
			if (direccion == "left") arrowMasterControl.leftPressed = true;
			if (direccion == "right") arrowMasterControl.rightPressed = true;
		}
		else {
		estadoDireccion = 0;
		
		if (direccion == "left") arrowMasterControl.leftPressed = false;
			if (direccion == "right") arrowMasterControl.rightPressed = false;
		
		}
	}

	//inicializamos
	public virtual void Main () {
		arrowMasterControl = GameObject.Find("LevelManager").GetComponent(typeof(ArrowMasterControl)) as ArrowMasterControl;
	}
}
