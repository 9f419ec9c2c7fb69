/*
 * Shows altitude as text. Each frame it casts a ray down from the plane, skipping layer 12, and
 * rounds the distance to whole meters or feet. OnGUI then draws a caption, the number and a unit
 * word at screen-ratio positions, and the unit choice is read once from PlayerPrefs in Start.
 */
using UnityEngine;

/// @brief Digital altimeter

public class AltimeterDigital : MonoBehaviour {
    public GUISkin gui;
    public static Vector2 Position = new Vector2(0, 0.215f);    ///< position on screen
    public static Vector2 Size = new Vector2(0.21f, 0.055f);    ///< size on screen
    private float Altitude;         // altitude
    private int isUnit;             ///< 0:feet, other:m
    private GameManaging gmanager = null;

    /// <summary>
    /// Clears only layer 12, the same layer the analog altimeter excludes.
    /// </summary>
    private int PlaneMask = ~(1 << 12);

    void Awake()
    {
        if (!GameObject.Find("GameManager")) Application.LoadLevel("Initialize");
        gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
    }
    void Start () {
        isUnit = PlayerPrefs.GetInt("isUnit");
    }
	
	void Update () {
        Ray ray = new Ray(GameController._ptrPlane.transform.position, -Vector3.up);
        Altitude = 0;
        RaycastHit hit;
        // A miss within 10000 units leaves Altitude at 0. In feet mode the distance is divided by
        // 0.3048, so a gap of 30.48 shows 100.
        if (Physics.Raycast(ray, out hit, 10000f, PlaneMask))
        {
            // 飛行機底部からの距離
            if (isUnit != 0)
                Altitude = Mathf.Round(Mathf.Abs(GameController._ptrPlane.transform.position.y - hit.point.y));
            else // 飛行機底部からの距離
                Altitude = Mathf.Round(Mathf.Abs(GameController._ptrPlane.transform.position.y - hit.point.y) / 0.3048f);

        }
    }

    void OnGUI()
    {
        GUI.skin = gui;
		GUI.Label(gmanager.PositionRatio2Pixel(Position.x, Position.y, Size.x, Size.y), gmanager.GetText((int)GameManaging.TEXT.ALTITUDE), "DigitalLabel");
        // The number sits 0.11 of screen width right of the caption and the unit word 0.165, both
        // inside the 0.21-wide panel.
        GUI.Label(gmanager.PositionRatio2Pixel(Position.x + 0.11f, Position.y + 0.005f, 0.06f, 0.045f), Altitude.ToString(), "DigitalNumeric");
        if (isUnit != 0)
			GUI.Label(gmanager.PositionRatio2Pixel(Position.x + 0.165f, Position.y, 0.038f, 0.055f), gmanager.GetText((int)GameManaging.TEXT.METER), "DigitalUnit");
        else
			GUI.Label(gmanager.PositionRatio2Pixel(Position.x + 0.165f, Position.y, 0.038f, 0.055f), gmanager.GetText((int)GameManaging.TEXT.FEET), "DigitalUnit");
    }

}
