/*
 * Keeps the selected airfield, airplane, controller mode and camera IDs for the whole game. It
 * clamps them at Start, writes each change to PlayerPrefs, and reads per-row data from GlobalVar's
 * static tables. It also supplies English UI strings by TEXT index, converts screen ratios to
 * pixel rects, and detects touches on GUI buttons. Availability checks pass the selected row's
 * ItemID to ControlItem.CheckItem, using the ControlItem on this same object fetched in Start.
 * Camera-change counters and sub-window names are plain storage exposed through properties.
 */
using UnityEngine;
using System.Collections;

public class GameManaging : MonoBehaviour {
    /// <summary>
    /// Each member's value is an index into Text_English, so the two lists must keep the same
    /// order, and a new member needs a string at the same position.
    /// </summary>
    public enum TEXT : int
    { // getText()関数から取得するテキスト。日本語表示も可。NGUI（と英語フォント）では日本語が表示できない。
        START = 0,		// "Start"
        SELECT,			// "Select",
        TAKEOFF,		// "Take off",
        PREV,			// "<<",
        NEXT,			// ">>",
        CAMERA,			// "Camera",
        CONTROLLER,		// "Controller",
        INDICATORS,		// "Indicators",
        MANUAL,			// "Help",
        FLY,			// "Fly",
        EXIT,			// "X",
        CONFIG,			// "Config"
        SHOP,			// "Shop"
        MODE1,			// "MODE1 : JAPAN standard",
        MODE2,			// "MODE2 : USA standard",
        MODE3,			// "MODE3 : Other",
        MODE4,			// "MODE4 : Other",
        ALTIMETER,		// "ALTIMETER",
        SPEEDOMETER,	// "AIRSPEEDO METER",
        DG,				// "DIRECTIONAL GYRO",
        DISTANCEMETER,	// "DISTANCE METER",
        ANALOG,			// "Analog",
        DIGITAL,		// "Digital",
        NODISP,			// "not show",
        UNIT,			// "UNIT",
        FEET,			// "Feet",
        METER,			// "Meter",
        PURCHASE,		// "Buy",
        REFRESH,		// "Refresh",
        ALTITUDE,		// "ALT.",
        AIRSPEED,		// ".SPEED",
        DIRECTION,		// "DIR.",
        DISTANCE,		// "DIST.",
        MPH,			// "MPH",
        KMPH,			// "Km/h",
        CRASHED,		// "CRASH",
        OUTOFSIGNAL,	// "Out of range",
        GAMEMODE,		// "Game Mode",
        CAMERA0,		// "LookAt(Zoom)",
		CAMERA1,		// "LookAt(Wide)",
        CAMERA2,		// "Cockpit",
        CAMERA3,		// "Chase",
        HELP_THROTTLE,	// "Throttle",
        HELP_ELEVATOR,	// "Elevator",
        HELP_AILERON,	// "Aileron",
        HELP_RUDDER,	// "Rudder",
        HELP_GEAR,		// "Gear Up/Down",
        HELP_SUBWINDOW,	// "Sub Window",
        HELP_SUBWINDOWDESC,	// "There're 5 types of camera, and you \ncan switch it to tap here.\n   1.LookAt(Zoom)\n   2.LookAt(Wide)\n   3.Cockpit\n   4.Chase\n   5.Zoom",
        LOADING,		// "Just a moment please...",
		ITEMS,			// "Items"
		TRIAL,			// "Trial version"
        PURCHASEFIELD,  // "Please purchase this item.",
        CAMERA4,        // "Zoom"
        BALLOON,        // "Balloon"
    }

	private GlobalVar gvar;
	private ControlItem contItem;

    private int AirfieldIndex;
    private int AirfieldNum;
    private int AirplaneIndex;
    private int AirplaneNum;
    private int MainCameraID;
    private int SubwinCameraID;
    private int ControllerMode;
    private int gameModeID;

    private float mainCameraChanged;
    private float subwinCameraChanged;

    private string subwinName0;
    private string subwinName1;
    private string subwinName2;
    private string subwinName3;

