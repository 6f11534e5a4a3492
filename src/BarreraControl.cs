/*
 * Animates a barrier arm by easing its local X angle toward -80 (raised) or 0 (lowered) while the
 * matching flag is set.
 */
using UnityEngine;

[System.Serializable]
public class BarreraControl : MonoBehaviour {
	
	public Transform barrera;
	public float valor;
	
	public bool subirBarrera;
	public bool bajarBarrera;
	
	public float velocidad;
	
	public virtual void Start () {
		
	}
	
	public virtual void FixedUpdate () {
		
		if (subirBarrera) SubirBarrera();
		if (bajarBarrera) BajarBarrera();
		
		// The angle is rewritten from valor every step, so valor, not the transform, holds the
		// barrier's position.
		Vector3 valores = barrera.localEulerAngles;
		
		valores.x = valor;
		
		barrera.localEulerAngles = valores;
	}
	
	public virtual void SubirBarrera()
	{
		// The Lerp only approaches -80, so raising stops once valor reaches -78.
		valor = Mathf.Lerp(valor,-80,Time.deltaTime * velocidad);
		
		if (valor <= -78) subirBarrera = false;
	}
	
	public virtual void BajarBarrera()
	{
		valor = Mathf.Lerp(valor,0,Time.deltaTime * velocidad);
		
		if (valor >= -1) bajarBarrera = false;
	}
	
	public virtual void Main () {
	}
}
