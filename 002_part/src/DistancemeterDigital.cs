/*
 * Prints the plane's straight-line distance from the world origin as caption, value and unit
 * labels. Start reads the unit preference once. Update rounds the distance to whole metres or
 * feet. OnGUI lays out the three labels relative to the static Position, picking the unit text
 * from the same preference.
 */
using UnityEngine;

public class DistancemeterDigital : MonoBehaviour
{

	public GUISkin gui;

	
	public static Vector2 Position = new Vector2 ( 0.79f, 0.215f );
	public static Vector2 Size = new Vector2 ( 0.21f, 0.055f );

	float Distance;
	
	/// <summary>
	/// Nonzero means metres, zero means feet. It is read only in Start.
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
		if ( isUnit != 0) 
		{
			Distance = Mathf.Round(Vector3.Distance ( GameController._ptrPlane.transform.position , new Vector3 ( 0.0f, 0.0f,0.0f )));
		}
		else
		{
			// Dividing by 0.3048 converts metres to feet. For example, 152.4 m shows as 500.
			Distance = Mathf.Round(Vector3.Distance ( GameController._ptrPlane.transform.position , new Vector3 ( 0.0f, 0.0f,0.0f )) / 0.3048f);
		}
	}

	void OnGUI ()
	{
		GUI.skin = gui;
		GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x, Position.y, Size.x, Size.y ), gmanager.GetText ( (int)GameManaging.TEXT.DISTANCE ) , "DigitalLabel" );
		// The value starts 0.05 right of the caption and 0.005 lower.
		GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x + 0.05f, Position.y + 0.005f, 0.06f, 0.045f ), Distance.ToString (), "DigitalNumeric" );
		// The unit label follows the same preference that Update used for the number.
		if ( isUnit != 0 ) 
		{
			GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x + 0.105f, Position.y, 0.038f, 0.055f ), gmanager.GetText ( (int)GameManaging.TEXT.METER ) , "DigitalUnit" );
		}
		else
		{
			GUI.Label ( gmanager.PositionRatio2Pixel ( Position.x + 0.105f, Position.y, 0.038f, 0.055f ), gmanager.GetText ( (int)GameManaging.TEXT.FEET ) , "DigitalUnit" );
		}
	}
}