    /// <summary>
    /// GetText indexes this array directly, so an index past its end throws
    /// IndexOutOfRangeException.
    /// </summary>
    private string[] Text_English = {
        "Start", 
        "Select",
        "Take off",
        "<<",
        ">>",
        "Camera",
        "Controller",
        "Indicators",
        "Help",
        "Fly",
        "X",
        "Config",
		"Shop",
		"MODE1 : JAPAN standard",
        "MODE2 : USA standard",
        "MODE3 : Other",
        "MODE4 : Other",
        "ALTIMETER",
        "AIRSPEEDO METER",
        "DIRECTIONAL GYRO",
        "DISTANCE METER",
        "Analog",
        "Digital",
        "not show",
        "UNIT",
        "Feet",
        "Meter",
		"Buy",
		"Refresh",
        "ALT.",
        ".SPEED",
        "DIR.",
        "DIST.",
        "MPH",
        "Km/h",
        "CRASH",
        "Out of range",
        "Game Mode",
        "LookAt(Zoom)",
        "LookAt(Wide)",
        "Cockpit",
        "Chase",

        "Throttle",
        "Elevator",
        "Aileron",
        "Rudder",
        "Gear Up/Down",
        "Sub Window",
        "There're 5 types of camera, and you \ncan switch it to tap here.\n   1.LookAt(Zoom)\n   2.LookAt(Wide)\n   3.Cockpit\n   4.Chase\n   5.Zoom",
        "Just a moment please...",
			"Items",
			"Trial version",
        "Please purchase this item.",
        "Zoom",
        "Balloon"
    };

    /// <summary>
    /// Holds one latch per button for isTouchedButton, so button indices must be 0 to 9.
    /// </summary>
    private bool[] isTouched = new bool[10];


    // Use this for initialization
    void Start () {
        // This object is kept alive across scene loads, and other components find it by the name
        // GameManager.
        DontDestroyOnLoad(gameObject);

		gvar = GameObject.Find("GlobalVariables").GetComponent<GlobalVar>();
		contItem = gameObject.GetComponent<ControlItem>();

        // initial value of airfield
        AirfieldNum = gvar.EquirectangularSkyboxes.Length;
        // The airfield count comes from the skybox array, while names, scenes and item IDs come
        // from DB_Airfields by the same index, so the two must have matching rows. A missing or
        // out-of-range saved value falls back to 0.
        AirfieldIndex = PlayerPrefs.GetInt("AirfieldIndex");
        if (AirfieldIndex < 0) AirfieldIndex = 0;
        if (AirfieldIndex >= AirfieldNum) AirfieldIndex = 0;

        // initial value of airplane
        AirplaneNum = gvar.AirplaneObjects.Length;
        AirplaneIndex = PlayerPrefs.GetInt("AirplaneIndex");
        if (AirplaneIndex < 0) AirplaneIndex = 0;
        if (AirplaneIndex >= AirplaneNum) AirplaneIndex = 0;

        // initial value of contoller mode
        ControllerMode = PlayerPrefs.GetInt("ControllerMode", 1);
        // Defaults to 1 when nothing is saved, but an invalid stored value resets to 0.
        if ((ControllerMode < 0) || (ControllerMode > 3)) ControllerMode = 0;

        // initial value of camera
        MainCameraID = PlayerPrefs.GetInt("MainCameraID");
        // Main camera IDs run 0-3 and sub-window IDs 0-4; anything else resets to 0.
        if ((MainCameraID < 0) || (MainCameraID > 3)) MainCameraID = 0;

        // initial value of sub window camera
        SubwinCameraID = PlayerPrefs.GetInt("SubwinCameraID");
        if ((SubwinCameraID < 0) || (SubwinCameraID > 4)) SubwinCameraID = 0;

        // initail value of g mode
        gameModeID = 0;
	}
    public Material GetEquirectangularSkybox(int index)
    {
		return gvar.EquirectangularSkyboxes[index];
    }
    public string GetAirfieldScenename()
    {
        string[] airfield = GlobalVar.DB_Airfields[AirfieldIndex];
        return airfield[(int)GlobalVar.F_Airfields.SceneFile];
    }
    /// <summary>
    /// Stores and saves the index with no range check, so callers must pass 0 to AirfieldNum-1.
    /// </summary>
    public void SetAirfieldIndex(int Index)
    {
        AirfieldIndex = Index;
        PlayerPrefs.SetInt("AirfieldIndex", AirfieldIndex);
    }
    public int GetAirfieldIndex()
    {
        return AirfieldIndex;
    }
    public int GetAirfieldCount()
    {
        return AirfieldNum;
    }
    private int GetAirfieldItemID()
    {
        string[] airfield = GlobalVar.DB_Airfields[AirfieldIndex];
        // The ItemID column is parsed as an integer and used by CheckItem as an index into the
        // item table.
        return int.Parse(airfield[(int)GlobalVar.F_Airfields.ItemID]);
    }

