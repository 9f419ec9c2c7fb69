/*
 * Gives one plane transform as the target to five camera objects and, from GameManaging's main
 * camera id, makes one the full-screen main camera and the other four small sub window cameras in
 * a fixed cyclic order, naming them through GameManaging texts. Only the sub window camera at
 * GameManaging's sub window index is enabled, and a touch inside the sub window rect moves to the
 * next one. Update rebuilds the layout whenever the main camera id changes. The static
 * wantedRotation offsets a rotation by the current elevator and rudder input.
 */
using UnityEngine;

public class ControlCamera : MonoBehaviour {
	
	// Camera Control
	public	GameObject	LookAtZoomCamera;
	public	GameObject	LookAtWideCamera;
	public	GameObject	CockpitCamera;
	public	GameObject	ChaseCamera;
	public	GameObject	ZoomCamera;

	// Sub Wndow
	private int		LensFlareLayer = (1 << 9);
	private int		PrevCameraID;
	/// <summary>
	/// Viewport rect 40% in from the left at the bottom, 20% of the width and the height.
	/// </summary>
	private Rect	SubWinRect = new Rect(0.4f, 0, 0.2f, 0.2f);
	/// <summary>
	/// Filled by InitializeSubCamera at indices 0 to 3 only.
	/// </summary>
	private Camera[]	SubWinCameras = new Camera[5];

	private GameManaging	gmanager;

	/// <summary>
	/// Static so wantedRotation can read it; any instance's Start sets it.
	/// </summary>
	private static GameController gameController;

	// Use this for initialization
	void Start () {

		// Get GameManaging
		this.gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();

		// Get GameController
		gameController = GameObject.Find("GameControllers").GetComponent<GameController>();

		// Setup LenseFlare Layer
		LensFlareLayer = ~LensFlareLayer;

		// Targets are set once here, from the plane GameController holds.
		InitializeAllCameraTarget(GameController._ptrPlane.transform);

		// Stored so Update rebuilds the layout only when the id changes.
		this.PrevCameraID = this.gmanager.GetMainCamera();
		SetupAllCameraView();

		SetupSubCamera();
	}

	private void SetupSubCamera()
	{
		// A sub window index outside 0 to 3 leaves all four sub cameras disabled.
		int subcam = this.gmanager.GetSubwinCamera();
		for(int i = 0; i < 4; ++i) {
			if(i == subcam) {
				SubWinCameras[i].enabled = true;
			} else {
				SubWinCameras[i].enabled = false;
			}
		}
	}


	private void InitializeAllCameraTarget(Transform trans)
	{
		CameraLookAt LookAtWideCameraLook = this.LookAtWideCamera.GetComponent<CameraLookAt>();
		LookAtWideCameraLook.target = trans;

		CameraLookAt LookAtZoomCameraLook = this.LookAtZoomCamera.GetComponent<CameraLookAt>();
		LookAtZoomCameraLook.target = trans;
		
		CameraCockpit CockpitCameraLook = this.CockpitCamera.GetComponent<CameraCockpit>();
		CockpitCameraLook.target = trans;
		
		CameraChase ChaseCameraLook = this.ChaseCamera.GetComponent<CameraChase>();
		ChaseCameraLook.target = trans;
		this.ChaseCamera.transform.position = trans.position;
		
		CameraLookAt ZoomCameraLook = this.ZoomCamera.GetComponent<CameraLookAt>();
		ZoomCameraLook.target = trans;
	}

