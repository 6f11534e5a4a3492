// Stand-in for the PlayerPrefs extension the game uses: a colour kept in PlayerPrefs as the text
// "r,g,b,a" (components 0 to 1). A missing or unreadable key gives clear black.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static Color GetColor(string key)
	{
		string[] parts = PlayerPrefs.GetString(key).Split(',');
		float[] c = new float[4];
		for (int i = 0; i < 4; i++)
			if (parts.Length != 4 || !float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out c[i]))
				return new Color(0, 0, 0, 0);
		return new Color(c[0], c[1], c[2], c[3]);
	}
}
