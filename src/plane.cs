/*
 * Flies a player aircraft as a string state machine of "flight", "landing", "destroying" and
 * "destroy". Awake saves the transform and state for Reset, spawns the UI camera whose barState.y
 * is the throttle, and brakes the wheels. In flight, Update writes the rigidbody velocity straight
 * from the stick and throttle, while landing drives the front wheel colliders instead. A flagged
 * hit box, front wheels touching ground in flight, or dropping below the Water object starts a
 * crash. FixedUpdate adds yaw torque only in flight.
 */
using UnityEngine;

public partial class plane : MonoBehaviour {
	
	public GameObject planebody;
	public GameObject body;
	
	public float bodyxangle;
	public float bodyzangle;
	public float bodyyangle;
	
	public Camera ThirdCamera;
	public GameObject planeExpEffect;
	public GameObject fireEffect;
	public GameObject waterEffect;
	public MPJoystick joy;
	public FlyEffect flyEffect;

	public string ts_19 = "仰角速度";
	/// <summary>
	/// In flight this, not flySpeed, is the forward speed written into the velocity. It ramps at
	/// flySpeedAccelerated per second and is capped at plus or minus flySpeedMax.
	/// </summary>
	public float flyYangleSpeed = 50f;
	public string ts_18 = "旋转X角速度";
	/// <summary>
	/// Scales the stick's horizontal input into dirVector.y in flight. For example, stick x 0.5
	/// gives -25, which feeds the yaw torque and the body lean.
	/// </summary>
	public float flyXangleSpeed = 50f;
	public string ts_22 = "旋转Z角速度";
	public float flyZangleSpeed = 50f;
	public string ts_0 = "飞行速度最大值";
	/// <summary>
	/// Caps flySpeed and flyYangleSpeed, divides the engine pitch and the landing steering limit,
	/// and is the flySpeed at which a landed plane takes off.
	/// </summary>
	public float flySpeedMax = 60f;
	public string ts_16 = "飞行速度最小值";
	public float flySpeedMin = 30f;
	public string ts_17 = "飞行加速度";
	public float flyASpeed = 10f;
	public string ts_10 = "起飞加速度";
	public float flySpeedAccelerated = 10f;
	public string ts_12 = "着陆起飞最大速度(下降时的速度和起飞的速读)";
	public float landSpeedMax = 80f;
	public string ts_1 = "飞行速度(变量不用赋值)";
	/// <summary>
	/// Drives only the engine pitch and takeoff. CtrlDeal caps it at flySpeedMax when climbing and
	/// holds it at flySpeedMin or above when diving.
	/// </summary>
	public float flySpeed = 60f;
	public string ts_2 = "降落速度(变量不用赋值)";
	/// <summary>
	/// Becomes the vertical velocity every flight frame, so gravity's pull from the last frame is
	/// discarded.
	/// </summary>
	public float fallSpeed = 0f;
	public string ts_3 = "降落时前进速度(刚体速度)";
	public float landingSpeed = 100f;
	public string ts_4 = "降落加速度";
	public float fallAccelerated = 10f;
	public string ts_5 = "上升速度最大值";
	public float upSpeedMax = 10f;
	public string ts_6 = "下降速度最大值";
	public float downSpeedMax = -30f;
	public string ts13 = "陆地转向速度";
	public float landAngleSpeed = 10f;
	public string ts14 = "最大转角";
	public float maxAngle = 30f;
	public float nowMaxAngle = 0f;
	public string ts15 = "碰撞盒列表";
	/// <summary>
	/// A set ishit flag starts a crash. The boxes are triggers in flight and become solid colliders
	/// once a crash begins.
	/// </summary>
	public HitDetect[] hitBoxList;
	public GameObject[] wheelList;
	public WheelCollider bw1;
	public WheelCollider bw2;
	public WheelCollider fw1;
	public WheelCollider fw2;
	public string ts_21 = "前进马达速度";
	public float fmoto = 15f;
	public string ts_23 = "后退马达速度";
	public float bmoto = 10f;
	