    public bool CheckAirfieldAvailable() {
        return contItem.CheckItem(GetAirfieldItemID());
    }

    public void NextAirfield()
    {
        // Wraps around: with 3 airfields, Next from 2 gives 0 and Previous from 0 gives 2, and
        // each step is saved at once.
        if (++AirfieldIndex >= AirfieldNum) AirfieldIndex = 0;
        PlayerPrefs.SetInt("AirfieldIndex", AirfieldIndex);

    }
    public void PreviousAirfield()
    {
        if (--AirfieldIndex < 0) AirfieldIndex = AirfieldNum - 1;
        PlayerPrefs.SetInt("AirfieldIndex", AirfieldIndex);
    }
    public string GetAirfieldName(int index)
    {
        string[] item = GlobalVar.DB_Airfields[index];
		return item[(int)GlobalVar.F_Airfields.Name];
    }
    public string GetAirfieldDetails(int index) {
        string[] item = GlobalVar.DB_Airfields[index];
        return item[(int)GlobalVar.F_Airfields.Details];
    }
    public float GetInitialDirection() {
        string[] airfield = GlobalVar.DB_Airfields[AirfieldIndex];
        return float.Parse(airfield[(int)GlobalVar.F_Airfields.InitialDirection]);
    }

    /// <summary>
    /// Does nothing when no object is tagged LensFlare. Otherwise it parses the current airfield's
    /// three light-direction columns into the flare's Direction.
    /// </summary>
    public void SetLensFlareDirection()
    {
        GameObject lensFlare = GameObject.FindWithTag("LensFlare");
        if (lensFlare)
        {
            string[] airfield = GlobalVar.DB_Airfields[AirfieldIndex];
            float LensFlare_x = float.Parse(airfield[(int)GlobalVar.F_Airfields.LenzFlare_X]);
            float LensFlare_y = float.Parse(airfield[(int)GlobalVar.F_Airfields.LenzFlare_Y]);
            float LensFlare_z = float.Parse(airfield[(int)GlobalVar.F_Airfields.LenzFlare_Z]);
            LensFlarePositioning setter = lensFlare.GetComponent<LensFlarePositioning>();
            setter.Direction = new Vector3(LensFlare_x, LensFlare_y, LensFlare_z);
        }
    }

    public Vector3 GetLensFlareDirection()
    {
        GameObject lensFlare = GameObject.FindWithTag("LensFlare");
        if (lensFlare)
        {
            LensFlarePositioning setter = lensFlare.GetComponent<LensFlarePositioning>();
            return setter.Direction;
        }
        // Returns the zero vector when no LensFlare object exists.
        return Vector3.zero;
    }

    public void AttachCamera2LensFlare(Camera cam)
    {
        GameObject lensFlare = GameObject.FindWithTag("LensFlare");
        if (lensFlare)
        {
            LensFlarePositioning setter = lensFlare.GetComponent<LensFlarePositioning>();
            setter.AttachedCamera = cam;
        }

    }

    public GameObject GetAirplaneObject(int index)
    {
        return gvar.AirplaneObjects[index];
    }

	public void SetAirplaneIndex(int Index)
    {
        AirplaneIndex = Index;
        PlayerPrefs.SetInt("AirplaneIndex", AirplaneIndex);
    }
    public int GetAirplaneIndex()
    {
        return AirplaneIndex;
    }
    public int GetAirplaneCount()
    {
        return AirplaneNum;
    }

    private int GetAirplaneItemID()
    {
        string[] airplane = GlobalVar.DB_Airplanes[AirplaneIndex];
        return int.Parse(airplane[(int)GlobalVar.F_Airplanes.ItemID]);
    }

