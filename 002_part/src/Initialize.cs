/*
 * Screen for the Initialize scene. Update loads the Mainmenu scene on its first frame, so this
 * scene is passed through almost at once. OnGUI draws an Exit button and a centred Start button
 * that also leads to Mainmenu. Start reads GameManaging for the button rectangle and the localized
 * texts.
 */
using UnityEngine;

public class Initialize : MonoBehaviour 
{
	private GameManaging gmanager;

	public GUISkin				gui;

	void Start () 
	{
		// No presence check here, unlike the other scenes, which send control to this scene when
		// GameManager is missing.
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> (); 
	}
		
	void Update () 
	{
		// Loads the menu on every frame, so the scene changes straight away.
		Application.LoadLevel ( "Mainmenu" );
	}

	void OnGUI ()
	{
		GUI.skin = gui;
		
		if ( GUI.Button ( gmanager.GetExitButtonRect (), gmanager.GetText ( (int)GameManaging.TEXT.EXIT ) ) ) {
			Application.Quit ();
			// Returning right after Quit skips the layout below for this call.
			return;
		}
		
		GUILayout.BeginArea ( new Rect ( 0.0f , 0.0f , Screen.width , Screen.height ) );
		
		// Flexible spaces above and below, and on both sides, centre the Start button on the
		// screen.
		GUILayout.FlexibleSpace ();
		
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		GUILayout.BeginVertical ();
		if ( GUILayout.Button ( gmanager.GetText ( (int)GameManaging.TEXT.START ) , GUILayout.MinHeight ( 70.0f ),  GUILayout.MinWidth ( 200.0f ) ) ) {
			Application.LoadLevel ( "Mainmenu" );
		}
		
		GUILayout.EndVertical ();
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();
		
		GUILayout.FlexibleSpace ();	
		
		GUILayout.EndArea ();
			
	}

	
}
