/*
 * Gives a label its text by number from the list for the system language, Spanish or English.
 * Awake stores text 0, and SelectText also writes the text to the UILabel that Main finds.
 */
using UnityEngine;

[System.Serializable]
public class LabelTraductorInGame : MonoBehaviour {
	
	/// <summary>
	/// The label's texts, by number, in each language.
	/// </summary>
	public string[] english;
	public string[] spanish;
	
	public string traducedText;
	
	private UILabel label;
	
	public virtual void Awake () {
		traducedText = Texts()[0];
	}
	
	public virtual string[] Texts () {
		if (Application.systemLanguage == SystemLanguage.Spanish) return spanish;
		return english;
	}
	
	public virtual void SelectText (int text) {
		// Main must run first so that label is set.
		traducedText = Texts()[text];
		label.text = traducedText;
	}
	
	public virtual void Main () {
		label = GetComponent(typeof(UILabel)) as UILabel;
	}
}