    /// <summary>
    /// Uses the same ownership check as airfields, with the selected airplane's ItemID.
    /// </summary>
    public bool CheckAirplaneAvailable()
    {
        return contItem.CheckItem(GetAirplaneItemID());
    }

	public void NextAirplane()
    {
        // Wraps and saves the same way as the airfield index.
        if (++AirplaneIndex >= AirplaneNum) AirplaneIndex = 0;
        PlayerPrefs.SetInt("AirplaneIndex", AirplaneIndex);
    }
    public void PreviousAirplane()
    {
        if (--AirplaneIndex < 0) AirplaneIndex = AirplaneNum - 1;
        PlayerPrefs.SetInt("AirplaneIndex", AirplaneIndex);
    }
    public string GetAirplaneName(int index)
    {
        string[] item = GlobalVar.DB_Airplanes[index];
		return item[(int)GlobalVar.F_Airplanes.Name];
    }
    public string GetAirplaneDetails(int index) {
        string[] item = GlobalVar.DB_Airplanes[index];
        return item[(int)GlobalVar.F_Airplanes.Details];
    }
    /// <summary>
    /// Length and width are parsed from the selected airplane's row on every call.
    /// </summary>
    public float GetPlaneLength() {
		Debug.Log ("AirplaneIndex=" + AirplaneIndex);
        string[] airplane = GlobalVar.DB_Airplanes[AirplaneIndex];
        return float.Parse(airplane[(int)GlobalVar.F_Airplanes.Length]);
    }

    public float GetPlaneWidth() {
        string[] airplane = GlobalVar.DB_Airplanes[AirplaneIndex];
        return float.Parse(airplane[(int)GlobalVar.F_Airplanes.Width]);
    }

    /// <summary>
    /// Parses the ItemID column of indicator row index as an integer.
    /// </summary>
    public int GetIndicatorItemID(int index)
    {
        string[] indicator = GlobalVar.DB_Indicators[index];
        return int.Parse(indicator[(int)GlobalVar.F_Indicators.ItemID]);
    }

    public void NextMainCamera()
    {
        // Switching the main camera arms both change counters with 3.0, so the sub-window is
        // treated as changed too. The counters are only stored here and are read or reset through
        // the properties below.
        if (++MainCameraID > 3) MainCameraID = 0;
        mainCameraChanged = 3.0f;
        subwinCameraChanged = 3.0f;
        PlayerPrefs.SetInt("MainCameraID", MainCameraID);
    }

    public void NextSubwinCamera()
    {
        // Cycles through 0-4, one more camera than the main view, and arms only the sub-window
        // counter.
        if (++SubwinCameraID >= 5) SubwinCameraID = 0;
        subwinCameraChanged = 3.0f;
        PlayerPrefs.SetInt("SubwinCameraID", SubwinCameraID);
    }

    public int GetMainCamera()
    {
        return MainCameraID;
    }
    public int GetSubwinCamera()
    {
        return SubwinCameraID;
    }

    public Rect GetExitButtonRect()
    {
        float size = 0.06f;
        // Height is scaled by width/height to make the button square in pixels: at 1920x1080 the
        // rect is x 1804.8, y 0, 115.2 by 115.2, in the top-right corner.
        float height = size * Screen.width / Screen.height;
        return PositionRatio2Pixel(1.0f - size, 0.0f, size, height);
    }
    public string GetText(int Index)
    {
        return Text_English[Index];
    }
    /// <summary>
    /// Works like PositionRatio2Pixel but first scales height by width/height, so equal ratios give
    /// a square: 0.1 by 0.1 at 1920x1080 becomes 192 by 192 pixels.
    /// </summary>
    public Rect PositionMaintainRatio2Pixel(float x, float y, float width, float height)
    {
        float w = width;
        float h = height * Screen.width / Screen.height;

        Rect temp = new Rect(x, y, w, h);
        temp.x *= Screen.width;
        temp.width *= Screen.width;
        temp.y *= Screen.height;
        temp.height *= Screen.height;
        return temp;
    }