	/// <summary>
	/// Compared as exact strings. oldState keeps the value it had in Awake for Reset.
	/// </summary>
	public string state = "flight";
	/// <summary>
	/// A shared countdown: the seconds of "destroying" before the explosion, then a fresh 1 in
	/// "destroy". Landing sets it to 2 and DestroyPlane to 0.5, and whichever value is set is what
	/// the next crash waits.
	/// </summary>
	public float deatroyTime = 1f;
	
	/// <summary>
	/// A grace period after takeoff. While it is above 0, wheel contact neither lands nor crashes
	/// the plane.
	/// </summary>
	private float startFlyTime =0f;
	
	public FallDetectCtrl fallDtectCube;
	public FlyUICtrl uiCamera;
	public AudioSource flySound;
	public AudioSource music;
	public AudioSource warning;

	public bool isgfing = false;
	public ParticleSystem gfpar;
	public float gf =0;
	public float gftime = 1;//可滑行时间
	private GameObject water;
	
	/// <summary>
	/// x holds the stick's vertical input and y its scaled or raw horizontal input. Branches that
	/// test exactly 1, -1 or 0 skip partial stick values.
	/// </summary>
	public Vector2 dirVector = new Vector2(0,0);
	
	private Vector3 oldRotation;
	private Vector3 oldScale;
	private Vector3 oldPosition;
	private string oldState;
	private int flypoinnumber = 1;
	
	void Awake(){
		
		isgfing = false;
		gfpar.Stop ();
		
		oldScale = transform.localScale;	
		oldPosition = transform.position;
		oldRotation = transform.rotation.eulerAngles;
		oldState = state;
		gf = gftime;
		
		gameObject.name = "GamePlane";
		
		// Moves the joystick under the plane's parent so it no longer follows the plane.
		joy.gameObject.transform.parent = gameObject.transform.parent;
		joy.gameObject.transform.position = new Vector3 (0.1f,0.1f,0);
		
		// Needs the GamePrafeb/a_FlyUICamera resource. Its FlyUICtrl supplies barState, the shot
		// button and the view switching used in Update.
		GameObject ObjUiCamera = (GameObject) Instantiate(Resources.Load("GamePrafeb/a_FlyUICamera"),new Vector3(0,-1000,0),Quaternion.Euler(new Vector3(0,0,0)));
		ObjUiCamera.name = "a_FlyUICamera";
		uiCamera = ObjUiCamera.GetComponent<FlyUICtrl>();
		uiCamera.istest = false;

		GameData.isStop = false;
		GameMissonTarget.pitch = 1;
		
		// Every wheel starts braked. LandingCtrl later changes only the front wheels' brakes.
		bw1.brakeTorque = 1000;
		bw2.brakeTorque = 1000;
		
		fw1.brakeTorque = 1000;
		fw2.brakeTorque = 1000;
		if(GameData.isMusicOn){
			music.Play();
		}
		
	}
	
	/// <summary>
	/// Puts the plane back in its Awake pose and state. It reattaches the camera, zeroes speeds and
	/// lean, rearms the hit boxes as triggers, restores the scale the explosion set to zero, and
	/// unfreezes physics.
	/// </summary>
	public void Reset(){
		ThirdCamera.gameObject.transform.parent = this.transform;
		flyYangleSpeed = 0;
		bodyxangle = 0;
		bodyzangle = 0;
		rigidbody.constraints = RigidbodyConstraints.None;
		body.transform.localRotation = Quaternion.Euler (new Vector3(0,0,0));
		planebody.transform.localRotation = Quaternion.Euler (new Vector3(0,0,0));
		flySpeed = 0;
		
		transform.localScale = oldScale;	
		transform.position = oldPosition;
		transform.rotation = Quaternion.Euler(oldRotation);
		ThirdCamera.transform.position = transform.position;
		// Leaves first-person view if it is on, as every crash path does.
		if(ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
			uiCamera.ChangeView();
		}
		
		state = oldState;
		deatroyTime = 1;
		
		for(int i = 0;i < hitBoxList.Length;i++){
			hitBoxList[i].ishit = false;
			hitBoxList[i].collider.isTrigger = true;
		}
		
		// The crash fire effect is found by the name "firingEffect", which must match the name
		// given where it is spawned.
		if(GameObject.Find("firingEffect")){
			DestroyObject(GameObject.Find("firingEffect"));
		}
		
		fallSpeed = 0;
		rigidbody.isKinematic = false;
		
		planeExpEffect.GetComponent<ParticleSystem>().Clear();
	}
	
