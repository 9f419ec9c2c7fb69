using UnityEngine;

public class DistanceArrow : MonoBehaviour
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
		// Reads DistancemeterAnalog's layout statics; the pivot is the middle of the dial's rect, so
		// it does not wait for that dial's Start.
		Size = gmanager.VectorRatio2Pixel ( DistancemeterAnalog.Size , DistancemeterAnalog.Size * Screen.width / Screen.height );
		Position = gmanager.VectorRatio2Pixel ( DistancemeterAnalog.Position.x , DistancemeterAnalog.Position.y );
		Center = Position + Size / 2.0f;
	}
	
	void OnGUI ()
	{
		// One full turn covers the dial's range: 1000 m in metric or 3500 ft in imperial.
		GUIUtility.RotateAroundPivot ( DistancemeterAnalog.ArrowRotation , Center );
		GUI.DrawTexture ( new Rect ( Position.x , Position.y , Size.x , Size.y ) , GetComponent<GUITexture> ().texture );
	}
}
