/*
 * Couples and uncouples the trailer by setting or clearing connectedBody on a ConfigurableJoint.
 * OnPress checks DetectJoint, then calls Hook or starts the UnHook coroutine. These two switch the
 * axle count, brake coefficient, gear range, mission state, button sprites and lift-axle button in
 * opposite directions. Hook also starts CheckJointStatus, which polls for the joint component
 * vanishing when its break force is exceeded, and then treats that as a crash and cancels the job.
 * Main must fill every reference, found by object name, before any of this runs.
 */
using System;
[System.Serializable]
public class BotonEnganche : UnityEngine.MonoBehaviour {
	private StatusManager statusManager;
	private ResultsManager resultsManager;
	private BrakeAssist brakeAssist;
	private LevelManager levelManager;
	private TimeManager timeManager;
	private ToolbarControl toolbarControl;
	private CamaraManager camaraManager;
	private UISprite engancheButton;
	private UnityEngine.GameObject liftAxleButton;
	private LightsControl lightsControl;
	private TruckSetup truckSetup;
	private PanelsManagerInGame panelsManagerInGame;
	private TrailerControl trailerControl;
	private DetectJoint detectJoint;
	private TriggerParking triggerParking;
	private CarControl carControl;
	private UnityEngine.GameObject trailerCoM;
	public UnityEngine.Rigidbody player;
	public UnityEngine.GameObject acoplado;
	public UnityEngine.MeshCollider meshEnganche;
	public UnityEngine.ConfigurableJoint configurableJoint;
	/// <summary>
	/// True while the joint holds the truck; OnPress uses it to choose between Hook and UnHook.
	/// </summary>
	public bool enganchado;
	public UnityEngine.AudioSource metalScratch;
	public bool isHookeable;
	/// <summary>
	/// Ends the CheckJointStatus loop; set once the joint is found missing and reset at the start
	/// of each check.
	/// </summary>
	public bool unHookCrash;
	public bool wasHooked;
	public bool pressed;
	/// <summary>
	/// True from the start of UnHook until the joint is released, so presses during the leg wait
	/// are ignored.
	/// </summary>
	private bool unHooking;
	/// <summary>
	/// Couples or uncouples only while DetectJoint reports the trailer in position and no uncoupling
	/// is under way; a release event only updates pressed.
	/// </summary>
	public virtual void OnPress (System.Object isPressed) 
	{
		pressed = System.Convert.ToBoolean(isPressed);
		if (System.Convert.ToBoolean(isPressed) && detectJoint.aptoEnganchar && !unHooking)
		{
			if ( enganchado)
			{
				StartCoroutine(this.UnHook());
			}
			else
			{
				Hook();
			}
			// These run right after the branch, so for an uncouple with legs they run before the
			// 3-second wait ends and the joint is released.
			lightsControl.Refresh();
			toolbarControl.ResetTimerAutoHide();
		}
	}
	public virtual void Hook () 
	{
		// Attaching the truck rigidbody makes the coupling; a pull above 150000 lets Unity destroy
		// the joint, which CheckJointStatus detects.
		configurableJoint.connectedBody = player;
		configurableJoint.breakForce = 150000F;
		enganchado = true;
		StartCoroutine(statusManager.TotalAxles());
		// Brake assist uses 1.12 while a trailer is coupled; UnHook sets it back to 1.
		brakeAssist.trailerCoeficiente = 1.12F;
		StartCoroutine(trailerControl.TrailerBrakes());
		StartCoroutine(CheckJointStatus());
		levelManager.estaEnganchado = true;
		levelManager.SetMission();
		engancheButton.color = new UnityEngine.Color32(255, 255, 255, 255);
		engancheButton.spriteName = "CloseHook";
		truckSetup.GearsLow();
		// meshEnganche is set only when a MeshEnganche object exists. While coupled, it acts as a
		// trigger and stops colliding.
		if (meshEnganche != null)
		{
			meshEnganche.isTrigger = true;
		}
		StartCoroutine(camaraManager.Camara1());
		StartCoroutine(trailerControl.UpLegs());
		StartCoroutine(PlaySound());
		// The lift-axle button is enabled and lit only for trailers with isBalancin; UnHook dims
		// and disables it again.
		if (trailerControl.isBalancin)
		{
			UISprite liftAxleButtonSprite = ((UISprite)(liftAxleButton.GetComponentInChildren(typeof(UISprite))));
			liftAxleButtonSprite.color = new UnityEngine.Color32(255, 255, 255, 255);
			UnityEngine.BoxCollider liftAxleBoxCollider = ((UnityEngine.BoxCollider)(liftAxleButton.GetComponent(typeof(UnityEngine.BoxCollider))));
			liftAxleBoxCollider.enabled = true;
		}
	}
	public virtual System.Collections.IEnumerator UnHook () 
	{
		// Set before the wait so OnPress refuses new presses until the trailer is released.
		unHooking = true;
		StartCoroutine(trailerControl.DownLegs());
		// With legs present, the release waits 3 seconds for them to come down; without legs it
		// happens in the same frame.
		if (trailerControl.legs != null)
		{
			yield return new UnityEngine.WaitForSeconds(3F);
		}
		configurableJoint.connectedBody = null;
		configurableJoint.breakForce = 150000F;
		enganchado = false;
		unHooking = false;
		StartCoroutine(statusManager.OnlyTractorAxles());
		brakeAssist.trailerCoeficiente = 1F;
		levelManager.estaEnganchado = false;
		levelManager.SetMission();
		panelsManagerInGame.CloseParkingBar();
		engancheButton.color = new UnityEngine.Color32(14, 83, 68, 255);
		engancheButton.spriteName = "HookUnable";
		truckSetup.GearsHi();
		lightsControl.ApagarAcoplado();
		// The parking trigger is looked up on each uncouple, so a missing TriggerPZ object throws
		// here.
		triggerParking = ((TriggerParking)(UnityEngine.GameObject.Find("TriggerPZ").GetComponent("TriggerParking")));
		if (meshEnganche != null)
		{
			meshEnganche.isTrigger = false;
		}
		// An uncouple with qtyTriggers equal to 1 wins and adds 200 extra parking points. Any
		// other count wins only if statusManager.parkedBig is set, and then the generic text panel
		// is closed first.
		if (triggerParking.qtyTriggers == 1)
		{
			StartCoroutine(statusManager.Win());
			resultsManager.extraParkingPoints = 200;
		}
		else
		{
			if (statusManager.parkedBig)
			{
				panelsManagerInGame.ClosePanel("PanelGenericText");
				StartCoroutine(statusManager.Win());
			}
		}
		StartCoroutine(PlaySound());
		if (trailerControl.isBalancin)
		{
			UISprite liftAxleButtonSprite = ((UISprite)(liftAxleButton.GetComponentInChildren(typeof(UISprite))));
			liftAxleButtonSprite.color = new UnityEngine.Color32(69, 174, 146, 255);
			UnityEngine.BoxCollider liftAxleBoxCollider = ((UnityEngine.BoxCollider)(liftAxleButton.GetComponent(typeof(UnityEngine.BoxCollider))));
			liftAxleBoxCollider.enabled = false;
		}
	}
	/// <summary>
	/// Every second, checks the joint object: Bitren0 for a bitren, Acoplado otherwise. When its
	/// ConfigurableJoint is gone, the trailer counts as torn off. Then: 100 damage, the trailer
	/// centre of mass moves to z = 1, the HUD panels close, and after 4 seconds the truck brakes
	/// fully and the job is cancelled.
	/// </summary>
	public virtual System.Collections.IEnumerator CheckJointStatus () 
	{
		unHookCrash = false;
		while (!unHookCrash)
		{
			if (statusManager.isBitren)
			{
				if (UnityEngine.GameObject.Find("Bitren0").GetComponent(typeof(UnityEngine.ConfigurableJoint)) == null)
				{
					enganchado = false;
					engancheButton.spriteName = "HookDisable";
					statusManager.ApplyDamage(100);
					lightsControl.ApagarAcoplado();
					// Vector3 is a struct, so the position is copied, changed and assigned back;
					// localPosition.z cannot be set directly.
					UnityEngine.Vector3 position = trailerCoM.transform.localPosition;
					position.z = 1;
					trailerCoM.transform.localPosition = position;
					CenterOfMass centerOfMass = ((CenterOfMass)(trailerCoM.GetComponent(typeof(CenterOfMass))));
					centerOfMass.SetCenterOfMass();
					// Setting this ends the while loop after the current pass, so the crash is
					// handled once.
					unHookCrash = true;
					UnityEngine.MonoBehaviour.print("Unhooked");
					panelsManagerInGame.ClosePanel("Toolbar");
					panelsManagerInGame.ClosePanel("PanelControls");
					panelsManagerInGame.ClosePanel("PanelHud");
					timeManager.ArrancaCronometroHealth();
					// The 4-second pause comes before the full brake and the job cancel.
					yield return new UnityEngine.WaitForSeconds(4);
					carControl.brakeInput = 1;
					StartCoroutine(statusManager.CancelJob());
				}
			}
			else
			{
				if (UnityEngine.GameObject.Find("Acoplado").GetComponent(typeof(UnityEngine.ConfigurableJoint)) == null)
				{
					enganchado = false;
					engancheButton.spriteName = "HookDisable";
					statusManager.ApplyDamage(100);
					lightsControl.ApagarAcoplado();
					UnityEngine.Vector3 position = trailerCoM.transform.localPosition;
					position.z = 1;
					trailerCoM.transform.localPosition = position;
					CenterOfMass centerOfMass = ((CenterOfMass)(trailerCoM.GetComponent(typeof(CenterOfMass))));
					centerOfMass.SetCenterOfMass();
					unHookCrash = true;
					UnityEngine.MonoBehaviour.print("Unhooked");
					panelsManagerInGame.ClosePanel("Toolbar");
					panelsManagerInGame.ClosePanel("PanelControls");
					panelsManagerInGame.ClosePanel("PanelHud");
					timeManager.ArrancaCronometroHealth();
					yield return new UnityEngine.WaitForSeconds(4);
					carControl.brakeInput = 1;
					StartCoroutine(statusManager.CancelJob());
				}
			}
			yield return new UnityEngine.WaitForSeconds(1);
		}
	}
	/// <summary>
	/// Starts the clip, then one frame later stops and restarts it from the beginning.
	/// </summary>
	public virtual System.Collections.IEnumerator PlaySound () 
	{
		metalScratch.Play();
		yield return new UnityEngine.WaitForEndOfFrame();
		metalScratch.Stop();
		metalScratch.Play();
	}
	/// <summary>
	/// Every reference is found by scene object name. If an object is missing, Find returns null
	/// and the chained GetComponent throws.
	/// </summary>
	public virtual void Main () 
	{
		statusManager = ((StatusManager)(UnityEngine.GameObject.Find("LevelManager").GetComponent(typeof(StatusManager))));
		resultsManager = ((ResultsManager)(UnityEngine.GameObject.Find("LevelManager").GetComponent("ResultsManager")));
		brakeAssist = ((BrakeAssist)(UnityEngine.GameObject.Find("BrakeAssistSystem").GetComponent("BrakeAssist")));
		levelManager = ((LevelManager)(UnityEngine.GameObject.Find("LevelManager").GetComponent("LevelManager")));
		timeManager = ((TimeManager)(UnityEngine.GameObject.Find("LevelManager").GetComponent("TimeManager")));
		toolbarControl = ((ToolbarControl)(UnityEngine.GameObject.Find("ButtonToolBar").GetComponent("ToolbarControl")));
		camaraManager = ((CamaraManager)(UnityEngine.GameObject.Find("LevelManager").GetComponent(typeof(CamaraManager))));
		engancheButton = ((UISprite)(UnityEngine.GameObject.Find("EngancheButton").GetComponentInChildren(typeof(UISprite))));
		liftAxleButton = UnityEngine.GameObject.Find("AxleLiftButton");
		lightsControl = ((LightsControl)(UnityEngine.GameObject.Find("Player").GetComponentInChildren(typeof(LightsControl))));
		truckSetup = ((TruckSetup)(UnityEngine.GameObject.Find("Player").GetComponent(typeof(TruckSetup))));
		panelsManagerInGame = ((PanelsManagerInGame)(UnityEngine.GameObject.Find("LevelManager").GetComponent("PanelsManagerInGame")));
		trailerControl = ((TrailerControl)(UnityEngine.GameObject.Find("Acoplado").GetComponent("TrailerControl")));
		detectJoint = ((DetectJoint)(UnityEngine.GameObject.Find("EngancheTrigger").GetComponent("DetectJoint")));
		carControl = ((CarControl)(UnityEngine.GameObject.Find("Player").GetComponent("CarControl")));
		trailerCoM = UnityEngine.GameObject.Find("TrailerCOM");
		player = ((UnityEngine.Rigidbody)(UnityEngine.GameObject.Find("Player").GetComponent(typeof(UnityEngine.Rigidbody))));
		// The trailer is Acoplado when it carries a ConfigurableJoint, otherwise Bitren0; the same
		// test below picks which joint is used.
		if (UnityEngine.GameObject.Find("Acoplado").GetComponent("ConfigurableJoint") != null)
		{
			acoplado = UnityEngine.GameObject.Find("Acoplado");
		}
		else
		{
			acoplado = UnityEngine.GameObject.Find("Bitren0");
		}
		// A GameObject tests false when Find returns null, so without MeshEnganche the collider
		// stays unassigned.
		if (UnityEngine.GameObject.Find("MeshEnganche"))
		{
			meshEnganche = ((UnityEngine.MeshCollider)(UnityEngine.GameObject.Find("MeshEnganche").GetComponent("MeshCollider")));
		}
		if (UnityEngine.GameObject.Find("Acoplado").GetComponent("ConfigurableJoint") != null)
		{
			configurableJoint = ((UnityEngine.ConfigurableJoint)(UnityEngine.GameObject.Find("Acoplado").GetComponent("ConfigurableJoint")));
		}
		else
		{
			configurableJoint = ((UnityEngine.ConfigurableJoint)(UnityEngine.GameObject.Find("Bitren0").GetComponent("ConfigurableJoint")));
		}
		metalScratch = ((UnityEngine.AudioSource)(UnityEngine.GameObject.Find("MetalScratch").GetComponent("AudioSource")));
	}
}
