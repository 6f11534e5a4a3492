using UnityEngine;
using System.Collections;

[System.Serializable]
public class c : MonoBehaviour {
	
	private CargaPlayerPref cargaPlayerPref;
	private TweenAlpha panelPiracy;
	
	/// <summary>
	/// Shows the piracy panel; its retry button runs the check again.
	/// </summary>
	public virtual void OpenPanel () {
		panelPiracy.PlayForward();
	}
	
	/// <summary>
	/// Asks the licence server. A licensed copy sets verifDone, any other answer sets piracy, and
	/// Load takes the next step from there (Menu or the piracy panel).
	/// </summary>
	public virtual IEnumerator RetryInternet () {
		bool licensed = LicenseServer.IsLicensed();
		yield return new WaitForEndOfFrame();
		
		if (licensed) cargaPlayerPref.verifDone = true;
		else cargaPlayerPref.piracy = true;
		
		cargaPlayerPref.Load();
	}
	
	public virtual void Main () {
		cargaPlayerPref = GetComponent(typeof(CargaPlayerPref)) as CargaPlayerPref;
		panelPiracy = GameObject.Find("PanelPiracy").GetComponent(typeof(TweenAlpha)) as TweenAlpha;
	}
}
