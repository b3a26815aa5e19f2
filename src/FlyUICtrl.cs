/*
 * Runs the in-flight HUD. Start records the control stick's rest position, finds the plane and
 * hooks up the button events. Each frame while not paused, Update turns the stick's offset into a
 * direction in barState, turns the radar to the plane's heading, counts down the mission timer and
 * drains the gf gauge. Buttons toggle the shared GameData.isStop pause flag, switch the camera
 * view, level the plane's roll and start or stop gf. Dragging follows the touch whose id the
 * ctrlBar button holds, while its down and up events set isBarCtrling.
 */
using UnityEngine;

public class FlyUICtrl : MonoBehaviour {

	public tk2dSprite menuButtonSprite;
	public GameStopMenu stopMenu;
	public WinMenu winMenu;
	public GameOverMenu gameoverMenu;
	public tk2dButton viewButton;
	public tk2dButton menuButton;
	public tk2dButton planeResetButton;
	public tk2dButton ctrlBar;
	public tk2dButton shotButton;
	public tk2dSprite cabin1;
	public tk2dSprite cabin2;
	public GameObject ragder;
	/// <summary>
	/// Each axis is -1, 0 or 1. BarCtrlDeal sets it from the stick's offset and zeroes it while the
	/// stick is released.
	/// </summary>
	public Vector2 barState = new Vector2(0,0);
	public plane gamePlane;
	public bool isBarCtrling = false;
	/// <summary>
	/// Rest y of the stick, taken in Start. It is the centre for the dead zone, the drag clamp and
	/// the spring-back.
	/// </summary>
	private float barZero ;
	private float barXZero;
	public bool istest = false;
	public tk2dTextMesh timetext;
	public tk2dClippedSprite cao;
	public GameObject heightBar;
	public Transform heightarrow;
	void Start () {
		iTween.Init(heightBar);
		gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
		barZero = ctrlBar.gameObject.transform.position.y;
		barXZero = ctrlBar.gameObject.transform.position.x;
		ctrlBar.ButtonDownEvent+=OnBarDown;
		ctrlBar.ButtonUpEvent+=OnBarUp;
		shotButton.ButtonDownEvent+= OnShot;
		if(istest){
			Destroy(this.gameObject);
		}
		viewButton.ButtonPressedEvent += OnViewChange;
		menuButton.ButtonPressedEvent += OnMenu;
		planeResetButton.ButtonPressedEvent += OnResetPlane;
	}

