/*
 * Finds the seven cameras by scene name and stores them when Main runs, and switches the view to
 * camera 1 with the Camara1 coroutine. Camara1 turns camera 1 on and cameras 2, 3, 4 and the hitch
 * camera off, and leaves the mirror and back cameras as they are. Main must run before Camara1, or
 * the fields it switches are still null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CamaraManager : MonoBehaviour {
	
	public Camera cam1;
	public Camera cam2;
	public Camera cam3;
	public Camera cam4;
	public Camera camEspejo;
	public Camera camBack;
	public Camera camEnganche;
	
	/// <summary>
	/// Makes camera 1 the view, at the end of the frame that asked for it.
	/// </summary>
	public virtual IEnumerator Camara1 () {
		// Waiting for the end of the frame means the frame that asked for camera 1 still renders
		// with the old camera.
		yield return new WaitForEndOfFrame();
		
		cam1.enabled = true;
		cam2.enabled = false;
		cam3.enabled = false;
		cam4.enabled = false;
		camEnganche.enabled = false;
	}
	
	public virtual void Main () {
		cam1 = GameObject.Find("Camera1").GetComponent(typeof(Camera)) as Camera;
		cam2 = GameObject.Find("Camera2").GetComponent(typeof(Camera)) as Camera;
		cam3 = GameObject.Find("Camera3").GetComponent(typeof(Camera)) as Camera;
		cam4 = GameObject.Find("Camera4").GetComponent(typeof(Camera)) as Camera;
		camEspejo = GameObject.Find("CameraEspejo").GetComponent(typeof(Camera)) as Camera;
		camBack = GameObject.Find("CameraBack").GetComponent(typeof(Camera)) as Camera;
		camEnganche = GameObject.Find("CameraEnganche").GetComponent(typeof(Camera)) as Camera;
	}
}
