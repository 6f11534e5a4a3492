// Stand-in for the UI kit the scripts use (sprites, labels, panels, progress bars and tweens).
// Nothing is drawn: each widget keeps the state the scripts give it.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = new Color(1, 1, 1);
}

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = new Color(1, 1, 1);
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

/// <summary>PlayForward plays the tween towards its end (shown), PlayReverse back to its start (hidden).</summary>
public class UITweener : MonoBehaviour
{
	public bool shown;

	public void PlayForward()
	{
		shown = true;
	}

	public void PlayReverse()
	{
		shown = false;
	}
}

public class TweenAlpha : UITweener
{
}

public class TweenScale : UITweener
{
}
