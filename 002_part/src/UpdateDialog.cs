/*
 * Shows an update prompt in a centred, scaled window until the player answers. The static
 * IsConfirmed flag is shared with mainmenu, which draws nothing while it is false, so the dialog
 * and the menu never appear together. Awake sets up a virtual screen 600 units wide whose height
 * matches the real aspect ratio. OnGUI scales all GUI to that virtual screen, draws the window,
 * and recentres it. Both buttons set IsConfirmed; Yes first opens the store page.
 */
using UnityEngine;

/// <summary>
/// Provides a dialog to update applications.
/// </summary>
public class UpdateDialog : MonoBehaviour
{
	// Public Fields
	/// <summary>
	/// A flag value that indicates whether the update has ended (e.g. Yes or No selected). 
	/// </summary>
	public static bool	IsConfirmed = false;
	
	// Inspector Fields
	[SerializeField]
	private	GUISkin		gui = null;
	
	// Private Fields
	private Rect 		windowRect = new Rect ( 0f, 0f, 120f, 50f );
	/// <summary>
	/// Virtual GUI resolution. Awake replaces the height, so only the width of 600 is fixed.
	/// </summary>
	private Vector2 	guiScreenSize = new Vector2 ( 600f, 400f );

	// MonoBehaviour methods
	void Awake ()
	{
		// For example, 1920×1080 gives a height of 337.5, so both axes then scale by 3.2.
		this.guiScreenSize.y = this.guiScreenSize.x * ((float)Screen.height / (float)Screen.width);
	}
	
	void OnGUI ()
	{
		// Once answered, the dialog draws nothing for the rest of the run, since the flag is
		// static.
		if ( UpdateDialog.IsConfirmed ) {
			return;
		}
		
		GUI.skin = this.gui;
		// Pivoting at zero keeps window coordinates in virtual units from the top-left corner.
		GUIUtility.ScaleAroundPivot ( new Vector2 ( Screen.width / this.guiScreenSize.x, Screen.height / this.guiScreenSize.y ), Vector2.zero );
		// GUILayout.Window grows the rect to fit its content, and the returned size is kept for
		// centring.
		this.windowRect = GUILayout.Window ( 0, this.windowRect, this.HandleWindow, "Update Confirmation" );
		// The window is centred after drawing, so a size change shows up in the position on the
		// next frame.
		this.RecalculateWindowRect ();
	}

	// Private Methods
	private void RecalculateWindowRect ()
	{
		float width = this.windowRect.width;
		float height = this.windowRect.height;
		// For example, a 300-wide window on the 600-wide virtual screen gets x = 150.
		float coordX = (guiScreenSize.x - width) / 2f;
		float coordY = (guiScreenSize.y - height) / 2f;
		this.windowRect = new Rect ( coordX, coordY, width, height );
	}

	/// <summary>
	/// Window callback. Each button press ends the dialog by setting the shared flag.
	/// </summary>
	private void HandleWindow ( int windowID )
	{
		GUILayout.Label ( GetMessage (), "AppUpdateMessage" );
		
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		if ( GUILayout.Button ( "Yes" ) ) {
			string url = "market://details?id=jp.ObtaNix.AcroPlaneRC";
			Debug.Log ( "Open Url -> " + url );
			Application.OpenURL ( url );
			// Setting the flag also lets mainmenu's OnGUI start drawing.
			UpdateDialog.IsConfirmed = true;
		}
		
		GUILayout.Space ( 30 );
		if ( GUILayout.Button ( "No" ) ) {
			UpdateDialog.IsConfirmed = true;
		}
		
		GUILayout.Space ( 30 );
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();
		return;
	}

	private static string GetMessage ()
	{
		// The Japanese text is used only when the system language is Japanese; every other
		// language gets English.
		if ( Application.systemLanguage == SystemLanguage.Japanese ) {
			return "リニューアルされたアプリ「AcroPlaneRC」を\nリリースしました。\n遊んでみますか？";
		}
		
		return "We released renewed application \nnamed \"AcroPlaneRC\".\nDo you play ?";
			
	}
}
