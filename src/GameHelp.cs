/*
 * Pages through help pages with the arrow buttons or a horizontal drag. The parent page object
 * moves along x, and showing page i means setting page.x to minus that page's local x. current
 * tracks the shown page, and Update hides an arrow by scaling it to zero at either end. Drags are
 * handled only while this object's world y is 0. On release, the view snaps to the page nearest x
 * = 0.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour {
	public tk2dSprite title;
	public GameObject page;
	public GameObject[] pages;
	public int current;
	private float delayTime;
	
	private Vector3 oldPosition;
	private float oldx;
	private bool isTouch;
	public bool isMoving = false;
	public Camera camre;
	void Start () {
		leftButton.ButtonPressedEvent += OnLeft;
		rightButton.ButtonPressedEvent += OnRight;
		backButton.ButtonPressedEvent += OnBack;
		playButton.ButtonPressedEvent += OnPlay;
		camre = GameObject.Find("MainPageCtrl").camera;
	}
	void OnPlay(tk2dButton evt){
		SceneCtrl.StartChangePage("LevelSelect",SceneCtrl.down,iTween.EaseType.spring,0.5f);
	}
	void OnBack(tk2dButton evt){
		SceneCtrl.StartChangePage("GameStart",SceneCtrl.up,iTween.EaseType.spring,0.5f);
	}
	/// <summary>
	/// Stops any "movepage" tween and puts the first page back in view.
	/// </summary>
	public void Reset(){
	
		iTween.StopByName(page,"movepage");
		page.transform.localPosition = new Vector3(0,-20,0);
		current = 0;
	}
	public tk2dButton leftButton;
	public tk2dButton rightButton;
	public tk2dButton backButton;
	public tk2dButton playButton;
	void Update () {
		
		if(current == 0){
			leftButton.gameObject.transform.localScale = new Vector3(0,0,0);
		}else{
			leftButton.gameObject.transform.localScale = new Vector3(1,1,1);
		}
		if(current == pages.Length-1){
			rightButton.gameObject.transform.localScale = new Vector3(0,0,0);
		}else{
			rightButton.gameObject.transform.localScale = new Vector3(1,1,1);
		}
		// Whenever page's local y isn't 0, it is set back to -20, which holds its height during
		// tweens and drags.
		if(page.transform.localPosition.y!=0){
			page.transform.localPosition = new Vector3(page.transform.localPosition.x,-20,page.transform.localPosition.z);
		}
		if(transform.position.y==0){
			TouchDeal();
		}
		
	}
	void OnRight(tk2dButton evt){
		if(current<pages.Length-1){
			current++;
			// The tween is named "movepage" so that a new press or Reset can stop it.
			iTween.MoveTo(page,iTween.Hash("time",1,
				"name","movepage","x",-pages[current].transform.localPosition.x));
		}
	}
	void OnLeft(tk2dButton evt){
		if(current>0){
			current--;
			iTween.MoveTo(page,iTween.Hash("time",1,
				"name","movepage","x",-pages[current].transform.localPosition.x));
		}
	}
	/// <summary>
	/// Picks the page whose world x is closest to 0, with the earlier page winning ties. For
	/// example, pages at x -300, 40 and 380 give index 1. It then tweens page's local x to centre
	/// that page.
	/// </summary>
	void ActivateNearestPage(){
		GameObject active = null;
		int i = 0;
		
		foreach(GameObject p in pages){
			
			if(i==0){
				active = p;
				current = 0;
			}else if(Mathf.Abs(active.transform.position.x)>Mathf.Abs(p.transform.position.x)){
				active = p;
				current = i;
			}
			i++;
		}
		
		if(active!=null){
			delayTime = 0.5f;
			iTween.MoveTo(page,iTween.Hash("time",1,
				"name","movepage",
				"islocal",true,
				"x",-active.transform.localPosition.x)
				);
		}
	}
	void TouchDeal(){
		
		// A press stores page's position and the pointer's world x, and stops any running tween.
		if(Input.GetMouseButtonDown(0)){
			isTouch = true;
			oldPosition =  page.transform.position;
			oldx = camre.ScreenToWorldPoint(Input.mousePosition).x;
			iTween.StopByName(page,"movepage");
		}
		if(isTouch){
			
			
			float dx = -oldx+camre.ScreenToWorldPoint(Input.mousePosition).x;
			// The page follows only after the pointer moves more than 10 units, so plain taps
			// don't drag it. Its x is then the start x plus the pointer's movement.
			if(Mathf.Abs(dx)>10){
				isMoving = true;
			}
			if(isMoving){
				page.transform.position = new Vector3(oldPosition.x - oldx + camre.ScreenToWorldPoint(Input.mousePosition).x,
				oldPosition.y,				
				oldPosition.z);
			}
		}
		// Release ends the drag and snaps to the nearest page.
		if(Input.GetMouseButtonUp(0)){
			isTouch = false;
			isMoving = false;
			delayTime = 0.2f;
			ActivateNearestPage();
		}
		
		Debug.Log(current);
		
	}
}
