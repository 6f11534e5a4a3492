/*
 * On first run, writes default PlayerPrefs for house0, trafficOn and textures. When no license key
 * exists, it wipes all preferences and loads the SplashScreen scene after 0.3 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReseteadorLoco : MonoBehaviour {
	public virtual IEnumerator Start () {
		
		if (!PlayerPrefs.HasKey("house0"))
		{
			PlayerPrefs.SetInt("house0",1);
			PlayerPrefs.Save();
		}
			
		if (!PlayerPrefs.HasKey("trafficOn"))
		{
			PlayerPrefs.SetInt("trafficOn",1);
			PlayerPrefs.Save();
		}
			
		if (!PlayerPrefs.HasKey("textures"))
		{
		
			PlayerPrefs.SetString("textures","Hi");
			PlayerPrefs.Save();
		}
			
		
		if (!PlayerPrefs.HasKey("license"))
		{
			// DeleteAll also removes the defaults written just above, so they are seeded again on
			// the next run.
			PlayerPrefs.DeleteAll();
			
			yield return new WaitForSeconds(0.3f);
			Application.LoadLevel("SplashScreen");
			
		}
		
	}
	
	public virtual void Main () {
	}
}
