/*
 * Flies a Rigidbody airplane each physics step from a GameController's throttle, elevator, aileron
 * and rudder values. It turns the control surface objects and adds engine, drag, stabilizing and
 * control forces; when any wheel collider is grounded it also adds braking, cornering and
 * steering. It sets the engine and DefPonpon sound levels, smoke emission and propeller spin from
 * a smoothed throttle. A water hit or a DestructiveCollider hit clears _CanFly, starts the sink or
 * crash effects and sets the public _Crashed flag a second later by coroutine. After that the
 * plane only sinks or coasts until RestartPlane returns it to the pose saved in Start and clears
 * the crash, sink and damage flags.
 */
using UnityEngine;
using System.Collections;

public class ControlAirplane : MonoBehaviour
{

	//
	//		Control Airplane
	//

	public float		DefBrakeDrag = 3;
	/// <summary>
	/// While true, FixedUpdate reads the controls and flies the plane; ApplyOutOfSignal,
	/// ApplyDamage and ApplyWater clear it, and only RestartPlane sets it again.
	/// </summary>
	private bool		_CanFly = true;		// Add for Potato

	public GameObject	DefPonpon;
	public GameObject	DefSmoke;
	
	public Transform	Propeller;

	public GameObject	AileronLeft;
	public GameObject	AileronRight;
	public GameObject	Rudder;
	public GameObject	Elevator;
	
	public GameObject	GearLeft;
	public GameObject	GearRight;
	public GameObject	GearRear;

	public GameObject	controlCamera;

	// Default Air Control
	public float		DefMass = 3.0f;
	public float		DefEngineForce = 17.0f;

	/// <summary>
	/// Scaled by 0.01 and added to the elevator input each step, so the default -30 moves the
	/// elevator's neutral to -0.3 of full travel.
	/// </summary>
	public float		DefElevatorCenterSetting = -30f;	// Added for Fine Tune of Potato

	public float		DefElevatorForce = 30.0f;
	public float		DefAileronsForce = 5.0f;
	public float		DefRudderForce = 10.0f;
	/// <summary>
	/// Per-axis drag in local space (x sideways, y up, z forward), multiplied by local velocity and
	/// by speed, so drag grows with the square of speed.
	/// </summary>
	public Vector3		DefDrag = new Vector3(1, 2, 0.05f);
	public Vector3		DefStabilizingDrag = new Vector3(0.1f, 0.1f, 0);

	// Default Ground Control
	public float		DefGroundBrakeAccel = 3.0f;
	public float		DefGroundCornerAccel = 3.0f;

	// CrashControl
	public bool			_Crashed = false;

	// OptionControl
	public bool			_isGear = false;

	//
	// PlaneControl

	private float		_throttleStatus = 0.0f;
	private float		_elevatorStatus = 0.0f;
	private float		_rudderStatus = 0.0f;
	private float		_aileronsStatus = 0.0f;
	/// <summary>
	/// Set to 1 minus throttle each flying step, so zero throttle means full braking; it raises
	/// forward drag in AirPhysics and scales the ground brake force.
	/// </summary>
	private float		_brakeStatus = 0.0f;
	/// <summary>
	/// Ground yaw turn in radians per fixed step, eased toward a target in GroundPhysics.
	/// </summary>
	private float		_steerVelo = 0.0f;

	private WheelCollider[]		_wheelInfo;
	private bool				_isOnGround = false;
	private Quaternion			_propOriginalRotation;
	
	/// <summary>
	/// Smoothed throttle that PlanePlay moves 10% of the way toward _throttleStatus per call; it
	/// drives both sound pitches, the smoke and the propeller speed.
	/// </summary>
	private float				_rpmPitch = 0.0f;
	private float				_propSpin = 0.0f;

	private Vector3				_InitialPosition;
	private Quaternion			_InitialRotation;
	private bool				_Sinked = false;
	private bool				_Damaged = false;

	private Color				_propColor;
	/// <summary>
	/// Accumulator for ground bumps in GroundPhysics; each time it reaches 0.5 an upward push is
	/// added and 0.5 is taken off.
	/// </summary>
	private float				_GroundDekoBoko = 0;

