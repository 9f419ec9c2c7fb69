/*
 * Shows the plane's heading as text in two OnGUI labels: a localized caption, and beside it the
 * whole-degree value that Update recomputes every frame.
 */
using UnityEngine;

public class DGDigital : MonoBehaviour
{

	public GUISkin gui;

	
	/// <summary>
	/// Screen-fraction origin of the caption. The number label is offset from it.
	/// </summary>
	public static Vector2 Position = new Vector2 ( 0.69f, 0.0f );
	public static Vector2 Size = new Vector2 ( 0.21f, 0.055f );
	
	private float PlaneDirection;
	
	private GameManaging		gmanager;
	
	void Awake ()
	{
		if ( !GameObject.Find ( "GameManager" ) ) {
			Application.LoadLevel ( "Initialize" );
		}
		
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> ();
	}
	
	void Update ()
	{
		// Rounds to whole degrees; the same reading as DGAnalog's, which is destroyed when this one shows.
		PlaneDirection = Mathf.Round ( 360.0f - GameController._ptrPlane.transform.eulerAngles.y );
	}

	void OnGUI ()
	{

		GUI.skin = gui;
		// The "DigitalLabel" and "DigitalNumeric" style names must exist in the assigned skin.
		GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x, Position.y, Size.x, Size.y ), gmanager.GetText ( (int)GameManaging.TEXT.DIRECTION ), "DigitalLabel" );
		// The number sits 0.11 of the screen width right of the caption. For example, a yaw of 90
		// shows "270".
		GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x + 0.110f, Position.y + 0.005f, 0.060f, 0.045f ), PlaneDirection.ToString (), "DigitalNumeric" );

	}
}