	// Use this for initialization
	void Start () {
		// Update compares the plane's height against this object's height.
		if(GameObject.Find("Water")){
			water = GameObject.Find("Water");
		}
		rigidbody.centerOfMass = new Vector3(0,-1,0);
		if(GameData.isSoundOn){
			flySound.Play();
		}
	}
	
	/// <summary>
	/// barState.y 1 raises fallSpeed toward upSpeedMax and flySpeed toward their caps, -1 lowers
	/// them, and 0 eases fallSpeed back to zero. With fallAccelerated 10, the climb rate goes from
	/// 0 to 10 in 1 s, and a dive reaches -30 in 3 s.
	/// </summary>
	void CtrlDeal(){
		
		if(uiCamera.barState.y == 1){
			fallSpeed += Time.deltaTime * fallAccelerated;
			if(fallSpeed > upSpeedMax){
				fallSpeed = upSpeedMax;
			}
			
			flySpeed += Time.deltaTime * flyASpeed;
			if(flySpeed > flySpeedMax){
				flySpeed = flySpeedMax;
			}
			
		}
		
		if(uiCamera.barState.y == -1){
			fallSpeed -= Time.deltaTime * fallAccelerated;
			if(fallSpeed < downSpeedMax){
				fallSpeed = downSpeedMax;
			}
			
			flySpeed -= Time.deltaTime * flyASpeed;
			if(flySpeed < flySpeedMin){
				flySpeed = flySpeedMin;
			}
		}
		if(uiCamera.barState.y == 0){
			if(fallSpeed > 0){
				fallSpeed -=  Time.deltaTime * fallAccelerated;
			}
			if(fallSpeed < 0){
				fallSpeed +=  Time.deltaTime * fallAccelerated;
			}
		}
		
		dirVector.x = joy.position.y;
		dirVector.y = -flyXangleSpeed * joy.position.x;

	}
	