	// For CrashControl
	private float				CrashImpact = 0.0f;
	private GameObject			DestructPlane;
	/// <summary>
	/// Seconds left in which a kinematic, no longer flying plane keeps sinking; SetWater sets it to
	/// 3.
	/// </summary>
	private float				_SinkTime = 0;

	private GameManaging		gmanager;

	// For Option Control
	private GameController		gameController;
	private ControlGear			controlGearLeft;
	private ControlGear			controlGearRight;
	private ControlGear			controlGearRear;

	void Awake()
	{
		_Crashed = false;
		
	}


	void Start()
	{
		// gmanager stays null if no GameManager object exists.
		GameObject gMan = GameObject.Find("GameManager");
		if(gMan != null) {
			this.gmanager = gMan.GetComponent<GameManaging>();
		}

		GameObject gCon = GameObject.Find("GameControllers");
		// Without a GameControllers object the plane is only on display: made kinematic, muted,
		// smoke hidden, and Start returns before gear, pose and wheels are read, so FixedUpdate
		// exits on its null gameController.
		if(gCon == null) {
			// Setup for Project Window
			this.GetComponent<Rigidbody>().isKinematic = true;
			this.GetComponent<AudioSource>().volume = 0;
			DefPonpon.GetComponent<AudioSource>().volume = 0;
			ParticleRenderer tRender = DefSmoke.GetComponent<ParticleRenderer>();
			tRender.enabled = false;

			return;
		} else {
			this.gameController = gCon.GetComponent<GameController>();
		}

		// All three gears count as present when GearLeft is set; GearRight and GearRear are read
		// without checks of their own.
		if(GearLeft != null) {
			this._isGear = true;
			controlGearLeft = GearLeft.GetComponent<ControlGear>();
			controlGearRight = GearRight.GetComponent<ControlGear>();
			controlGearRear = GearRear.GetComponent<ControlGear>();
		}

		// Get Initial Position
		this._InitialPosition = this.transform.position;
		this._InitialRotation = this.transform.rotation;

		this.GetComponent<Rigidbody>().mass = DefMass;
		this.GetComponent<Rigidbody>().angularDrag = 10.5f;
		this.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;

		// Setup Engine Sound
		this.GetComponent<AudioSource>().volume = 0;
		this.GetComponent<AudioSource>().loop = true;
		// The engine sound loops from the start at zero volume, and PlanePlay sets its level from
		// the throttle.
		this.GetComponent<AudioSource>().Play();

		// Get Wheel Information
		this._wheelInfo = this.transform.GetComponentsInChildren<WheelCollider>();
		int numWheel = this._wheelInfo.Length;
		Debug.Log("num of wheels=" + numWheel);

		// Get Propeller Information
		if(Propeller != null) {
			// Kept so PlanePlay can apply the spin on top of the propeller's modeled orientation
			// each step.
			this._propOriginalRotation = Propeller.localRotation;
		}
	}