    /// <summary>
    /// Multiplies x and width by Screen.width and y and height by Screen.height, keeping the
    /// top-left origin that GUI uses.
    /// </summary>
    public Rect PositionRatio2Pixel(float x, float y, float width, float height)
    {
        Rect temp = new Rect(x, y, width, height);
        temp.x *= Screen.width;
        temp.width *= Screen.width;
        temp.y *= Screen.height;
        temp.height *= Screen.height;
        return temp;
    }
    public Vector2 VectorRatio2Pixel(float x, float y) {
        Vector2 temp = new Vector2(x, y);
        temp.x *= Screen.width;
        temp.y *= Screen.height;
        return temp;
    }

    public int GetControllerMode()
    {
        return ControllerMode;
    }
    public void NextControllerMode()
    {
        if (++ControllerMode > 3) ControllerMode = 0;
        PlayerPrefs.SetInt("ControllerMode", ControllerMode);
    }
    /// <summary>
    /// A coroutine that starts the scene load and logs progress once per frame until isDone, then
    /// yields the finished operation. It does nothing unless run with StartCoroutine.
    /// </summary>
    public IEnumerator LoadLevelAsync(string levelName)
    {
        AsyncOperation async = Application.LoadLevelAsync(levelName);
        while (!async.isDone)
        {
            Debug.Log("progress=" + (async.progress * 100) + "%");
            yield return new WaitForSeconds(0);
        }
        yield return async;
    }

    // マルチタッチ 
    public bool isTouchScreen(Rect touchArea)
    {
        // GUI rects measure y from the top and touch positions from the bottom, so the rect is
        // flipped: on a 1080-pixel screen, y 0 with height 115.2 becomes y 964.8.
        Rect tt = new Rect(touchArea.x, Screen.height - touchArea.y - touchArea.height, touchArea.width, touchArea.height);
        int cnt = Input.touchCount;
        if (cnt > 0)
        {	// マルチタッチ成功
            // Only touches in their Began phase count, so a held finger reports true just for the
            // frame it landed. Edges are inclusive on the left and bottom and exclusive on the
            // right and top.
            for (int i = 0; i < cnt; i++)
            {
                Touch t = Input.GetTouch(i);
                // 画面がタッチされていたら判定を実行
                if (t.phase == TouchPhase.Began)
                {
                    // タッチされたのがこのボタン上なのか判定する
                    if (t.position.x >= tt.x)
                    {
                        if (t.position.x < tt.x + tt.width)
                        {
                            if (t.position.y >= tt.y)
                            {
                                if (t.position.y < tt.y + tt.height)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Draws the label unless the style name contains Subwin, then reports a touch once. OnGUI can
    /// run several times per frame and a Began touch stays visible for that whole frame, so the
    /// latch lets only the first call return true. The latch clears on the first call that sees no
    /// new touch in the area.
    /// </summary>
    public bool isTouchedButton(int index, Rect touchArea, string buttonText, string buttonStyle)
    {
        if (buttonStyle.IndexOf("Subwin") < 0) GUI.Label(touchArea, buttonText, buttonStyle);
        if (isTouched[index] == false)
        {
            if (isTouchScreen(touchArea))
            {
                isTouched[index] = true;
                return true;
            }
        }
        else
        {
            if (!isTouchScreen(touchArea)) isTouched[index] = false;
        }
        return false;

    }

    // プロパティ
    public int GameMode
    {
        // gameModeID is set to 0 at Start and otherwise changes only through this property.
        get { return gameModeID; }
        set { gameModeID = value; }
    }

    public float MainCameraChangedValue
    {
        get { return mainCameraChanged; }
        set { mainCameraChanged = value; }
    }

    public float SubwinCameraChangedValue
    {
        get { return subwinCameraChanged; }
        set { subwinCameraChanged = value; }
    }
    public string SubwinName0
    {
        get { return subwinName0; }
        set { subwinName0 = value; }
    }
    public string SubwinName1
    {
        get { return subwinName1; }
        set { subwinName1 = value; }
    }
    public string SubwinName2
    {
        get { return subwinName2; }
        set { subwinName2 = value; }
    }
    public string SubwinName3
    {
        get { return subwinName3; }
        set { subwinName3 = value; }
    }


}
