/*
 * Draws the main menu once the update prompt has been answered. OnGUI returns early until
 * UpdateDialog.IsConfirmed is true. After that it shows an Exit button and a centred column of
 * Start, Config and Shop buttons, and each one loads its scene. Awake falls back to Initialize
 * when GameManager is missing, and Start takes GameManaging from that object for texts and the
 * exit rectangle.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour
{
	public GUISkin				gui;

	private GameManaging gmanager;
	
	void Awake ()
	{
		if ( !GameObject.Find ( "GameManager" ) ) {
			// Loading is not immediate, so Start still runs its own Find.
			Application.LoadLevel ( "Initialize" );
		}
		
	}

	void Start ()
	{
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> ();
	}
	
	void Update ()
	{

	}
	
	void OnGUI ()
	{
		
		// Hides the whole menu while UpdateDialog's window is waiting for an answer.
		if ( !UpdateDialog.IsConfirmed ) {
			return;
		}
		
		GUI.skin = gui;
		
		if ( GUI.Button ( gmanager.GetExitButtonRect (), gmanager.GetText ( (int)GameManaging.TEXT.EXIT ) ) ) {
			Application.Quit ();
			// Returning right after Quit skips the layout for this call.
			return;
		}
		
		GUILayout.BeginArea ( new Rect ( 0.0f , 0.0f , Screen.width , Screen.height ) );
		
		GUILayout.FlexibleSpace ();
		
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		GUILayout.BeginVertical ();
		if ( GUILayout.Button ( gmanager.GetText ( (int)GameManaging.TEXT.START ) , GUILayout.MinHeight ( 70.0f ),  GUILayout.MinWidth ( 200.0f ) ) ) {
			// Start leads to the SelectField scene, while Initialize's Start button leads back
			// here.
			Application.LoadLevel ( "SelectField" );
		}
		// 30 pixels separate the buttons. Only Start has a minimum size of 200×70.
		GUILayout.Space ( 30.0f );

		if ( GUILayout.Button ( gmanager.GetText ( (int)GameManaging.TEXT.CONFIG ) ) ) {
			Application.LoadLevel ( "Config" );
		}
		GUILayout.Space ( 30.0f );
		
		if ( GUILayout.Button ( gmanager.GetText ( (int)GameManaging.TEXT.SHOP ) ) ) {
			Application.LoadLevel ( "Shop" );
		}
		
		GUILayout.EndVertical ();
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();
		
		GUILayout.FlexibleSpace ();	
		
		GUILayout.EndArea ();
		
	}
}