	void FixedUpdate()
	{
		//	Setup Key

		float	eletmp = 0.0f;
		float	ailetmp = 0.0f;
		float	rudtmp = 0.0f;
		float	thrtmp = 0.0f;

		if(gameController == null) {
			return;
		}

		//---------------------
		// Read Key 
		//
		thrtmp = gameController.Throttle();
		
		eletmp = gameController.Elevator();
		ailetmp = gameController.Aileron();
		rudtmp = gameController.Rudder();

		// The ground check runs before the forces, so AirPhysics and GroundPhysics both see this
		// step's _isOnGround.
		if(_CanFly) {
			//
			// Control Airplane

			// Check Wheel Grounded
			GroundCheck();
			
			// Read Input
			this._brakeStatus = 1.0f - thrtmp;
			this._throttleStatus = thrtmp;

			// 20130621 Add Start
			this._elevatorStatus = eletmp + this.DefElevatorCenterSetting * 0.01f;
			// 20130621 Add End

			this._aileronsStatus = ailetmp;
			this._rudderStatus = rudtmp;

			// Move Controller
			MoveAilerons();
			MoveElevators();
			MoveRudder();
			
			// Control Physics
			AirPhysics();
			
			// Ground forces come after the air forces; AirPhysics already skipped the aileron
			// torque and auto lean for this case.
			if(_isOnGround) {
				GroundPhysics();
			}
		} else {
			// Once flight stops the throttle falls by 10 per second and holds at 0, e.g. from 1 to
			// 0 in 0.1 s, which lowers pitch and volume in PlanePlay.
			this._throttleStatus -= 10.0f * Time.deltaTime;
			if(this._throttleStatus < 0) {
				this._throttleStatus = 0;
			}
			
			// A water hit makes the body kinematic, so it only sinks and plays sound; damage or
			// loss of signal leave it dynamic to coast under drag in InertiaPhysics.
			if(this.GetComponent<Rigidbody>().isKinematic) {
				if(_SinkTime > 0) {
					this._SinkTime -= Time.deltaTime;
					// Sinks 0.001 units per second while _SinkTime lasts, e.g. 0.003 units over
					// the 3 s that SetWater sets.
					this.transform.position = new Vector3(
	                	this.transform.position.x,
	                        this.transform.position.y - Time.deltaTime * 0.001f,
	                        this.transform.position.z);
				}
				PlanePlay();
			} else {
				InertiaPhysics();
			}
		}

		//
		// 圈外の場合 SendMessage
		//
		if(!SignalControl.isOnSignal()) {
			// Sent on every step while out of signal; ApplyOutOfSignal then stops flight.
			SendMessage("ApplyOutOfSignal");
		}
	}
	
	private void MoveAilerons()
	{
		// The ailerons deflect in opposite directions, 30 degrees each at input 1, keeping their y
		// and z angles.
		AileronLeft.transform.localEulerAngles = new Vector3(-30.0f * _aileronsStatus, AileronLeft.transform.localEulerAngles.y, AileronLeft.transform.localEulerAngles.z);
		AileronRight.transform.localEulerAngles = new Vector3(30.0f * _aileronsStatus, AileronRight.transform.localEulerAngles.y, AileronRight.transform.localEulerAngles.z);	
	}

	private void MoveElevators()
	{
		// The angle includes the centre offset, so with the default setting and zero input the
		// elevator sits at -30 × -0.3 = 9 degrees.
		Elevator.transform.localEulerAngles = new Vector3(-30.0f * _elevatorStatus, Elevator.transform.localEulerAngles.y, Elevator.transform.localEulerAngles.z);
	}
	
	private void MoveRudder()
	{
		Rudder.transform.localEulerAngles = new Vector3(Rudder.transform.localEulerAngles.x, -30.0f * _rudderStatus, Rudder.transform.localEulerAngles.z);	
	}

	//
	// 圈外の場合
	//
	private void ApplyOutOfSignal()
	{
		_CanFly = false;
	}

	private void SetupCamera()
	{
		Camera.main.transform.localRotation = Quaternion.identity;
		Camera.main.transform.localPosition = new Vector3(0, 4, -19);
		Camera.main.transform.parent = this.transform;
	}

	/// <summary>
	/// Returns the mouse offset from screen centre as a fraction of half the screen, from -1 at the
	/// left or bottom edge to 1 at the right or top; ax 0 is x, 1 is y, any other value gives 0.
	/// Example: x 960 on a 1280 wide screen gives (960 - 640) / 640 = 0.5.
	/// </summary>
	private float GetMousePositionRate(int ax)
	{
		float rate = 0;
		switch(ax) {
		case 0:
			float halfx = Screen.width / 2;
			rate = (Input.mousePosition.x - halfx) / halfx;
			break;
		case 1:
			float halfy = Screen.height / 2;
			rate = (Input.mousePosition.y - halfy) / halfy;
			break;
		}
		return rate;
	}

	/// <summary>
	/// Only linear velocity is zeroed; angular velocity and throttle are left as they are.
	/// </summary>
	void InitializePlane()
	{
		// Setup Controll
		_elevatorStatus = 0;
		_rudderStatus = 0;
		_aileronsStatus = 0;
		
		// Add Force
		this.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	/// <summary>
	/// Shows or hides only the child renderers tagged Plane.
	/// </summary>
	void SetMesh(bool flag)
	{
		MeshRenderer[] meshs = this.gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer tmesh in meshs) {
			if(tmesh.gameObject.tag == "Plane") {
				tmesh.enabled = flag;
			}
		}
	}

