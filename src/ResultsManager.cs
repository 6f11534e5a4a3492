using UnityEngine;
using System.Collections;

[System.Serializable]
public class ResultsManager : MonoBehaviour {
	
	public int extraParkingPoints;
	
	private StatusManager statusManager;
	private UILabel labelResults;
	
	/// <summary>
	/// Settles the job at the end of the frame, so points given right after the call (the
	/// parking bonus of UnHook) still count.
	/// </summary>
	public virtual void Finish () {
		StartCoroutine(Settle());
	}
	
	public virtual IEnumerator Settle () {
		yield return new WaitForEndOfFrame();
		
		int earnings = PlayerPrefs.GetInt("earnings");
		
		statusManager.money = statusManager.money + earnings;
		statusManager.points = statusManager.points + extraParkingPoints;
		
		PlayerPrefs.SetInt("money", statusManager.money);
		PlayerPrefs.SetInt("points", statusManager.points);
		PlayerPrefs.Save();
		
		labelResults.text = "$" + earnings + " / " + extraParkingPoints + " points";
		extraParkingPoints = 0;
	}
	
	public virtual void Main () {
		statusManager = GetComponent(typeof(StatusManager)) as StatusManager;
		labelResults = GameObject.Find("LabelResults").GetComponent(typeof(UILabel)) as UILabel;
	}
}
