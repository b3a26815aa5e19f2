using UnityEngine;

/// <summary>
/// On the plane's ThirdCamera: switches between the cockpit view and the chase view it was placed
/// in.
/// </summary>
public class ThirdCameraCtrl : MonoBehaviour {
	public bool isfrist = false;
	public Vector3 firstPosition = new Vector3(0,1,1);
	private Vector3 thirdPosition;

	void Awake(){
		thirdPosition = transform.localPosition;
	}

	public void ChangeFirst(){
		isfrist = true;
		transform.localPosition = firstPosition;
	}

	public void ChangeThird(){
		isfrist = false;
		transform.localPosition = thirdPosition;
	}
}