	void setWheels(bool flag)
	{
		foreach(WheelCollider col in this._wheelInfo) {
			col.enabled = flag ;
		}
	}

	public void RestartPlane()
	{
		// Made dynamic first because a water hit leaves the body kinematic.
		this.GetComponent<Rigidbody>().isKinematic = false;
		
		InitializePlane();
		
		this.transform.position = this._InitialPosition;
		this.transform.rotation = this._InitialRotation;
		
		// Disable OutOfSignal
		SignalControl._tooFar = false;
		// A crash or sinking less than a second ago must not mark the restarted plane crashed.
		StopAllCoroutines();
		this._Crashed = false;
		this._CanFly = true;

		this._Sinked = false;
		this._Damaged = false;

		setWheels(true);

		// For Option Control
		if(this._isGear){
			// Value 2 makes each ControlGear snap to identity and then switch to its opening
			// state.
			controlGearLeft.gearForce = 2;
			controlGearRight.gearForce = 2;
			controlGearRear.gearForce = 2;
		}
	}

	/// <summary>
	/// Starts the crash sound through the first Crashed component among the children, disables
	/// every wheel collider so the wreck no longer rolls on them, and keeps 20% of the velocity.
	/// </summary>
	void SetCrash()
	{
		Debug.Log("CrashImpact=" + CrashImpact);

		Crashed tCrashed = this.GetComponentInChildren<Crashed>();
		tCrashed.PlayCrashed();

		setWheels(false);

		this.GetComponent<Rigidbody>().velocity *= 0.2f;
	}

	void ApplyDamage()
	{
		_CanFly = false;
		_Damaged = true;
		SetCrash();
		StartCoroutine(waitApplyDamage());
	}
	
	IEnumerator waitApplyDamage()
	{
		yield return new WaitForSeconds(1.0f);
		
		_Crashed = true;
	}

	void SetWater()
	{
		WaterSinked twaterSinked = this.GetComponentInChildren<WaterSinked>();
		twaterSinked.PlaySinked();
		twaterSinked.StartWaterSplash(this.transform.position);

		// Three seconds of sinking in FixedUpdate.
		this._SinkTime = 3;
	}

	void ApplyWater()
	{
		_CanFly = false;
		_Sinked = true;
		SetWater();

		StartCoroutine(waitApplyWater());
	}

	IEnumerator waitApplyWater()
	{
		yield return new WaitForSeconds(1.0f);
		
		_Crashed = true;
	}

	void OnCollisionEnter(Collision collision)
	{
		foreach(ContactPoint contact in collision.contacts) {

			// Only the first matching contact acts, since each handled case breaks out of the
			// loop; water is checked before targets and damage.
			if(!this._Sinked && contact.otherCollider.tag == "Water") {
				// Sink Water
				this.GetComponent<Rigidbody>().isKinematic = true;
				
				// Drops the plane by half the length GameManaging reports, so it sits partly under
				// the surface at once.
				this.transform.position = new Vector3(
                	this.transform.position.x,
                        this.transform.position.y - this.gmanager.GetPlaneLength() * 0.5f,
                        this.transform.position.z);
				
				Debug.Log("********In the WATER!!");
				this.SendMessage("ApplyWater");
				break;
			}
			// For Weapon Tips
			if(contact.otherCollider.tag == "Target") {
				//
				// do Nothing
				// Because Manager Controler Destory Target
				//
				break;
			}

			// _Damaged keeps a wreck that hits again from crashing twice.
			if(!this._Damaged && contact.thisCollider.tag == "DestructiveCollider") {
				// Apply Plane Damage
				Debug.Log("other=" + contact.otherCollider.tag);
				// Contacts with another Plane-tagged collider do no damage.
				if( contact.otherCollider.tag != "Plane") {

					Debug.Log("#############ApplyDamage!!");
					// 1 when the contact normal points straight back along the plane, 0 when it is
					// sideways; SetCrash only logs it.
					CrashImpact = Vector3.Dot(contact.normal, -this.transform.forward);
					this.SendMessage("ApplyDamage");
					break;
				}
			}

			
		}
		
	}