	private void SetupAllCameraView()
	{
		// Setup SubWindow
		switch(this.gmanager.GetMainCamera()) {
		case 0:	// LookAtZoom
			InitializeCameras(LookAtZoomCamera, LookAtWideCamera, CockpitCamera, ChaseCamera, ZoomCamera);
			// SubwinName0..3 name the sub window cameras, the arguments after the main camera.
			this.gmanager.SubwinName0 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA1);
			this.gmanager.SubwinName1 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA2);
			this.gmanager.SubwinName2 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA3);
			this.gmanager.SubwinName3 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA4);
			break;
		case 1:	// LookAtWide
			InitializeCameras(LookAtWideCamera, CockpitCamera, ChaseCamera, ZoomCamera, LookAtZoomCamera);
			this.gmanager.SubwinName0 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA2);
			this.gmanager.SubwinName1 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA3);
			this.gmanager.SubwinName2 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA4);
			this.gmanager.SubwinName3 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA0);
			break;
		case 2:	// Cockpit
			InitializeCameras(CockpitCamera, ChaseCamera, ZoomCamera, LookAtZoomCamera, LookAtWideCamera);
			this.gmanager.SubwinName0 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA3);
			this.gmanager.SubwinName1 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA4);
			this.gmanager.SubwinName2 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA0);
			this.gmanager.SubwinName3 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA1);
			break;
		default:	//Chase
			InitializeCameras(ChaseCamera, ZoomCamera, LookAtZoomCamera, LookAtWideCamera, CockpitCamera);
			this.gmanager.SubwinName0 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA4);
			this.gmanager.SubwinName1 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA0);
			this.gmanager.SubwinName2 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA1);
			this.gmanager.SubwinName3 = this.gmanager.GetText((int)GameManaging.TEXT.CAMERA2);
			break;
		}
	}

	/// <summary>
	/// The main camera gets the full viewport, depth 0, the audio listener and the MainCamera tag,
	/// and the lens flare is attached to it after the four sub cameras are set.
	/// </summary>
	void InitializeCameras(GameObject cam, GameObject sub1, GameObject sub2, GameObject sub3, GameObject sub4) {
		cam.GetComponent<Camera>().enabled = true;
		cam.GetComponent<AudioListener>().enabled = true;
		cam.GetComponent<GUILayer>().enabled = true;
		cam.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
		cam.GetComponent<Camera>().depth = 0;
		cam.tag = "MainCamera";

		// Adds layer 9 back (LensFlareLayer holds every other layer), which a sub window took away.
		cam.GetComponent<Camera>().cullingMask |= ~LensFlareLayer;

		InitializeSubCamera(0, sub1);
		InitializeSubCamera(1, sub2);
		InitializeSubCamera(2, sub3);
		InitializeSubCamera(3, sub4);

		this.gmanager.SetLensFlareDirection();
		this.gmanager.AttachCamera2LensFlare(cam.GetComponent<Camera>());
	}

	void InitializeSubCamera(int index, GameObject cam) {
		cam.GetComponent<Camera>().enabled = false;
		cam.GetComponent<AudioListener>().enabled = false;
		cam.GetComponent<GUILayer>().enabled = false;
		cam.GetComponent<Camera>().rect = SubWinRect;
		// Depth 1 draws the sub window over the main view.
		cam.GetComponent<Camera>().depth = 1;
		cam.tag = "Untagged";

		// Removes layer 9 from the sub view.
		cam.GetComponent<Camera>().cullingMask &= LensFlareLayer;

		SubWinCameras[index] = cam.GetComponent<Camera>();
	}
	

	// Update is called once per frame
	void Update () {
		// Camera changed
		int camera = this.gmanager.GetMainCamera();

		if(camera != this.PrevCameraID) {
			this.PrevCameraID = camera;
			SetupAllCameraView();
			SetupSubCamera();
		}

		// GUI rect with y flipped from viewport space: SubWinRect y=0 with height 0.2 maps to the
		// bottom 20% of the screen, where the sub window is drawn.
		Rect swrect = new Rect(
			Screen.width * SubWinRect.x,
			Screen.height * (1 - SubWinRect.y - SubWinRect.height),
			Screen.width * SubWinRect.width,
			Screen.height * SubWinRect.height
			);
		// A touch in the rect advances GameManaging's sub window index, and SetupSubCamera enables
		// the matching camera.
		if(this.gmanager.isTouchScreen(swrect)) {
			this.gmanager.NextSubwinCamera();
			SetupSubCamera();
		}
	}

	/// <summary>
	/// Adds 30 degrees of pitch per unit of elevator and 45 of yaw per unit of rudder to the
	/// target's Euler angles, e.g. rudder 0.5 adds 22.5 degrees, keeping roll; it needs a
	/// ControlCamera to have run Start.
	/// </summary>
	public static Quaternion wantedRotation(Quaternion targetRotation)
	{
		float elevator = gameController.Elevator();
		float rudder = gameController.Rudder();
		Vector3 eul = targetRotation.eulerAngles;
		return Quaternion.Euler(eul.x + elevator * 30.0f, eul.y + rudder * 45.0f, eul.z);
	}

}
