/*
 * Component whose Main has an empty body, so calling it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class JobManager : MonoBehaviour {
	
	public virtual void Main () {
	}
}
