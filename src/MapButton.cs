/// <summary>
/// Toggles a full-screen map when pressed. Opening closes every panel, shows the map labels and map
/// camera, hides the HUD and controls, enables the map collider, sets the map to zoom 2 and pauses
/// the game. Closing undoes each of these steps. Main fills the references by scene object name and
/// is the only place the private managers are assigned.
/// </summary>
[System.Serializable]
public class MapButton : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject cameraMapBig;
	private PauseManager pauseManager;
	private PanelsManagerInGame panelsManagerInGame;
	private mc mapManager;
	public UnityEngine.BoxCollider colliderBigMap;
	public bool pressed;
	// Use this for initialization
	public virtual void  Start ()
	{
		((UnityEngine.Camera) cameraMapBig.GetComponent(typeof(UnityEngine.Camera))).enabled = true;
		cameraMapBig.SetActive(false);
	}
	
	public virtual void  OnPress(object isPressed)
	{
		// Release stores false and leaves the map unchanged, so only a press (true) toggles the
		// view.
		pressed = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(isPressed);
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(isPressed))
		{
			if (cameraMapBig.activeSelf)
			{
				CloseBigMap();
			}
			else
			{
				StartCoroutine(OpenBigMap());
			}
		}
	}
	
	public virtual System.Collections.IEnumerator OpenBigMap()
	{
		panelsManagerInGame.CloseAll();
		panelsManagerInGame.OpenPanelBigMapLabels();
		cameraMapBig.SetActive(true);
		panelsManagerInGame.ClosePanel("PanelHud");
		panelsManagerInGame.ClosePanel("PanelControls");
		colliderBigMap.enabled = true;
		mapManager.mapZoom = 2;
		mapManager.Clicked();
		mapManager.bigMapOn = true;
		// PauseOnly waits until the end of the current frame, after the changes above have
		// applied.
		yield return new UnityEngine.WaitForEndOfFrame();
		
		pauseManager.PauseOnly();
	}
	
	public virtual void  CloseBigMap()
	{
		// UnPauseOnly runs as a coroutine, so unpausing may finish after the rest of this method.
		StartCoroutine(pauseManager.UnPauseOnly());
		colliderBigMap.enabled = false;
		mapManager.bigMapOn = false;
		panelsManagerInGame.OpenPanel("PanelHud", 0, 0F);
		panelsManagerInGame.OpenPanel("PanelControls", 0, 0F);
		panelsManagerInGame.ClosePanelBigMapLabels();
		cameraMapBig.SetActive(false);
	}
	
	public virtual void  Main()
	{
		cameraMapBig = UnityEngine.GameObject.Find("CameraMapBig");
		pauseManager = (PauseManager) UnityEngine.GameObject.Find("LevelManager").GetComponent(typeof(PauseManager));
		panelsManagerInGame = (PanelsManagerInGame) UnityEngine.GameObject.Find("LevelManager").GetComponent(typeof(PanelsManagerInGame));
		mapManager = (mc) UnityEngine.GameObject.Find("MapSystem").GetComponent("mc");
		colliderBigMap = (UnityEngine.BoxCollider) UnityEngine.GameObject.Find("ColliderBigMap").GetComponent(typeof(UnityEngine.BoxCollider));
	}
}
