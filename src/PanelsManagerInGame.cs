/*
 * Shows and hides HUD panels by object name, each through its TweenAlpha, and keeps five status
 * flags in step with their panels. OpenPanel can also pick a translated text inside the panel and
 * close the panel again after a delay with a coroutine. The many Open and Close methods only call
 * Show with a fixed name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PanelsManagerInGame : MonoBehaviour {
	
	public bool panelNaftaStatus;
	public bool panelLowFuelAdsStatus;
	public bool panelRepairStatus;
	public bool panelRepairInJobStatus;
	public bool panelResultsStatus;
	
	/// <summary>
	/// The panels that CloseAll hides. The time, parking bar, loading, cargo, results and pause
	/// panels are closed by their own calls.
	/// </summary>
	public string[] panels = {"Toolbar", "PanelControls", "PanelHud", "PanelToll", "FondoNafta", "PanelRepair",
		"PanelRepairInJob", "PanelLowFuelAds", "PanelLowTimeAds", "PanelSpecialOfferFuel", "PanelWonFuel",
		"PanelWonTime", "PanelWonFuelDiscount", "PanelPedirGruaFuel", "PanelPedirGruaHealth", "PanelInJobFuel",
		"PanelInJobHealth", "PanelOutOfTime", "PanelGenericText", "PanelBigMapLabels"};
	
	/// <summary>
	/// Shows a panel with text number text of its LabelTraductorInGame, if it has one. With seconds
	/// above 0 the panel hides again after that time.
	/// </summary>
	public virtual void OpenPanel (string panel, int text, float seconds) {
		Show(panel, true);
		
		// GetComponentInChildren searches the panel and everything under it, so PanelGenericText
		// finds its child LabelGenericText. A panel with no LabelTraductorInGame only opens.
		LabelTraductorInGame label = GameObject.Find(panel).GetComponentInChildren(typeof(LabelTraductorInGame)) as LabelTraductorInGame;
		if (label) label.SelectText(text);
		
		// Each call starts its own timer, and an earlier timer still closes the panel at its own
		// time. OpenPanel("PanelGenericText", 7, 3) shows text 7 and hides the panel 3 seconds
		// later.
		if (seconds > 0) StartCoroutine(ClosePanelLater(panel, seconds));
	}
	
	public virtual IEnumerator ClosePanelLater (string panel, float seconds) {
		yield return new WaitForSeconds(seconds);
		ClosePanel(panel);
	}
	
	public virtual void ClosePanel (string panel) {
		Show(panel, false);
	}
	
	public virtual void CloseAll () {
		// Every listed tween is played in reverse, including panels that are already hidden.
		foreach (string panel in panels) Show(panel, false);
	}
	
	/// <summary>
	/// A panel is shown and hidden by its TweenAlpha; the status flags follow their panels.
	/// </summary>
	public virtual void Show (string panel, bool show) {
		// GameObject.Find only returns an active object, so the panel must be active and carry a
		// TweenAlpha.
		TweenAlpha tween = GameObject.Find(panel).GetComponent(typeof(TweenAlpha)) as TweenAlpha;
		
		if (show) tween.PlayForward();
		else tween.PlayReverse();
		
		// Only these five names have flags, and each flag is set on opening and on closing.
		if (panel == "FondoNafta") panelNaftaStatus = show;
		if (panel == "PanelLowFuelAds") panelLowFuelAdsStatus = show;
		if (panel == "PanelRepair") panelRepairStatus = show;
		if (panel == "PanelRepairInJob") panelRepairInJobStatus = show;
		if (panel == "PanelResults") panelResultsStatus = show;
	}
	
	public virtual void OpenControls () { Show("PanelControls", true); }
	public virtual void OpenPanelHud () { Show("PanelHud", true); }
	public virtual void OpenPanelLoading () { Show("PanelLoading", true); }
	public virtual void OpenFondoNafta () { Show("FondoNafta", true); }
	public virtual void CloseFondoNafta () { Show("FondoNafta", false); }
	public virtual void OpenPanelRepair () { Show("PanelRepair", true); }
	public virtual void ClosePanelRepair () { Show("PanelRepair", false); }
	public virtual void OpenPanelRepairInJob () { Show("PanelRepairInJob", true); }
	public virtual void ClosePanelRepairInJob () { Show("PanelRepairInJob", false); }
	public virtual void OpenPanelLoadCargo () { Show("PanelLoadCargo", true); }
	public virtual void ClosePanelLoadCargo () { Show("PanelLoadCargo", false); }
	public virtual void OpenPanelInJobFuel () { Show("PanelInJobFuel", true); }
	public virtual void ClosePanelInJobFuel () { Show("PanelInJobFuel", false); }
	public virtual void OpenPanelInJobHealth () { Show("PanelInJobHealth", true); }
	public virtual void ClosePanelInJobHealth () { Show("PanelInJobHealth", false); }
	public virtual void OpenPanelPedirGruaFuel () { Show("PanelPedirGruaFuel", true); }
	public virtual void OpenPanelPedirGruaHealth () { Show("PanelPedirGruaHealth", true); }
	public virtual void OpenPanelBigMapLabels () { Show("PanelBigMapLabels", true); }
	public virtual void ClosePanelBigMapLabels () { Show("PanelBigMapLabels", false); }
	public virtual void CloseParkingBar () { Show("ParkingBar", false); }
	public virtual void CloseTime () { Show("PanelTime", false); }
	
	public virtual void Main () {
	}
}
