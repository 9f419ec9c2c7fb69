/*
 * Shows the plane's airspeed as text in three labels: a localized caption, the rounded value and
 * the unit. Start reads the unit preference once. Update converts the rigidbody speed from m/s to
 * km/h or mph. OnGUI lays out the labels from the static Position and picks the unit text with the
 * same preference.
 */
using UnityEngine;

public class SpeedometerDigital : MonoBehaviour
{
	
	public GUISkin 			gui;

	public static Vector2 	Position = new Vector2 ( 0.1f, 0.0f );
	public static Vector2 	Size = new Vector2 ( 0.21f, 0.055f );

	float Airspeed = 0.0f;
	
	/// <summary>
	/// Read only in Start; nonzero selects km/h, zero selects mph.
	/// </summary>
	private int isUnit;
	
	private GameManaging	gmanager;
	
	void Awake ()
	{
		if ( !GameObject.Find ( "GameManager" ) ) {
			Application.LoadLevel ( "Initialize" );
		}
		
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> ();
	}

	void Start ()
	{
		isUnit = PlayerPrefs.GetInt ( "isUnit" , 0);
	}
	
	void Update ()
	{
		if ( isUnit != 0 ) 
		{
			// The speed in m/s times 3.6 is km/h. For example, 10 m/s shows 36.
			Airspeed = Mathf.Round(GameController._ptrPlane.GetComponent<Rigidbody> ().velocity.magnitude * 3.6f);
		}
		else
		{
			// The km/h value divided by 1.609344 is mph. For example, 10 m/s shows about 22.
			Airspeed = Mathf.Round(GameController._ptrPlane.GetComponent<Rigidbody> ().velocity.magnitude * 3.6f / 1.609344f);
		}
	}
	
	void OnGUI ()
	{
		GUI.skin = gui;
		GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x, Position.y, Size.x, Size.y ), gmanager.GetText ( (int)GameManaging.TEXT.AIRSPEED ) , "DigitalLabel" );
		// The value label sits 0.11 right of the caption, and the unit label 0.165 right of it.
		GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x+0.11f, Position.y + 0.005f, 0.06f, 0.045f ), Airspeed.ToString (), "DigitalNumeric" );
		// The unit text follows the same preference as the conversion in Update.
		if ( isUnit != 0 ) 
		{
			GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x + 0.165f, Position.y, 0.038f, 0.055f ), gmanager.GetText ( (int)GameManaging.TEXT.KMPH ) , "DigitalUnit" );
		}
		else
		{
			GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x + 0.165f, Position.y, 0.038f, 0.055f ), gmanager.GetText ( (int)GameManaging.TEXT.MPH ) , "DigitalUnit" );
		}
	}
}
