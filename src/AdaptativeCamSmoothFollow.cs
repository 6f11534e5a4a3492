/*
 * Switches a CamSmoothFollow between two preset camera setups, one for driving with a trailer and
 * one without. Each Switch method retargets the follower by name and then copies its six tuning
 * values onto it. Main looks up the follower component on this same object, and both methods write
 * to it.
 */
using UnityEngine;

[System.Serializable]
public class AdaptativeCamSmoothFollow : MonoBehaviour {

	public CamSmoothFollow camSmoothFollow;
	
	//with trailer
	public float distanceWithTrailer;
	public float heightWithTrailer;
	public float targetHeightRatioWithTrailer;
	public float heightDampingWithTrailer;
	public float rotationDampingWithTrailer;
	public float velocityDampingWithTrailer;
	
	//without trailer
	public float distanceNoTrailer;
	public float heightNoTrailer;
	public float targetHeightRatioNoTrailer;
	public float heightDampingNoTrailer;
	public float rotationDampingNoTrailer;
	public float velocityDampingNoTrailer;
	
	public string targetNoTrailer;
	public string targetWithTrailer;
	
	/// <summary>
	/// Retargets first, then overwrites all six follow parameters, so the with-trailer preset fully
	/// replaces any earlier values.
	/// </summary>
	public virtual void SwitchWithTrailer()
	{
		
		camSmoothFollow.SetTarget(targetWithTrailer);
		
		camSmoothFollow.distance = distanceWithTrailer;
		camSmoothFollow.height = heightWithTrailer;
		camSmoothFollow.targetHeightRatio = targetHeightRatioWithTrailer;
		camSmoothFollow.heightDamping = heightDampingWithTrailer;
		camSmoothFollow.rotationDamping = rotationDampingWithTrailer;
		camSmoothFollow.velocityDamping = velocityDampingWithTrailer;
	}

	public virtual void SwitchNoTrailer()
	{
		
		camSmoothFollow.SetTarget(targetNoTrailer);

		camSmoothFollow.distance = distanceNoTrailer;
		camSmoothFollow.height = heightNoTrailer;
		camSmoothFollow.targetHeightRatio = targetHeightRatioNoTrailer;
		camSmoothFollow.heightDamping = heightDampingNoTrailer;
		camSmoothFollow.rotationDamping = rotationDampingNoTrailer;
		camSmoothFollow.velocityDamping = velocityDampingNoTrailer;
	}

	/// <summary>
	/// Fills camSmoothFollow from this object's own components; both Switch methods dereference it.
	/// </summary>
	public virtual void Main () {
		//instaciar
		camSmoothFollow = GetComponent(typeof(CamSmoothFollow)) as CamSmoothFollow;

	}
}