	/// <summary>
	/// On the ground, throttle up drives the front wheels forward with the brakes off, down
	/// reverses the motor, and neutral cuts the motor and applies a light brake of 10.
	/// </summary>
	void LandingCtrl(){
		
		if(uiCamera.barState.y == 1){
			flySpeed += flyASpeed * Time.deltaTime;
			
			fw1.motorTorque = fmoto;
			fw2.motorTorque = fmoto;
			
			fw1.brakeTorque = 0;
			fw2.brakeTorque = 0;
		}
		
		if(uiCamera.barState.y == -1){
			
			// Velocity more than 90 degrees from the nose means the plane is rolling backwards,
			// and that speed is capped at 9.
			if(Mathf.Abs(Vector3.Angle(rigidbody.velocity,transform.forward)) > 90f){
				if(rigidbody.velocity.magnitude > 9f){
					rigidbody.velocity = rigidbody.velocity.normalized * 9;
				}
			}
			
			fw1.motorTorque = -bmoto;
			fw2.motorTorque = -bmoto;
			
			fw1.brakeTorque = 0;
			fw2.brakeTorque = 0;
			
		}
		if(uiCamera.barState.y == 0){
			fw1.motorTorque = 0;
			fw2.motorTorque = 0;
			
			fw1.brakeTorque = 10;
			fw2.brakeTorque = 10;
		}
		
		// This value is not scaled here, so steering reacts only to a stick at exactly full left
		// or full right.
		dirVector.y = -joy.position.x;
		
		// Below speed 200 the front wheels turn at landAngleSpeed degrees per second up to
		// nowMaxAngle. Otherwise, or with the stick centred, they ease back. Only fw1's angle is
		// checked, and fw2 takes the same steps.
		if(rigidbody.velocity.magnitude < 200){
			if(dirVector.y == -1){
				fw2.steerAngle += landAngleSpeed * Time.deltaTime;
				fw1.steerAngle += landAngleSpeed * Time.deltaTime;
				if(fw1.steerAngle >= nowMaxAngle){
					fw1.steerAngle = nowMaxAngle;
					fw2.steerAngle = nowMaxAngle;
				}
			}
			
			if(dirVector.y == 1){
				fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
				fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
				if(fw1.steerAngle <= -nowMaxAngle){
					fw1.steerAngle = -nowMaxAngle;
					fw2.steerAngle = -nowMaxAngle;
				}
			}
			
			if(dirVector.y == 0){
				if(fw1.steerAngle > 0){
					fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
					fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
				}
				if(fw1.steerAngle < 0){
					fw2.steerAngle += landAngleSpeed * Time.deltaTime;
					fw1.steerAngle += landAngleSpeed * Time.deltaTime;
				}
			}
		}else{
			if(fw1.steerAngle > 0){
				fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
				fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
			}
			if(fw1.steerAngle < 0){
				fw2.steerAngle += landAngleSpeed * Time.deltaTime;
				fw1.steerAngle += landAngleSpeed * Time.deltaTime;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision){

	}
	
	/// <summary>
	/// Makes the hit boxes solid so the wreck collides physically.
	/// </summary>
	void ChangeHitBoxToCollider(){
		for(int i = 0;i < hitBoxList.Length;i++){
			hitBoxList[i].gameObject.collider.isTrigger = false;
		}
	}
	void ChangeColliderToHitBox(){
		for(int i = 0;i < hitBoxList.Length;i++){
			hitBoxList[i].gameObject.collider.isTrigger = true;
		}
		
	}

    public void Stop()
    {
        rigidbody.isKinematic = true;
        flySound.Stop();
    }

    public void Run()
    {
        rigidbody.isKinematic = false;
        if (GameData.isSoundOn)
        {
            flySound.Play();
        }
    }

	// Update is called once per frame
	void Update () {

        // The global pause skips all of Update. FixedUpdate has no such check.
        if (GameData.isStop)
        {
            return;
        }

		// With nothing within 30 units below and a mission target of "fire", the wheels grow to
		// full size at 5 per second; otherwise they shrink to 0. A full change takes 0.2 s, and
		// a_Mission must exist.
		bool hit1 = Physics.Raycast(transform.position,-Vector3.up,30);
		
		for(int i = 0;i <wheelList.Length;i++){
			
			
			if(!hit1 && GameObject.Find("a_Mission").GetComponent<MissionCtrl>().nowTarget.targetName == "fire"){
				if(wheelList[i].transform.localScale.y < 1){
					wheelList[i].transform.localScale = new Vector3(wheelList[i].transform.localScale.y + Time.deltaTime * 5,wheelList[i].transform.localScale.y + Time.deltaTime * 5,1);
				}else{
					wheelList[i].transform.localScale = new Vector3(1,1,1);
				}
			}else{
				if(wheelList[i].transform.localScale.y > 0){
					
					wheelList[i].transform.localScale = new Vector3(wheelList[i].transform.localScale.y - Time.deltaTime * 5,wheelList[i].transform.localScale.y - Time.deltaTime * 5,1);
					
				}else{
					wheelList[i].transform.localScale = new Vector3(0,0,1);
					
				}
			}
			
		}
		
		// The shot button shows only above height 30 in a "fire" mission. Hiding it also stops the
		// gf effect.
		if(this.transform.position.y > 30f && GameObject.Find("a_Mission").GetComponent<MissionCtrl>().nowTarget.targetName == "fire"){
			uiCamera.shotButton.transform.localScale = new Vector3(1,1,1);
		}else{
			uiCamera.shotButton.transform.localScale = new Vector3(0,0,0);
			if(isgfing){
				isgfing = false;
				gfpar.Stop ();
			}
		}
		
		if (state != "destroy" && GameData.isSoundOn) {
			// For example, flySpeed 30 over flySpeedMax 60 gives a pitch of 0.5. At speed 10 or
			// less the engine and warning sounds stop.
			this.flySound.pitch = flySpeed / flySpeedMax;
			
			if(flySpeed > 10){

				if(!flySound.isPlaying){
					flySound.Play();
				}
			}else{
				if(flySound.isPlaying){
					flySound.Stop();
					warning.Stop();
				}
			}
		}
		
		if(state == "flight"){
			
			if(startFlyTime > 0){
				startFlyTime = startFlyTime - Time.deltaTime;
			}
			//旋转
			if(dirVector.x == 1){
				// With flySpeedAccelerated 10, going from rest to flySpeedMax 60 takes 6 s. A
				// centred stick decays the speed at the same rate.
				flyYangleSpeed += Time.deltaTime * flySpeedAccelerated; 
				if(Mathf.Abs(flyYangleSpeed) > flySpeedMax){
					flyYangleSpeed = flySpeedMax;
				}
			}
			if(dirVector.x == -1){
				flyYangleSpeed -= Time.deltaTime * flySpeedAccelerated;
				if(Mathf.Abs(flyYangleSpeed) > flySpeedMax){
					flyYangleSpeed = -flySpeedMax;
				}
			}
			
			if(dirVector.x == 0){
				if(flyYangleSpeed > 0){
					flyYangleSpeed -= Time.deltaTime * flySpeedAccelerated; 
					
				}
				if(flyYangleSpeed < 0){
					flyYangleSpeed += Time.deltaTime * flySpeedAccelerated;  
					
				}
			}
			
			// Forward motion follows the nose at flyYangleSpeed, and vertical motion comes only
			// from fallSpeed.
			rigidbody.velocity = transform.forward * flyYangleSpeed;
			Vector3 tempV3 = rigidbody.velocity;
			tempV3.y = fallSpeed;
			rigidbody.velocity = tempV3;
			tempV3 = this.transform.position;
			if(tempV3.y > 1500){
				tempV3.y = 1500;
				this.transform.position = tempV3;
			}
			
			
			// This runs after the velocity is written, so new input takes effect on the next
			// frame.
			CtrlDeal();
			
			bool isHit;
			Vector3 temp;
			IsHitSomeThing(out isHit,out temp);
			// The fire is named "firingEffect" so the destroying branch and Reset can find it. The
			// crash then leaves first-person view and makes the hit boxes solid.
			if(isHit){
					
				GameObject temp2 = (GameObject)Instantiate(fireEffect);
				temp2.name = "firingEffect";
				temp2.transform.position = temp;
				temp2.transform.parent = this.transform;
				state = "destroying";
				
				if(ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
					uiCamera.ChangeView();
				}
				
				SoundEffect.PlayEffect("ps_hit",1,1);
				ChangeHitBoxToCollider();
			}
			
			
			
			//plane body 
			if(dirVector.x == 0){
				// With no pitch input, roll eases to 0 and yaw lean to plus or minus 20. With
				// pitch input, roll takes the turn lean instead. Each Lerp closes 2·deltaTime of
				// the gap, for example 0.64 degrees of a 20-degree gap in a 0.016 s frame.
				bodyzangle = Mathf.Lerp(bodyzangle, 0, 2 * Time.deltaTime);
				if(dirVector.y > 0){
					bodyyangle = Mathf.Lerp(bodyyangle, 20, 2 * Time.deltaTime);
				}else if(dirVector.y < 0){
					bodyyangle = Mathf.Lerp(bodyyangle, -20, 2 * Time.deltaTime);
				}else{
					bodyyangle = Mathf.Lerp(bodyyangle, 0, 2 * Time.deltaTime);
				}
			}else{
				if(dirVector.y > 0){
					bodyzangle = Mathf.Lerp(bodyzangle, 20, 2 * Time.deltaTime);
				}else if(dirVector.y < 0){
					bodyzangle = Mathf.Lerp(bodyzangle, -20, 2 * Time.deltaTime);
				}else{
					bodyzangle = Mathf.Lerp(bodyzangle, 0, 2 * Time.deltaTime);
				}
				bodyyangle = Mathf.Lerp(bodyyangle, 0, 2 * Time.deltaTime);
			}
			
			if(dirVector.x > 0){
				bodyxangle = Mathf.Lerp(bodyxangle, 20, 2 * Time.deltaTime);
			}else if(dirVector.x < 0){
				bodyxangle = Mathf.Lerp(bodyxangle, -20, 2 * Time.deltaTime);
			}else{
				bodyxangle = Mathf.Lerp(bodyxangle, 0, 2 * Time.deltaTime);
			}
			
			body.transform.localRotation = Quaternion.Euler(bodyxangle,-bodyyangle,bodyzangle);
			
		}
		
		
		// With flySpeed held at 30, the body spins 390 degrees per second about y and 150 about z.
		// The camera is detached once and stops following.
		if(state == "destroying"){
			
			flySpeed = 30f;
			if(ThirdCamera.gameObject.transform.parent == this.transform){
				ThirdCamera.gameObject.transform.parent = this.transform.parent;
			}
			
			planebody.transform.Rotate(0,flySpeed*13f*Time.deltaTime,flySpeed*5f*Time.deltaTime);
			
			rigidbody.constraints = RigidbodyConstraints.None;
			deatroyTime -= Time.deltaTime;
			// When the countdown ends, the fire gives way to the explosion, the plane shrinks to
			// zero scale and freezes, and "destroy" starts with a fresh 1 s.
			if(deatroyTime <= 0){
				DestroyObject(GameObject.Find("firingEffect"));
				SoundEffect.PlayEffect("ps_Explo",1f,1f);
				planeExpEffect.GetComponent<ParticleSystem>().Play();
				transform.localScale = new Vector3(0,0,0);
				
				rigidbody.isKinematic = true;
				flySound.Stop();
				deatroyTime = 1;
				state = "destroy";
			}
			
		}
		
		if(state == "destroy"){
			deatroyTime -= Time.deltaTime;
			if(deatroyTime <= 0){
				deatroyTime = 0;
				
			}
		}
		
		
		if(state == "landing"){

			LandingCtrl();

			// For example, maxAngle 30, flySpeedMax 60 and speed 30 give a steering limit of 15
			// degrees. At flySpeedMax or faster the limit is 0.
			nowMaxAngle = maxAngle * Mathf.Clamp01(1 - rigidbody.velocity.magnitude / flySpeedMax);
			
			// Without throttle up, flySpeed drops at flyASpeed per second. At zero, the pitch
			// speed and lean are cleared as well.
			if(uiCamera.barState.y != 1){
				if(flySpeed > 0){
					flySpeed -= Time.deltaTime * flyASpeed;
				}else{
					flySpeed = 0;
					flyYangleSpeed = 0;
					bodyxangle = 0;
					bodyzangle = 0;
				}
			}
			
			// On takeoff the plane gets a 1 s grace period and a zero climb rate, and its rotation
			// about X and Z is frozen.
			if(flySpeed >= flySpeedMax){
				state = "flight";
				fallSpeed = 0;
				startFlyTime = 1;
				rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			}
			
			bool isHit;
			Vector3 temp;
			IsHitSomeThing(out isHit,out temp);
			if(isHit){
				
				GameObject temp2 = (GameObject)Instantiate(fireEffect);
				temp2.name = "firingEffect";
				temp2.transform.position = temp;
				temp2.transform.parent = this.transform;
				state = "destroying";
				
				if(ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
					uiCamera.ChangeView();
				}
				
				SoundEffect.PlayEffect("ps_hit",1,1);
				ChangeHitBoxToCollider();
			}
			
		}
		

		// Back-wheel contact is checked first, so when both wheel pairs touch in the same frame
		// the plane lands and the front-wheel crash check is skipped. After landing, deatroyTime
		// stays 2, so a hit-box crash while landing waits 2 s.
		if(bw1.isGrounded || bw2.isGrounded){
			if(state == "flight" && startFlyTime <=0 ){
				state = "landing";
				deatroyTime = 2;
				rigidbody.constraints = RigidbodyConstraints.None;
			}
		}
		
		// Front wheels touching ground in flight count as a crash, with the fire placed at the
		// plane's origin.
		if(fw1.isGrounded || fw2.isGrounded){
			if(state == "flight"  && startFlyTime <= 0){
				GameObject temp2 = (GameObject)Instantiate(fireEffect);
				temp2.name = "firingEffect";
				temp2.transform.parent = this.transform;
				temp2.transform.localPosition = new Vector3(0,0,0);
				state = "destroying";
				
				if(ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
					uiCamera.ChangeView();
				}
				
				SoundEffect.PlayEffect("ps_hit",1,1);
				ChangeHitBoxToCollider();
			}
		}
		
		// Only a wreck still under physics, one that went into the water, is frozen 30 units below
		// the surface.
		if(state == "destroy" && !rigidbody.isKinematic){
			if(this.transform.position.y < water.transform.position.y - 30){
				rigidbody.isKinematic = true;
			}
			
		}
		
		// Dropping below the water ends any state except "destroy" at once, with a splash at the
		// surface and no explosion. This also cuts short a "destroying" countdown.
		if(transform.position.y < water.transform.position.y && state != "destroy"){
			
			GameObject temp = (GameObject)Instantiate(waterEffect);
			state = "destroy";
			
			SoundEffect.PlayEffect("ps_Water",1,1);
			if(ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
				uiCamera.ChangeView();
			}
			ThirdCamera.gameObject.transform.parent = transform.parent;
			flySound.Stop();
			
			temp.transform.position = new Vector3(transform.position.x , water.transform.position.y,transform.position.z);
		}
		
		if(transform.position.y > 150){
			if(flyEffect.isStop){
				flyEffect.ShowEffect();
			}
		}else{
			if(!flyEffect.isStop){
				flyEffect.stopEffect();		
			}
		}
	}
	/// <summary>
	/// isHit when a box of hitBoxList has ishit; point is that box's position.
	/// </summary>
	void IsHitSomeThing(out bool isHit,out Vector3 point){
		// When no box is flagged these defaults stay. Otherwise the first flagged box in list
		// order sets the point.
		isHit = false;
		point = transform.position;
		for(int i = 0;i < hitBoxList.Length;i++){
			if(hitBoxList[i].ishit){
				isHit = true;
				point = hitBoxList[i].transform.position;
				return;
			}
		}
	}
	public GameObject dan;
	public FireCube firecube;
	/// <summary>
	/// Fires only when there is a target. The missile flies straight at speed 600 to where the
	/// target is at the moment of firing, facing the target, and receives FlyOver when it arrives.
	/// </summary>
	public void Shot (){
		if(firecube.haveTarget){
			GameObject temp = (GameObject)Instantiate(dan); 
			temp.GetComponent<Dan>().target = firecube.target;
			temp.transform.position = this.transform.position;
			temp.transform.rotation = this.transform.rotation;
			iTween.MoveTo(temp,iTween.Hash("position",(firecube.target.transform.position),"speed",600,"easetype",iTween.EaseType.linear,"looktarget",firecube.target.transform,"oncomplete","FlyOver"));
			SoundEffect.PlayEffect("ps_Rocket",1,1);
		}
	}
	/// <summary>
	/// The particles start only while gf is above 0. GfStop and a hidden shot button both end them.
	/// </summary>
	public void GfStart(){
		
		if(gf>0){
			gfpar.Play();
			isgfing = true;
		}
		
	}
	public void GfStop(){	
		gfpar.Stop ();
		isgfing = false;
	}
	
	/// <summary>
	/// Flags the first hit box so the next flight or landing update crashes, with a 0.5 s
	/// countdown. hitBoxList must not be empty.
	/// </summary>
	public void DestroyPlane(){
		hitBoxList[0].ishit = true;
		deatroyTime = 0.5f;
	}
	
	
	/// <summary>
	/// For example, stick x 1 with flyXangleSpeed 50 gives dirVector.y of -50, which becomes a
	/// torque of 50 about the local y axis.
	/// </summary>
	void FixedUpdate(){
		if(state == "flight"){
			rigidbody.AddRelativeTorque(0,-dirVector.y,0);
		}
	}
	
	
}