	public void ShowHeight(){
		iTween.MoveTo(heightBar,iTween.Hash("time",0.5f,"islocal",true,
		"position",new Vector3(-313,-82,708),
		"name","heightbar"));
	}
	public void HideHeight(){
		iTween.MoveTo(heightBar,iTween.Hash("time",0.5f,"islocal",true,
		"position",new Vector3(-418,-82,708),
		"name","heightbar"));
	}
	/// <summary>
	/// Toggles pause. The sprite shows what the next press does: "t_play" while paused, "t_stop"
	/// while running.
	/// </summary>
	public void OnMenu(tk2dButton evt){
		if(GameData.isStop){
			GameData.isStop = false;
			gamePlane.Run();
			stopMenu.Hide();
			menuButtonSprite.SetSprite("t_stop");
		}else{
			GameData.isStop = true;
			gamePlane.Stop();
			stopMenu.Show();
			menuButtonSprite.SetSprite("t_play");
		}
	}
	void OnResetPlane(tk2dButton evt){
		// Ignored while paused or while the plane is being destroyed. Otherwise the roll (Z)
		// springs back to 0 over 0.5 s.
		if(GameData.isStop||gamePlane.state=="destroy"||gamePlane.state=="destroying"){
			return;
		}
		iTween.RotateTo(gamePlane.gameObject,
		iTween.Hash("Z",0,"time",0.5,"easeType",iTween.EaseType.spring));
	}
	void OnViewChange(tk2dButton evt){
		if(GameData.isStop||gamePlane.state=="destroy"||gamePlane.state=="destroying"){
			return;
		}
		ChangeView();
	}
	// Update is called once per frame
	void Update () {
		if(!GameData.isStop){
			BarCtrlDeal();
			RadarUpdate();
			TimeCtrl();
			// gf counts down by frame time, and p is the fraction left. For example, gf 1.5 of
			// gftime 3 gives p 0.5: the clip rect starts at 0.5 and the tint is (1, 0.5, 0.5),
			// reddening as it empties.
			if(gamePlane.isgfing){
				gamePlane.gf-=Time.deltaTime;
				float p = gamePlane.gf /gamePlane.gftime;
				cao.ClipRect = new Rect(1-p,0,1,1);
				cao.color = new Color(1,p,p,1);
				if(gamePlane.gf<0){
					// When gf runs out it is stopped. If the current mission target is named
					// "fire", the game-over menu opens with 1.
					gamePlane.GfStop();
					if(GameObject.Find("a_Mission").GetComponent<MissionCtrl>().nowTarget.targetName
									== "fire"){
						gameoverMenu.Show(1);							
					}
				}
			}
		}
	}
	void OnShot(tk2dButton evt){
		if(gamePlane.isgfing){
			gamePlane.GfStop();
		}else{
			gamePlane.GfStart();
		}
	}
	void TimeCtrl(){
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time-=Time.deltaTime;
		// The int cast truncates, so a time of 12.9 shows as "Time:12s".
		timetext.text = "Time:" + (int)GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time + "s";
		timetext.Commit();
	}
	/// <summary>
	/// If the camera isn't in first person it switches to first person and slides cabin2 to local y
	/// 0. Otherwise it switches to third person and slides cabin2 down to -482.3. Both moves take 1
	/// s.
	/// </summary>
	public void ChangeView(){
		if(!gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeFirst();
			iTween.MoveTo(cabin2.gameObject,
				iTween.Hash("y",0,"time",1,"islocal",true));
		}else{
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeThird();
			iTween.MoveTo(cabin2.gameObject,
				iTween.Hash("y",-482.3f,"time",1,"islocal",true));
		}
	}
	void RadarUpdate(){
		Vector3 rotation = new Vector3(0,0,0);
		// The radar's z rotation copies the plane's yaw, and the A key also toggles the view.
		rotation.z = gamePlane.gameObject.transform.eulerAngles.y;
		ragder.gameObject.transform.rotation = Quaternion.Euler(rotation);
		if(Input.GetKeyDown(KeyCode.A)){
			ChangeView();
		}
	}
	void BarCtrlDeal(){
		if(isBarCtrling){
			// Dead zone is ±20 vertically and ±19 horizontally. For example, with barZero 100, y
			// 125 gives barState.y 1, and y 115 gives 0.
			if(ctrlBar.gameObject.transform.position.y>barZero + 20){
				barState.y = 1;
			}else if(ctrlBar.gameObject.transform.position.y<barZero - 20){
				barState.y = -1;
			}else{
				barState.y = 0;
			}
			if(ctrlBar.gameObject.transform.position.x>barXZero + 19){
				barState.x = 1;
			}else if(ctrlBar.gameObject.transform.position.x<barXZero - 19){
				barState.x = -1;
			}else{
				barState.x = 0;
			}
			
			// A finID of -1 means no finger is tracked. An ended or cancelled touch leaves the
			// stick where it is.
			if(ctrlBar.finID!=-1){
				for(int i=0;i<Input.touchCount;i++){
					Touch finger = Input.GetTouch(i);
					if(finger.fingerId == ctrlBar.finID ){
						if(finger.phase == TouchPhase.Ended||finger.phase==TouchPhase.Canceled){
							break;
						}else{
						
							// The stick follows the finger in world space through the button's
							// camera. It is then clamped to ±40 vertically and ±20 horizontally
							// about rest, which is past the 19 threshold, so full right deflection
							// still gives x = 1.
							Vector3 pos = ctrlBar.gameObject.transform.position;
							pos.y = ctrlBar.viewCamera.ScreenToWorldPoint(finger.position).y;
							pos.x = ctrlBar.viewCamera.ScreenToWorldPoint(finger.position).x;
							ctrlBar.gameObject.transform.position = pos;
							if(ctrlBar.gameObject.transform.position.y>barZero + 40){
								Vector3 pos1 = ctrlBar.gameObject.transform.position;
								pos1.y = barZero+40;
								ctrlBar.gameObject.transform.position = pos1;
							}
							if(ctrlBar.gameObject.transform.position.y<barZero - 40){
								Vector3 pos2 = ctrlBar.gameObject.transform.position;
								pos2.y = barZero-40;
								ctrlBar.gameObject.transform.position = pos2;
							}
							if(ctrlBar.gameObject.transform.position.x>barXZero + 20){
								Vector3 pos1 = ctrlBar.gameObject.transform.position;
								pos1.x = barXZero+20;
								ctrlBar.gameObject.transform.position = pos1;
							}
							if(ctrlBar.gameObject.transform.position.x<barXZero - 20){
								Vector3 pos2 = ctrlBar.gameObject.transform.position;
								pos2.x = barXZero-20;
								ctrlBar.gameObject.transform.position = pos2;
							}
						}
					}
				}
			}
		}else{
			// On release, each axis springs back at 200 units per second, and Max/Min stop it at
			// rest without overshooting. For example, at 0.1 s per frame, barZero+30 becomes
			// barZero+10, then barZero.
			barState.x = 0;
			barState.y = 0;
			Vector3 pos = ctrlBar.gameObject.transform.position;
			if(pos.y!=barZero || pos.x!=barXZero){
				if(pos.y>barZero){
					pos.y = Mathf.Max(barZero, pos.y - Time.deltaTime *200);
				}if(pos.y<barZero){
					pos.y = Mathf.Min(barZero, pos.y + Time.deltaTime *200);
				}if(pos.x>barXZero){
					pos.x = Mathf.Max(barXZero, pos.x - Time.deltaTime *200);
				}if(pos.x<barXZero){
					pos.x = Mathf.Min(barXZero, pos.x + Time.deltaTime *200);
				}
				ctrlBar.gameObject.transform.position = pos;
			}
		}
	}
	public void SetHeight(float t){
		Vector3 pos = heightarrow.localPosition;
		pos.y = t;
		heightarrow.localPosition = pos;
	}
	/// <summary>
	/// Snaps the stick's y back to rest (x is left as is) before tracking starts.
	/// </summary>
	void OnBarDown(tk2dButton evt){
		Vector3 pos = ctrlBar.gameObject.transform.position;
		pos.y = barZero;
		ctrlBar.gameObject.transform.position = pos;
		isBarCtrling = true;
	}
	void OnBarUp(tk2dButton evt){
		isBarCtrling = false;
	}
}
