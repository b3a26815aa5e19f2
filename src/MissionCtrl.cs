using UnityEngine;

/// <summary>
/// The mission, on "a_Mission": its targets in order, the seconds left (FlyUICtrl counts them
/// down), and the win and game-over menus.
/// </summary>
public class MissionCtrl : MonoBehaviour {
	public GameMissonTarget[] targets;
	public GameMissonTarget nowTarget;
	public float time = 180f;
	private int index = 0;

	// Use this for initialization
	void Start () {
		nowTarget = targets[0];
		nowTarget.isNow = true;
	}

	// Update is called once per frame
	void Update () {
		FlyUICtrl uiCamera = GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>();
		if(nowTarget.isOver){
			if(index < targets.Length - 1){
				index++;
				nowTarget = targets[index];
				nowTarget.isNow = true;
			}else{
				uiCamera.winMenu.Show();
			}
		}
		if(time <= 0){
			uiCamera.gameoverMenu.Show(2);
		}
		plane gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
		if(gamePlane.state == "destroy" && gamePlane.deatroyTime == 0){
			uiCamera.gameoverMenu.Show(3);
		}
	}
}
