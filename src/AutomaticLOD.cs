/*
 * Measures average frames per second over updateInterval windows and can show it, with the traffic
 * count, on a label. It also pushes per-layer cull distances to the seven cameras held by
 * CamaraManager. Awake hides the listed terrain meshes. Start turns off spherical layer culling
 * and applies the distances once, and Update applies them again every frame while debugCulling is
 * set. When showFPS is off the component destroys itself after two seconds, which stops FPS
 * sampling and debug culling.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AutomaticLOD : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	
	float accum;
	int   frames;
	float timeleft;
	
	//show label of fps
	public UILabel labelFPS;
	
	//gets layers
	private CamaraManager camaraManager;
	
	//FPS
	public float fps;
	
	public bool showFPS;
	
	//valores de distancias
	public int distaciaCullingGral;
	public int distanciaCars;
	public int distanciaProps;
	public int distanciaLightHalo;
	public int distaciaIgnoreRayCast;
	public float[] distancesCars = new float[32];
	
	//oculta temporalmente
	public GameObject[] terrainParts;
	
	public bool debugCulling;
	
	public int trafficQty;
	
	//start disable terrain parts for optimizing the setup
	public virtual void Awake () {
	
		// Only the MeshRenderers are disabled; the array is then set to null, which drops the
		// references.
		foreach(GameObject terrainPart in terrainParts) (terrainPart.GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = false;
		terrainParts = null;
	}
	
	public virtual void Start ()
	{
		
		timeleft = updateInterval; 
		
		//Set  layers culling
		camaraManager.cam1.layerCullSpherical = false;
		camaraManager.cam2.layerCullSpherical = false;
		camaraManager.cam3.layerCullSpherical = false;
		camaraManager.cam4.layerCullSpherical = false;
		camaraManager.camEspejo.layerCullSpherical = false;
		camaraManager.camBack.layerCullSpherical = false;
		camaraManager.camEnganche.layerCullSpherical = false;
		
		//set culling
		SetCulling();
		
		if (showFPS) labelFPS.enabled = true;
		else StartCoroutine(Destroy());
	}
	
	
	public virtual void Update(){
	
	   timeleft -= Time.deltaTime;
    	
	   // Adds the instantaneous FPS scaled by timeScale. At timeScale 1 with 0.02 s frames, each
	   // frame adds 50, so a 0.5 s window gathers 25 frames, accum is 1250 and fps is 50.
	   accum += Time.timeScale / Time.deltaTime;
		
		frames++; 
        
		// FPS calculation; change the text
		if( timeleft <= 0.0f ) {
			fps = accum / frames;
			
		    timeleft = updateInterval;
		    accum = 0.0f;
			frames =  0;
		}
		
		if (debugCulling) SetCulling();
		
		if (showFPS) labelFPS.text = trafficQty + " / " + fps.ToString("F0") + " FPS";
		
		}
	
	
	
	
	/// <summary>
	/// Writes the configured distances into the fixed layer slots 21, 25, 22, 2 and 15 of the
	/// shared 32-entry array. Other slots keep their values, where 0 means the camera's far clip
	/// plane. The same array is then assigned to every camera.
	/// </summary>
	public virtual void SetCulling()
	{
		//asigno el valor al array que lo va a utilizar
		distancesCars[21] = distanciaCars;
		distancesCars[25] = distanciaProps;
		distancesCars[22] = distanciaLightHalo;
		distancesCars[2] = distaciaIgnoreRayCast;
		distancesCars[15] = distaciaCullingGral;
		
		
		//actualizo el valor de culling en la cam
		camaraManager.cam1.layerCullDistances = distancesCars;
		camaraManager.cam2.layerCullDistances = distancesCars;
		camaraManager.cam3.layerCullDistances = distancesCars;
		camaraManager.cam4.layerCullDistances = distancesCars;
		
		camaraManager.camEspejo.layerCullDistances = distancesCars;
		camaraManager.camBack.layerCullDistances = distancesCars;
		camaraManager.camEnganche.layerCullDistances = distancesCars;

	}
	
	public virtual IEnumerator Destroy()
	{
		yield return new WaitForSeconds(2);
		Object.Destroy(this);

	}
	
	public virtual void Main () {
		//instantiate
		labelFPS = GameObject.Find("LabelFPS").GetComponent(typeof(UILabel)) as UILabel;
		camaraManager = GameObject.Find("LevelManager").GetComponent(typeof(CamaraManager)) as CamaraManager;
	}
}
