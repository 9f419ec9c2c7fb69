/*
 * Sets up a flight scene: it places the chosen airplane on the ground, spawns the cameras,
 * indicators, lens flare, signal and joystick objects, and turns stick positions into flight
 * inputs. OnGUI draws the back, camera and gear buttons, plus retry buttons for a crash or lost
 * signal in game mode 0. It also briefly shows the name of a newly chosen camera. The spawned
 * plane is kept in a static field that SignalControl reads.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public GameObject CamerasObject;
	public GameObject IndicatorsObject;
	public GameObject JoysticksObject;
	public GameObject LenzflareObject;
	public GameObject SignalObject;
	public GUISkin gui;
	/// <summary>
	/// Set in Start before the signal object is spawned; SignalControl reads it every frame.
	/// </summary>
	public static GameObject _ptrPlane;	//small variable refering ptrPlane
	private GameManaging gmanager;
	private ControlAirplane controlAirplane;
	private ControlGear controlGearLeft;
	private ControlGear controlGearRight;
	private ControlGear controlGearRear;
	
	void Awake() {
		GameObject gmanagerObject = GameObject.Find("GameManager");
		// Without a GameManager object, the Initialize scene is loaded instead and gmanager is
		// left unset.
		if (!gmanagerObject) {
			Application.LoadLevel("Initialize");
			return;
		} else {
			gmanager = gmanagerObject.GetComponent<GameManaging>();
		}
	}
	
	void Start () {
		// Casts straight down from 1000 units above (5, 5) over up to 10000 units and puts the
		// plane 0.5 above the first hit. With no hit, the plane starts at height 1000.
		Vector3 position = new Vector3(5.0f, 1000.0f, 5.0f);
		Ray ray = new Ray(position, -Vector3.up );
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit, 10000 ) ){
			//Ground Height
			position = hit.point + new Vector3(0.0f, 0.5f, 0.0f);
			print("pos=" + position);	//debug var
        }
		
		//prepare
		_ptrPlane = (GameObject)Instantiate(gmanager.GetAirplaneObject(gmanager.GetAirplaneIndex()), position, Quaternion.AngleAxis(gmanager.GetInitialDirection(), Vector3.up));
		controlAirplane=_ptrPlane.GetComponent<ControlAirplane>();
		// Each gear may be absent, but OnGUI's gear button uses all three whenever _isGear is
		// true.
		if (controlAirplane.GearLeft) {
			controlGearLeft=controlAirplane.GearLeft.GetComponent<ControlGear>();
		}
		if (controlAirplane.GearRight) {
			controlGearRight=controlAirplane.GearRight.GetComponent<ControlGear>();
		}
		if (controlAirplane.GearRear) {
			controlGearRear=controlAirplane.GearRear.GetComponent<ControlGear>();
		}

		//instantiate camera etc
		Instantiate(CamerasObject, Vector3.zero, Quaternion.identity);
		Instantiate(IndicatorsObject, Vector3.zero, Quaternion.identity);
		Instantiate(LenzflareObject, Vector3.zero, Quaternion.identity);
		Instantiate(SignalObject, Vector3.zero, Quaternion.identity);
		
		//instantiate inputdevice object
		Instantiate(JoysticksObject, Vector3.zero, Quaternion.identity);
	}
	
	/// <summary>
	/// Both overloads apply a sign-preserving power curve. Power 1 returns the input unchanged.
	/// Power 1.5 turns 0.5 into about 0.354 and -0.5 into about -0.354, softening small
	/// deflections.
	/// </summary>
	float EncodeStick(float inp, int power){
		//power funktion at encode the controller
		return (Mathf.Sign(inp)*Mathf.Pow(Mathf.Abs(inp), power));
	}
	float EncodeStick(float inp, float power){
		//power funktion at encode the controller
		return (Mathf.Sign(inp)*Mathf.Pow(Mathf.Abs(inp), power));
	}
	/// <summary>
	/// Applies a dead zone with a squared ramp: inputs smaller than asobi give 0, and the rest is
	/// rescaled so that 1 still gives 1. Example with asobi 0.2: 0.6 gives (0.4 * 0.4) / (0.8 *
	/// 0.8) = 0.25.
	/// </summary>
	float ControlD(float inpData, float asobi){
		//give allowance at the asobi of the angle
		if (Mathf.Abs(inpData)<Mathf.Abs(asobi)) return 0.0f;
		return Mathf.Sign(inpData)*((Mathf.Abs(inpData)-asobi)*(Mathf.Abs(inpData)-asobi)/((1.0f-asobi)*(1.0f-asobi)));
	}

	/// <summary>
	/// Maps a stick's y from -1..1 to 0..1. Even controller modes read stick 1 and odd modes stick
	/// 0; Elevator always reads the other stick.
	/// </summary>
	public float Throttle(){
		//sendMessage from FlightParameter
		if (gmanager.GetControllerMode() % 2 == 0)
			return (EncodeStick(JoystickIO.StickPosition[1].y, 1)+1.0f)/2.0f;	//0.0~1.0
		else
			return (EncodeStick(JoystickIO.StickPosition[0].y, 1)+1.0f)/2.0f;	//0.0~1.0
	}

	public float Elevator(){	//left
		//sendMessage from FlightPhysics
		if (gmanager.GetControllerMode() % 2 == 0)
			return EncodeStick(JoystickIO.StickPosition[0].y, 1);
		else
			return EncodeStick(JoystickIO.StickPosition[1].y, 1);
	}

	/// <summary>
	/// Modes 0 and 1 put the rudder on stick 0 and the aileron on stick 1; modes 2 and higher swap
	/// them.
	/// </summary>
	public float Rudder(){	//left
		//sendMessage from FlightPhysics
		if (gmanager.GetControllerMode() < 2)
			return EncodeStick(JoystickIO.StickPosition[0].x, 1);
		else
			return EncodeStick(JoystickIO.StickPosition[1].x, 1);
	}

	/// <summary>
	/// Power 1.5 softens aileron response near the centre, unlike the linear rudder and elevator.
	/// </summary>
	public float Aileron(){	//right
		//sendMessage from FlightPhysics
		if (gmanager.GetControllerMode() < 2)
			return EncodeStick(JoystickIO.StickPosition[1].x, 1.5f);
		else
			return EncodeStick(JoystickIO.StickPosition[0].x, 1.5f);
	}
	
	void OnGUI () {
		GUI.skin = gui;
		if(gmanager.isTouchedButton(0, gmanager.GetExitButtonRect(), "", "Back")){
			Application.LoadLevel("SelectPlane");
		}
		
		//change camera position button
		if(gmanager.isTouchedButton(1, gmanager.PositionMaintainRatio2Pixel(0.0f, 0.0f, 0.06f, 0.06f), "", "Camera")){
			gmanager.NextMainCamera();
		}
		
		//change gear button
		if (controlAirplane._isGear) {
			// The left gear's gearForce stands for all three gears. When it is positive, the
			// GearDown button sets every gear to -1; otherwise the GearUp button sets them all to
			// 1.
			if(controlGearLeft.gearForce>0){	//enabled button
				if(gmanager.isTouchedButton(2, gmanager.PositionMaintainRatio2Pixel(0.0f, 0.1f, 0.06f, 0.06f), "", "GearDown")){
					controlGearLeft.gearForce=-1;
					controlGearRight.gearForce=-1;
					controlGearRear.gearForce=-1;
				}
			}else{	//!enabled button
				if(gmanager.isTouchedButton(3, gmanager.PositionMaintainRatio2Pixel(0.0f, 0.1f, 0.06f, 0.06f), "", "GearUp")){
					controlGearLeft.gearForce=1;
					controlGearRight.gearForce=1;
					controlGearRear.gearForce=1;
				}
			}
		}

		//draw perspectivecamera counter direction
		if (gmanager.GetSubwinCamera()==4)
			GUI.Label(gmanager.PositionMaintainRatio2Pixel(0.47f, 0.9f, 0.06f, 0.06f), "", "SubView");

		// Retry buttons appear only in game mode 0, and both the crash and lost-signal cases call
		// RestartPlane.
		if (controlAirplane._Crashed && gmanager.GameMode == 0) {
			if (GUI.Button(gmanager.PositionRatio2Pixel(0.4f, 0.6f, 0.2f, 0.1f), gmanager.GetText((int)GameManaging.TEXT.CRASHED))){
			//if button:Retry
				controlAirplane.RestartPlane();
			}
		}else{
			if(!SignalControl.isOnSignal() && (gmanager.GameMode == 0)){
				if(GUI.Button(gmanager.PositionRatio2Pixel(0.35f, 0.6f, 0.3f, 0.1f), gmanager.GetText((int)GameManaging.TEXT.OUTOFSIGNAL))){
					//if button:backtosignal
					controlAirplane.RestartPlane();
				}
			}
		}
		//draw cameratregistercamera
		if (gmanager.MainCameraChangedValue>0.0f) {
			// MainCameraChangedValue works as a countdown in seconds. While it is positive, the
			// camera name is drawn and the value drops by the frame time.
			string ChangedVal;
			// Camera indices outside 0 to 3 fall back to the CAMERA3 text.
			switch(gmanager.GetMainCamera()){
			  default:
				ChangedVal=gmanager.GetText((int)GameManaging.TEXT.CAMERA3);
				break;
			  case 0:
				ChangedVal=gmanager.GetText((int)GameManaging.TEXT.CAMERA0);
				break;
			  case 1:
				ChangedVal=gmanager.GetText((int)GameManaging.TEXT.CAMERA1);
				break;
			  case 2:
				ChangedVal=gmanager.GetText((int)GameManaging.TEXT.CAMERA2);
				break;
			  case 3:
				ChangedVal=gmanager.GetText((int)GameManaging.TEXT.CAMERA3);
				break;
			}
			GUI.Label(gmanager.PositionRatio2Pixel(0.4f, 0.5f, 0.2f, 0.1f), ChangedVal,
			          "cameraText");
			gmanager.MainCameraChangedValue-=Time.deltaTime;
			// Clamp with the value itself as the maximum only raises a negative result to 0, so
			// the countdown stops at zero.
			gmanager.MainCameraChangedValue=Mathf.Clamp(gmanager.MainCameraChangedValue, 0.0f, gmanager.MainCameraChangedValue);
		}
		//draw subcameratregistercamera
		if (gmanager.SubwinCameraChangedValue > 0.0f) {
			string ChangedVal;
			// Sub-window names come straight from the manager's SubwinName fields; indices outside
			// 0 to 3 show an empty label.
			switch(gmanager.GetSubwinCamera()){
			  default:
				ChangedVal="";
				break;
			  case 0:
				ChangedVal=gmanager.SubwinName0;
				break;
			  case 1:
				ChangedVal=gmanager.SubwinName1;
				break;
			  case 2:
				ChangedVal=gmanager.SubwinName2;
				break;
			  case 3:
				ChangedVal=gmanager.SubwinName3;
				break;
			}
			GUI.Label(gmanager.PositionRatio2Pixel(0.4f, 0.9f, 0.2f, 0.1f), ChangedVal,
			        "cameraText");
			gmanager.SubwinCameraChangedValue-=Time.deltaTime;
			gmanager.SubwinCameraChangedValue=Mathf.Clamp(gmanager.SubwinCameraChangedValue, 0.0f, gmanager.SubwinCameraChangedValue);
		}
	}
}
