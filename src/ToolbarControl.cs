/*
 * Keeps the HUD toolbar up to date and hides it when it is not used. Main finds the managers,
 * labels, fuel bar and health mark by name. Update counts time and closes the Toolbar panel once,
 * and ResetTimerAutoHide starts the count again. Refresh copies money, health and fuel from
 * StatusManager.
 */
using UnityEngine;

[System.Serializable]
public class ToolbarControl : MonoBehaviour {
	
	public UIProgressBar fuelBar;
	
	/// <summary>
	/// Seconds without use before the toolbar hides.
	/// </summary>
	public float autoHideTime = 5;
	public float timer;
	
	private StatusManager statusManager;
	private PanelsManagerInGame panelsManagerInGame;
	private UILabel labelMoney;
	private UILabel labelHealth;
	private UISprite healthMark;
	
	public virtual void Update () {
		// The timer stops at the limit, so ClosePanel runs only once for each reset. With 5
		// seconds it runs on the first frame where the total reaches 5.
		if (timer < autoHideTime) {
			timer += Time.deltaTime;
			if (timer >= autoHideTime) panelsManagerInGame.ClosePanel("Toolbar");
		}
	}
	
	public virtual void ResetTimerAutoHide () {
		timer = 0;
	}
	
	public virtual void Refresh () {
		labelMoney.text = "$" + statusManager.money;
		labelHealth.text = statusManager.health + "%";
		// A tank of 600 holding 300 gives 0.5. A tank of 0 gives 0, because InverseLerp returns 0
		// when both ends are equal.
		fuelBar.value = Mathf.InverseLerp(0, statusManager.fuelTank, statusManager.fuel);
		HealthTruckColor();
	}
	
	public virtual void HealthTruckColor () {
		// Health above 60 is green, above 30 up to 60 is yellow, and 30 or less is red.
		if (statusManager.health > 60) healthMark.color = Color.green;
		else if (statusManager.health > 30) healthMark.color = Color.yellow;
		else healthMark.color = Color.red;
	}
	
	public virtual void Main () {
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
		panelsManagerInGame = GameObject.Find("LevelManager").GetComponent(typeof(PanelsManagerInGame)) as PanelsManagerInGame;
		fuelBar = GameObject.Find("FuelBar").GetComponent(typeof(UIProgressBar)) as UIProgressBar;
		labelMoney = GameObject.Find("LabelMoney").GetComponent(typeof(UILabel)) as UILabel;
		labelHealth = GameObject.Find("LabelHealth").GetComponent(typeof(UILabel)) as UILabel;
		healthMark = GameObject.Find("HealthMark").GetComponent(typeof(UISprite)) as UISprite;
	}
}