	/// <summary>
	/// Grounded if any wheel collider touches; with no wheels it stays false.
	/// </summary>
	private void GroundCheck()
	{
		this._isOnGround = false;
		
		foreach(WheelCollider wheelc in this._wheelInfo) {
			if(wheelc.isGrounded) {
				this._isOnGround = true;
			}
		}
	}

	public bool IsGrounded
	{
		get {
			return this._isOnGround;
		}
	}

	private void GroundPhysics()
	{
		// Setup
		Vector3 currentv = this.GetComponent<Rigidbody>().velocity;
		Vector3 forward = this.transform.TransformDirection(Vector3.forward);
		
		// Forward direction and velocity flattened to the horizontal plane, so only ground-plane
		// motion is braked and steered.
		Vector3 forwardHorizon = Vector3.Normalize(new Vector3(forward.x, 0, forward.z));
		Vector3 velocityH = new Vector3(currentv.x, 0, currentv.z);
		
		//
		// Alglism
		//
		
		Vector3 brakeF = - velocityH.normalized * this._brakeStatus * this.GetComponent<Rigidbody>().mass * DefGroundBrakeAccel;

		// Nantoka..Hakasee~
		this._GroundDekoBoko += Time.deltaTime * Mathf.Floor(velocityH.magnitude * 2);
		// Example: at 1.3 units per second, Floor(2.6) = 2 adds 2 per second, so a push of DefMass
		// × 10 upward comes every 0.25 s; below 0.5 units per second there are none.
		if(_GroundDekoBoko >= 0.5f) {
			this._GroundDekoBoko -= 0.5f;
			this.GetComponent<Rigidbody>().AddForce(new Vector3(0, this.DefMass * 10, 0));
		}

		// for Steering
		forwardHorizon *= velocityH.magnitude;
		// signFB is 1 when rolling forward and -1 when rolling backward, and forwardHorizon
		// becomes a forward vector as long as the velocity in that direction.
		int signFB = (Vector3.Dot(velocityH, forwardHorizon) > 0.0f)? 1 : -1;
		forwardHorizon *= signFB;

		// Zero when rolling straight and growing with slip, e.g. 10 units per second exactly
		// sideways gives about 14.1.
		Vector3 verticalVelo = velocityH - forwardHorizon;
		float distanceCorner = verticalVelo.magnitude;
		float angleAccel = this.DefGroundCornerAccel;

		// The cornering acceleration is capped by the slip, so small slips get a matching small
		// correction.
		if(angleAccel > distanceCorner) {
			angleAccel = distanceCorner;
		}

		Vector3 CornerF = -verticalVelo.normalized * angleAccel * this.GetComponent<Rigidbody>().mass;



		// 1 when the slip reaches DefGroundCornerAccel and falling with the cube below it, e.g.
		// slip 1.5 of 3 gives 0.125; maxTheta then allows only 20% of the turn rate at full slip.
		float howSteer = Mathf.Pow(angleAccel / DefGroundCornerAccel, 3);


		// Apply Force
		this.GetComponent<Rigidbody>().AddForce(brakeF + CornerF);

		//
		// Steering
		//

		float speed = currentv.magnitude;
		
		// Equal to 16 at rest, 2.5 at 4.5 units per second and near 1 at high speed, so the turn
		// rate eases toward its target faster when slow.
		float speedFactor = 15.0f / (2.0f * speed + 1) + 1.0f;
		
		float maxTheta = 0.5f * Time.fixedDeltaTime * (1.0f - 0.8f * howSteer);
		
		// Speed itself below 1, speed to the power 0.1 above, so the target barely grows past 1;
		// 32 units per second gives about 1.41.
		var rp = (speed < 1.0f)? speed : Mathf.Pow(speed, 0.1f);
		
		float targetSteerVelo = signFB * (this._rudderStatus) * rp * 0.5f * Time.fixedDeltaTime;
		
		// A stopped plane does not turn in place.
		if(speed < 0.1) {
			targetSteerVelo = 0;
		}
		
		if(_steerVelo < targetSteerVelo) {
			_steerVelo += 0.02f * Time.fixedDeltaTime * speedFactor;
			
			if(_steerVelo > targetSteerVelo) {
				_steerVelo = targetSteerVelo;
			}
		} else {
			
			_steerVelo -= 0.02f * Time.fixedDeltaTime * speedFactor;
			
			if(_steerVelo < targetSteerVelo) {
				_steerVelo = targetSteerVelo;
			}
		}
		
		_steerVelo = Mathf.Clamp(_steerVelo, -maxTheta, maxTheta);

		// The rate is in radians and is converted to degrees for Rotate, which turns about the
		// plane's own up axis.
		transform.Rotate(Vector3.up * _steerVelo * Mathf.Rad2Deg);
	}

