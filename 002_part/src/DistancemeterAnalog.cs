/*
 * Draws the analog distance dial and each frame turns the distance from the world origin into a
 * needle angle. Start reads the unit preference once, sizes and places the panel, and picks the
 * matching face texture. Update writes ArrowRotation, which DistanceArrow reads in its OnGUI, so
 * the needle follows only while this component runs.
 */
using UnityEngine;

public class DistancemeterAnalog : MonoBehaviour
{
	public static Vector2  Position = new Vector2 ( 0.85f , 0.215f );
	public static float    Size = 0.15f;
	public static Vector2  Center;
	public static float    ArrowRotation;
	
	public GUISkin gui;
	
	public Texture		MeterPanel;
	public Texture		YardPanel;

	private float Distance;
	
	
	/// <summary>
	/// Holds the "isUnit" preference: nonzero means metres, zero means feet.
	/// </summary>
	private int isUnit;
	
	private GameManaging		gmanager;
	
	void Awake ()
	{
		if ( !GameObject.Find ( "GameManager" ) ) {
			Application.LoadLevel ( "Initialize" );
		}
		
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> ();
	}

	void Start () 
	{
		// The preference is read only here, so a changed setting takes effect on the next scene
		// load.
		isUnit = PlayerPrefs.GetInt ( "isUnit" , 0);
		
		Vector2 tempSize = gmanager.VectorRatio2Pixel ( Size , Size * Screen.width / Screen.height );
		
		GetComponent<GUITexture> ().pixelInset = new Rect ( 0.0f,-tempSize.y, tempSize.x, tempSize.y);
		if ( isUnit != 0 ) 
		{
			GetComponent<GUITexture> ().texture = MeterPanel;
		}
		else 
		{
			GetComponent<GUITexture> ().texture = YardPanel;
		}
		transform.position = new Vector3 ( Position.x,1.0f - Position.y,transform.position.z);
		Center.x = Position.x + Size / 2.0f;
		// The vertical half-size uses the same aspect scaling as the pixel size above.
		Center.y = Position.y + Size * Screen.width / Screen.height / 2.0f;
	
	}
	
	void Update () 
	{	
		if ( isUnit != 0 ) 
		{
			// Straight-line distance to (0,0,0), rounded to whole metres.
			Distance = Mathf.Round(Vector3.Distance ( GameController._ptrPlane.transform.position , new Vector3 ( 0.0f, 0.0f,0.0f )));
			// One full turn per 1000 m. For example, 500 m gives 180°.
			ArrowRotation = 360.0f * Distance / 1000.0f;
		}
		else
		
		{
			// 0.3048 m per foot. For example, 533.4 m becomes 1750 ft.
			Distance = Mathf.Round(Vector3.Distance ( GameController._ptrPlane.transform.position , new Vector3 ( 0.0f, 0.0f,0.0f )) / 0.3048f);
			// One full turn per 3500 ft, so 1750 ft gives 180°.
			ArrowRotation = 360.0f * Distance / 3500.0f;
		}
	}
		
}
