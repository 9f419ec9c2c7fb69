/*
 * Draws the analog heading dial as a GUITexture and publishes its layout and rotation through
 * static fields. Awake sends the game back to the Initialize scene when no GameManager object
 * exists. Start sizes and places the dial. Update refreshes CompassRotation every frame from the
 * plane's yaw, and DGArrow turns its needle by that value.
 */
using UnityEngine;

public class DGAnalog : MonoBehaviour
{
	/// <summary>
	/// Screen-fraction layout shared with DGArrow; the arrow reads Position and Size in its Start.
	/// </summary>
	public static Vector2 Position = new Vector2 ( 0.75f, 0.0f );
	public static float Size = 0.15f;
	/// <summary>
	/// Dial centre in screen fractions. Start fills it in, so it stays zero until this dial has
	/// started.
	/// </summary>
	public static Vector2 Center;
	public static float CompassRotation;
	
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
		// The height fraction is Size times the aspect ratio, e.g. 0.15 × 1920/1080 ≈ 0.267.
		Vector2 tempSize = gmanager.VectorRatio2Pixel ( Size,Size * Screen.width / Screen.height );
		
		// A negative y inset makes the texture hang downward from the anchor point.
		GetComponent<GUITexture> ().pixelInset = new Rect ( 0.0f, -tempSize.y, tempSize.x, tempSize.y );
		// GUITexture positions count y from the bottom, so the top-based Position.y is flipped.
		transform.position = new Vector3 ( Position.x, 1.0f - Position.y, transform.position.z );
		Center.x = Position.x + Size / 2.0f;
		Center.y = Position.y + Size * Screen.width / Screen.height / 2.0f;
	
	}
	
	void Update () 
	{
		// For example, a yaw of 90 gives 270, and a yaw of 0 gives 360.
		CompassRotation = 360.0f - GameController._ptrPlane.transform.eulerAngles.y;
	}
}
