using UnityEngine;

/// <summary>
/// On-screen joystick. transform.position is in viewport units (0 to 1); a touch that begins
/// within range pixels of that point drives position, -1 to 1 on each axis, until it ends.
/// </summary>
public class MPJoystick : MonoBehaviour {
	public Vector2 position = new Vector2(0,0);
	public float range = 50f;
	private int fingerId = -1;

	// Update is called once per frame
	void Update () {
		Vector2 center = new Vector2(transform.position.x * Screen.width,transform.position.y * Screen.height);
		for(int i = 0;i < Input.touchCount;i++){
			Touch finger = Input.GetTouch(i);
			Vector2 offset = finger.position - center;
			if(fingerId == -1 && finger.phase == TouchPhase.Began && Mathf.Abs(offset.x) <= range && Mathf.Abs(offset.y) <= range){
				fingerId = finger.fingerId;
			}
			if(finger.fingerId == fingerId){
				if(finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled){
					fingerId = -1;
					position = new Vector2(0,0);
				}else{
					// Clamped, so a full stick reads exactly 1.
					position.x = Mathf.Clamp(offset.x / range,-1,1);
					position.y = Mathf.Clamp(offset.y / range,-1,1);
				}
			}
		}
	}
}
