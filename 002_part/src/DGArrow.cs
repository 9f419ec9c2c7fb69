using UnityEngine;

public class DGArrow : MonoBehaviour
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
		// Uses DGAnalog's layout statics; the pivot is the middle of the dial's rect, since DGAnalog
		// computes its Center only in its own Start.
		Size = gmanager.VectorRatio2Pixel ( DGAnalog.Size , DGAnalog.Size * Screen.width / Screen.height );
		Position = gmanager.VectorRatio2Pixel ( DGAnalog.Position.x , DGAnalog.Position.y );
		Center = Position + Size / 2.0f;
	}
	
	void OnGUI ()
	{
		// Negated so the arrow turns opposite to the compass value; the pivot applies to
		// everything drawn after it in this OnGUI.
		GUIUtility.RotateAroundPivot ( DGAnalog.CompassRotation * -1.0f , Center );
		GUI.DrawTexture ( new Rect ( Position.x , Position.y , Size.x , Size.y ) , GetComponent<GUITexture> ().texture );
	}
}
