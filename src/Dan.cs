using UnityEngine;

/// <summary>
/// The missile. plane.Shot aims it at target; iTween sends FlyOver on arrival.
/// </summary>
public class Dan : MonoBehaviour {
	public GameObject target;

	void FlyOver(){
		Destroy(target);
		Destroy(gameObject);
	}
}
