using UnityEngine;

public class SpeedoArrow : MonoBehaviour
{

	private Vector2		Size;
	private Vector2		Position;
	private Vector2		Center;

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
		// Reads SpeedometerAnalog's layout statics; the pivot is the middle of the dial's rect, so it
		// does not wait for that dial's Start.
		Size = gmanager.VectorRatio2Pixel ( SpeedometerAnalog.Size , SpeedometerAnalog.Size * Screen.width / Screen.height );
		Position = gmanager.VectorRatio2Pixel ( SpeedometerAnalog.Position.x , SpeedometerAnalog.Position.y );
		Center = Position + Size / 2.0f;
	}
	
	void OnGUI ()
	{
		// Turns the needle by the computed angle around the dial center.
		GUIUtility.RotateAroundPivot ( SpeedometerAnalog.ArrowRotation , Center );
		GUI.DrawTexture ( new Rect ( Position.x , Position.y , Size.x , Size.y ) , GetComponent<GUITexture> ().texture );
	}
}
