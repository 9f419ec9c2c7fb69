/*
 * Lists the store items the player does not own in a scrolling list, with icon, name, details and
 * a price button. The Back button returns to Mainmenu. OnGUI first counts the purchasable items to
 * size the scroll content, then walks the items from the highest index down. Names and
 * descriptions come from GameManaging for airplanes and airfields, and from ControlItem for
 * indicators. Pressing a price button starts a purchase only on an Android device, not in the
 * editor.
 */
using UnityEngine;

public class Shop : MonoBehaviour 
{
	public GUISkin	gui;
	
	private GameManaging		gmanager;
	private ControlItem			controlItem;
	
	private Vector2				scrollPosition = Vector2.zero;	
	
	/// <summary>
	/// Vertical space per row as a screen fraction. Both the content height and each row's y offset
	/// use it.
	/// </summary>
	private float				linePitch = 0.250f;
	
	void Awake ()
	{
		if ( !GameObject.Find ( "GameManager" ) ) {
			// The scene still continues to Start, which looks up the same object.
			Application.LoadLevel ( "Initialize" );
		}		
	}

	void Start () 
	{
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> ();
		controlItem = GameObject.Find ( "GameManager" ).GetComponent<ControlItem> ();
	}
	
	/// <summary>
	/// Counts items that are neither owned nor marked with the product id "default". For example,
	/// five items with one default and one owned give 3.
	/// </summary>
	private int GetPurchasableItemsNumber ()
	{
		int	count = 0;
		
		for ( int i=0; i<controlItem.GetNumItems(); i++ ) {
			if ( ! controlItem.GetItemProductID ( i ).Equals ( "default" ) && ! controlItem.CheckItem ( i ) ) {
				count++;
			}
		}

		return count;
	}
	
	void OnGUI ()
	{
		int linenumber;
		string itemname;
		string itemdetails;
		string itemprice;
		int itemnumber;
		
		GUI.skin = gui;
		
		if ( GUI.Button ( gmanager.GetExitButtonRect (), string.Empty ,"Back" ) ) {
			Application.LoadLevel ( "Mainmenu" );
		}
		
		// Here linenumber holds the item count; it is reset to 0 below and becomes the row index.
		linenumber = GetPurchasableItemsNumber ();
		
		// The content height is linePitch × count. For example, 3 items give 0.75 of the screen
		// height, so the list scrolls once it exceeds the 0.8 viewport.
		scrollPosition = GUI.BeginScrollView ( gmanager.PositionRatio2Pixel ( 0.05f, 0.15f, 0.95f, 0.8f ), scrollPosition, gmanager.PositionRatio2Pixel ( 0.0f, 0.0f, 0.85f, linePitch * linenumber ), false, false ); 
		
		linenumber = 0;
		// Goes from the last item index down, so higher-index items appear at the top.
		for ( int i=controlItem.GetNumItems()-1; i >= 0; i-- ) {
			// Only ownership is checked here; every unowned item gets a row.
			if ( ! controlItem.CheckItem ( i ) ) {
				
				// The icon keeps its aspect ratio, unlike the labels, which are stretched with the
				// screen fractions.
				GUI.DrawTexture ( gmanager.PositionMaintainRatio2Pixel ( 0.0f , 0.0f + linePitch * linenumber , 0.1f , 0.1f ),controlItem.GetItemIcon ( i ));

				itemname = "name";
				itemdetails = "descriptions";
				itemnumber = controlItem.GetItemTypeIndex ( i );
				// Type 0 is an airplane, 1 an airfield and 2 an indicator. Any other type keeps
				// the placeholder text set above.
				switch ( controlItem.GetItemType ( i ) ) {
				case 0:
					itemname = gmanager.GetAirplaneName (itemnumber);
					itemdetails = gmanager.GetAirplaneDetails (itemnumber);
					break;
				case 1:
					itemname = gmanager.GetAirfieldName (itemnumber);
					itemdetails = gmanager.GetAirfieldDetails (itemnumber);
					break;
				case 2:
					itemname = controlItem.GetIndicatorName ( itemnumber );
					itemdetails = controlItem.GetIndicatorDetails ( itemnumber );
					break;


				}
				GUI.Label ( gmanager.PositionRatio2Pixel ( 0.15f , 0.0f + linePitch * linenumber , 0.5f , 0.055f ), itemname , "details" );
				GUI.Label ( gmanager.PositionRatio2Pixel ( 0.15f , 0.06f + linePitch * linenumber , 0.5f , 0.15f ), itemdetails , "details" );
								
				itemprice = "$" + controlItem.GetItemPrice ( i );
				// The name, details and price in one row share the same y offset, linePitch × row.
				if ( GUI.Button ( gmanager.PositionRatio2Pixel ( 0.70f , 0.0f + linePitch * linenumber , 0.15f , 0.13f ), itemprice ,"price" ) ) {	
					
					// Elsewhere the button press has no effect.
					if ( ! Application.isEditor && Application.platform == RuntimePlatform.Android ) {
						controlItem.PurchaseItem ( i );
					}
				}
				// Advances only for listed items, so rows stay contiguous.
				linenumber++;
			}
		}
		
		GUI.EndScrollView ();

	}
}
