/*
 * Draws the analog airspeed dial and each frame turns the plane's rigidbody speed into a needle
 * angle. Start reads the unit preference once, sizes and places the panel, and picks the face
 * texture: MeterPanel for km/h, YardPanel for mph. Update writes the static ArrowRotation, which
 * SpeedoArrow applies in its OnGUI around the middle of this dial.
 */
using UnityEngine;

public class SpeedometerAnalog : MonoBehaviour
{
	
	public GUISkin gui;
	
	public Texture		MeterPanel;
	public Texture		YardPanel;
	
	public static Vector2  Position = new Vector2 ( 0.1f , 0.0f );
	public static float    Size = 0.15f;
	public static Vector2  Center;
	public static float    ArrowRotation;

	private float Airspeed ;
	
	/// <summary>
	/// Nonzero means metric (km/h), zero means mph.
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
		isUnit = PlayerPrefs.GetInt ( "isUnit" , 0);
		Vector2 tempSize = gmanager.VectorRatio2Pixel ( Size, Size * Screen.width / Screen.height );
		
		GetComponent<GUITexture> ().pixelInset = new Rect ( 0.0f, -tempSize.y, tempSize.x, tempSize.y );
		if ( isUnit != 0 ) 
		{
			GetComponent<GUITexture> ().texture = MeterPanel;
		}
		else 
		{
			GetComponent<GUITexture> ().texture = YardPanel;
		}
		transform.position = new Vector3 ( Position.x, 1.0f - Position.y, transform.position.z );
		Center.x = Position.x + Size / 2.0f;
		// Centre y scales Size by the aspect ratio, as the pixel height does.
		Center.y = Position.y + Size * Screen.width / Screen.height / 2.0f;
	
	}
	
	void Update () 
	{	
		if ( isUnit != 0 ) 
		{
			// Multiplying m/s by 3.6 gives km/h. For example, 27.78 m/s gives 100.
			Airspeed = Mathf.Round(GameController._ptrPlane.GetComponent<Rigidbody> ().velocity.magnitude * 3.6f);
			// One full turn per 200 km/h, so 100 km/h gives 180°.
			ArrowRotation = 360.0f * Airspeed / 200.0f; 
		}
		else
		
		{
			// 1.609344 km per mile. For example, 20 m/s becomes 72 km/h, then about 44.7, rounded
			// to 45 mph.
			Airspeed = Mathf.Round(GameController._ptrPlane.GetComponent<Rigidbody> ().velocity.magnitude * 3.6f / 1.609344f);
			// One full turn per 125 mph, so 45 mph gives 129.6°.
			ArrowRotation = 360.0f * Airspeed / 125.0f;
		}
	}
	
}
