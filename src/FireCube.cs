using UnityEngine;

/// <summary>
/// The plane's aiming box: a fire (DealCon) inside its trigger is the missile's target.
/// </summary>
public class FireCube : MonoBehaviour {
	public bool haveTarget = false;
	public GameObject target;

	// Update is called once per frame
	void Update () {
		// A fire that is put out is destroyed without leaving the box.
		if(haveTarget && target == null){
			haveTarget = false;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.GetComponent<DealCon>()){
			target = other.gameObject;
			haveTarget = true;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject == target){
			target = null;
			haveTarget = false;
		}
	}
}
