using UnityEngine;
using System.IO;

[System.Serializable]
public class ModsManagerTrailerMenu : MonoBehaviour {
	
	private MeshRenderer trailer;
	
	/// <summary>
	/// The folder of saved trailer paint, one PNG a trailer.
	/// </summary>
	public virtual string PaintDir () {
		return Path.Combine(Application.persistentDataPath, "TrailerPaint");
	}
	
	public virtual void CreateDir () {
		Directory.CreateDirectory(PaintDir());
	}
	
	/// <summary>
	/// Puts the saved paint of the current trailer on it, if there is one.
	/// </summary>
	public virtual void GetSavedTex () {
		string path = Path.Combine(PaintDir(), "trailer" + PlayerPrefs.GetInt("trailer") + ".png");
		
		if (File.Exists(path)) {
			Texture2D texture = new Texture2D(2, 2);
			if (texture.LoadImage(File.ReadAllBytes(path))) trailer.material.mainTexture = texture;
		}
	}
	
	public virtual void Main () {
		trailer = GameObject.Find("Trailer").GetComponent(typeof(MeshRenderer)) as MeshRenderer;
	}
}