	//
	// Play Sound
	//
	private void PlanePlay()
	{
		// Basic Sound
		this._rpmPitch = Mathf.Lerp(this._rpmPitch, this._throttleStatus, 0.1f);
		
		// Engine pitch runs from 0.5 at idle to 1.5 at full throttle, volume from 0.3 to 1.3.
		this.GetComponent<AudioSource>().pitch = 1.0f * this._rpmPitch + 0.5f;
		this.GetComponent<AudioSource>().volume = 0.3f + this._throttleStatus;
		
		if(_Crashed && _throttleStatus > 0) {
			this.GetComponent<AudioSource>().volume = 0;		
		}

		// Once _Crashed is set, a second after the hit, the engine is silent.
		if(this._Crashed) {
			this.GetComponent<AudioSource>().volume = 0;
		}

		// Ponpon Sound
		DefPonpon.GetComponent<AudioSource>().pitch = 1.0f + 2.0f * this._rpmPitch;
		DefPonpon.GetComponent<AudioSource>().volume =
			0.5f - (DefPonpon.GetComponent<AudioSource>().pitch - 1.0f) * 0.5f;

		if(this._Crashed) {
			this.DefPonpon.GetComponent<AudioSource>().volume = 0;
		}

		// Air Movement
		int camera = gmanager.GetMainCamera();
		// Camera ids 2 and 3 damp both sounds; other views keep the full level.
		switch(camera) {
		case 2:	// Cockpit
			this.GetComponent<AudioSource>().volume *= 0.5f;
			DefPonpon.GetComponent<AudioSource>().volume *= 0.1f;
			break;
		case 3:	// Chase
			this.GetComponent<AudioSource>().volume *= 0.3f;
			DefPonpon.GetComponent<AudioSource>().volume *= 0.2f;
			break;
		}

		// Setup Smoke FX
		if(DefSmoke) {
			// Emission from 3 at idle to 63 at full.
			DefSmoke.GetComponent<ParticleEmitter>().minEmission = 3 + 60 * this._rpmPitch;
	        DefSmoke.GetComponent<ParticleEmitter>().maxEmission = 3 + 60 * this._rpmPitch;
		}

		// Setup Propeller
		if(this.Propeller != null) {
			// Degrees added per step, capped at 35; at 0.02 s per step the cap applies once
			// _rpmPitch passes about 0.05.
			var rotationMultiplier = Mathf.Clamp(Time.deltaTime * this._rpmPitch * 360 * 100, 0, 35);
			this._propSpin= Mathf.Repeat(this._propSpin + rotationMultiplier, 360);
			// The spin about local z is applied before the saved rotation.
			Propeller.localRotation = Quaternion.Euler(0,0, this._propSpin) * this._propOriginalRotation;
		}
	}


