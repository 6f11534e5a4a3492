/*
 * Turns saved progress into 24 per-level flags that other code can read. Start calls Refresh once.
 * Refresh reads PlayerPrefs string keys and sets a level's flag when its key holds "complete", or
 * when the unlockLevels key holds "buyed", which sets every flag. Flags are only ever set to true
 * here, so calling Refresh again can add levels but never lock one.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelsControl : MonoBehaviour
{
	/// <summary>
	/// One flag per level, each matching the PlayerPrefs key of the same name. A flag stays false
	/// until Refresh finds that key marked complete or all levels unlocked.
	/// </summary>
	public bool level1Status;
	public bool level2Status;
	public bool level3Status;
	public bool level4Status;
	public bool level5Status;
	public bool level6Status;
	public bool level7Status;
	public bool level8Status;
	public bool level9Status;
	public bool level10Status;
	public bool level11Status;
	public bool level12Status;
	public bool level13Status;
	public bool level14Status;
	public bool level15Status;
	public bool level16Status;
	public bool level17Status;
	public bool level18Status;
	public bool level19Status;
	public bool level20Status;
	public bool level21Status;
	public bool level22Status;
	public bool level23Status;
	public bool level24Status;
	/// <summary>
	/// Set from the "unlockLevels" key, then checked by each of the 24 level tests, so it has to be
	/// assigned before them.
	/// </summary>
	public bool unlockLevels;

	public virtual void Start()
	{
		Refresh();
	}

	public virtual void Refresh()
	{
		// Any other stored text, or no key at all, leaves unlockLevels as it was. Nothing here
		// sets it back to false.
		if (PlayerPrefs.GetString("unlockLevels")=="buyed")
		{
			unlockLevels = true;
		}

		// Every test has the same shape, and a key holding "complete" sets only its own flag.
		// Example: with level3Status stored as complete and no unlock, only level3Status becomes
		// true, and levels 1 and 2 keep whatever value they already had.
		if (PlayerPrefs.GetString("level1Status")=="complete" || unlockLevels==true)
		{
			level1Status = true;
		}

		if (PlayerPrefs.GetString("level2Status")=="complete" || unlockLevels==true)
		{
			level2Status = true;
		}
		
		if (PlayerPrefs.GetString("level3Status")=="complete" || unlockLevels==true)
		{
			level3Status = true;
		}
		
		if (PlayerPrefs.GetString("level4Status")=="complete" || unlockLevels==true)
		{
			level4Status = true;
		}
		
		if (PlayerPrefs.GetString("level5Status")=="complete" || unlockLevels==true)
		{
			level5Status = true;
		}
		
		if (PlayerPrefs.GetString("level6Status")=="complete" || unlockLevels==true)
		{
			level6Status = true;
		}
		
		if (PlayerPrefs.GetString("level7Status")=="complete" || unlockLevels==true)
		{
			level7Status = true;
		}
		
		if (PlayerPrefs.GetString("level8Status")=="complete" || unlockLevels==true)
		{
			level8Status = true;
		}
		
		if (PlayerPrefs.GetString("level9Status")=="complete" || unlockLevels==true)
		{
			level9Status = true;
		}
		
		if (PlayerPrefs.GetString("level10Status")=="complete" || unlockLevels==true)
		{
			level10Status = true;
		}
		
		if (PlayerPrefs.GetString("level11Status")=="complete" || unlockLevels==true)
		{
			level11Status = true;
		}
		
		if (PlayerPrefs.GetString("level12Status")=="complete" || unlockLevels==true)
		{
			level12Status = true;
		}
		
		if (PlayerPrefs.GetString("level13Status")=="complete" || unlockLevels==true)
		{
			level13Status = true;
		}
		
		if (PlayerPrefs.GetString("level14Status")=="complete" || unlockLevels==true)
		{
			level14Status = true;
		}
		
		if (PlayerPrefs.GetString("level15Status")=="complete" || unlockLevels==true)
		{
			level15Status = true;
		}
		
		if (PlayerPrefs.GetString("level16Status")=="complete" || unlockLevels==true)
		{
			level16Status = true;
		}
		
		if (PlayerPrefs.GetString("level17Status")=="complete" || unlockLevels==true)
		{
			level17Status = true;
		}
		
		if (PlayerPrefs.GetString("level18Status")=="complete" || unlockLevels==true)
		{
			level18Status = true;
		}
		
		if (PlayerPrefs.GetString("level19Status")=="complete" || unlockLevels==true)
		{
			level19Status = true;
		}
		
		if (PlayerPrefs.GetString("level20Status")=="complete" || unlockLevels==true)
		{
			level20Status = true;
		}
		
		if (PlayerPrefs.GetString("level21Status")=="complete" || unlockLevels==true)
		{
			level21Status = true;
		}
		
		if (PlayerPrefs.GetString("level22Status")=="complete" || unlockLevels==true)
		{
			level22Status = true;
		}
		
		if (PlayerPrefs.GetString("level23Status")=="complete" || unlockLevels==true)
		{
			level23Status = true;
		}
		
		if (PlayerPrefs.GetString("level24Status")=="complete" || unlockLevels==true)
		{
			level24Status = true;
		}
	}

	public virtual void Main()
	{
	}
}
