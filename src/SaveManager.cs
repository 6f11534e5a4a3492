using UnityEngine;

[System.Serializable]
public class SaveManager : MonoBehaviour {
	
	private GameObject player;
	
	/// <summary>
	/// Keeps where the current truck stands, so it spawns there on the next load.
	/// </summary>
	public virtual void SavePosition () {
		string truck = "truck" + PlayerPrefs.GetInt("truck");
		Vector3 position = player.transform.position;
		
		PlayerPrefs.SetString("SpawnPointTruck" + PlayerPrefs.GetInt("truck"), "saved");
		PlayerPrefs.SetFloat(truck + "PosX", position.x);
		PlayerPrefs.SetFloat(truck + "PosY", position.y);
		PlayerPrefs.SetFloat(truck + "PosZ", position.z);
		PlayerPrefs.SetFloat(truck + "RotY", player.transform.rotation.eulerAngles.y);
		PlayerPrefs.Save();
	}
	
	public virtual void Main () {
		player = GameObject.Find("Player");
	}
}