	//
	// APhysics
	//
	private void AirPhysics()
	{
		//
		// Classic Flight Simulator Logic
		//
		
		// Add Force
		this.GetComponent<Rigidbody>().AddForce(this.transform.forward * this.DefEngineForce * this._throttleStatus);
		
		// Setup Align X : 翼面方向の速度
		float AlignX = Vector3.Dot(this.GetComponent<Rigidbody>().velocity, this.transform.forward);
		// Control torques scale with the square of forward speed, so the surfaces do little when
		// slow; at 10 units per second the elevator torque is 100 × 30 × 0.01 = 30 per unit of
		// input.
		float sqrAlignX = AlignX * AlignX;
		
		Vector3 localVelocity = this.transform.InverseTransformDirection(this.GetComponent<Rigidbody>().velocity);

		// Airplane Flight Drag
		Vector3 localDrag = DefDrag + new Vector3(0, 0, DefBrakeDrag * this._brakeStatus);
		
		// Braking adds only to forward drag: at zero throttle the z factor is 0.05 + 3 = 3.05.
		Vector3 scaled = Vector3.Scale(localVelocity, localDrag);
		Vector3 localAirPlaneDrag = -scaled * this.GetComponent<Rigidbody>().velocity.magnitude;
		
		this.GetComponent<Rigidbody>().AddForce(this.transform.TransformDirection(localAirPlaneDrag));
		
		// Stabilizing Drag
		Vector3 localAirDrag = -Vector3.Scale(localVelocity, DefStabilizingDrag) * this.GetComponent<Rigidbody>().velocity.magnitude;
		
		// Equal and opposite forces 10 units behind and ahead of the body add no net push but turn
		// the nose toward the direction of travel.
		this.GetComponent<Rigidbody>().AddForceAtPosition(this.transform.TransformDirection(localAirDrag), this.transform.position - this.transform.forward * 10.0f);
		this.GetComponent<Rigidbody>().AddForceAtPosition(-this.transform.TransformDirection(localAirDrag), this.transform.position + this.transform.forward * 10.0f);
		
		
		
		// Elevator control
		this.GetComponent<Rigidbody>().AddTorque(this.transform.right * sqrAlignX * this.DefElevatorForce * 0.01f * this._elevatorStatus);
		
		// Aileron Control
		if(!_isOnGround){
			// Aileron Torque
			this.GetComponent<Rigidbody>().AddTorque(-this.transform.forward * sqrAlignX * DefAileronsForce * 0.003f * this._aileronsStatus);
			
			// Auto Lean
			Vector3 euler = - this.transform.localEulerAngles;
			// Rolls a fraction deltaTime × 0.3 of the way back to level each step, e.g. about 0.6%
			// of the bank at 0.02 s.
			float angleZ = Mathf.LerpAngle(0, euler.z, Time.deltaTime * 0.3f);
			this.GetComponent<Rigidbody>().MoveRotation(this.GetComponent<Rigidbody>().rotation * Quaternion.Euler(0, 0, angleZ));
		}
		
		
		// Rudder Control
		this.GetComponent<Rigidbody>().AddTorque(this.transform.up * sqrAlignX * this.DefRudderForce * 0.01f* this._rudderStatus);
		
		// Play Sound
		PlanePlay();

	}

	//
	// InertiaPisics : For Crashed Movement
	//
	private void InertiaPhysics()
	{
		// The same drag and stabilizing forces as AirPhysics, without engine, brake drag or
		// control torques, so the plane coasts.
		Vector3 localVelocity = this.transform.InverseTransformDirection(this.GetComponent<Rigidbody>().velocity);

		Vector3 localDrag = DefDrag;
		
		Vector3 scaled = Vector3.Scale(localVelocity, localDrag);
		Vector3 localAirPlaneDrag = -scaled * this.GetComponent<Rigidbody>().velocity.magnitude;

		this.GetComponent<Rigidbody>().AddForce(this.transform.TransformDirection(localAirPlaneDrag));
		
		// Stabilizing Drag
		Vector3 localAirDrag = -Vector3.Scale(localVelocity, DefStabilizingDrag) * this.GetComponent<Rigidbody>().velocity.magnitude;
		
		this.GetComponent<Rigidbody>().AddForceAtPosition(this.transform.TransformDirection(localAirDrag), this.transform.position - this.transform.forward * 10.0f);
		this.GetComponent<Rigidbody>().AddForceAtPosition(-this.transform.TransformDirection(localAirDrag), this.transform.position + this.transform.forward * 10.0f);

		PlanePlay();
	}



}
