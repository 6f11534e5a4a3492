using UnityEngine;

[System.Serializable]
public class AutoCamCorrect : MonoBehaviour {
	
	public float width;//ancho
	public float height;//altura
	public float resolutionRatio;

	//push and correct camera based on device
	//IPAD
	public float alejarIPAD;
	public float correrIPAD;
	
	//IPHONE 4
	public float alejarIphone4;
	public float correrIphone4;
	
	//1280x768  alejar camara +x +z y mover camara a la izquierda
	public float alejar768;
	public float correr768;
	
	public string HardDetectado;
	
	public virtual void Start () {

		
		//get and calc the screen 
		width = Screen.width;
		height = Screen.height;
		// Width divided by height, computed in floats. For example, 1024x768 gives 1.333 and
		// 1280x768 gives 1.667.
		resolutionRatio = width/height;
		
		//correct aspects
		
		//IPAD ratio 1.333
		if (resolutionRatio < 1.4f){
		this.transform.Translate(0 , 0 , alejarIPAD);
		// Translate works in local space, so both offsets follow the camera's own orientation.
		this.transform.Translate(correrIPAD , 0 , 0 );		
		HardDetectado = "IPAD";
		
		//Iphone4 ratio 1.500
		}else if (resolutionRatio < 1.55f){
		this.transform.Translate(0 , 0 , alejarIphone4);
		this.transform.Translate(correrIphone4 , 0 , 0 );		
		HardDetectado = "Iphone4";
		
		//ratio 1.600 1280x768
		}else if (resolutionRatio < 1.7f){
		this.transform.Translate(0 , 0 , alejar768);
		this.transform.Translate(correr768 , 0 , 0 );		
		HardDetectado = "1280x768";
			
		}else{
			HardDetectado = "HD";
			
			}
		
	}

	public virtual void Main () {
	}
}
