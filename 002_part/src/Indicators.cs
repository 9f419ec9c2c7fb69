/*
 * Decides in Awake which cockpit gauges stay in the scene. Four gauges (altimeter, speedometer,
 * heading and distance) each have an analog and a digital object, and each goes through the same
 * step. If the player owns the analog or the digital item for that gauge, the stored preference is
 * read; otherwise the choice stays 0. A choice of 1 keeps only the analog object, 2 keeps only the
 * digital one, and any other value destroys both. The gauge scripts on the surviving objects then
 * run on their own.
 */
using UnityEngine;

public class Indicators : MonoBehaviour
{

	public GameObject AltimeterD;
	public GameObject AltimeterA;
	public GameObject SpeedometerD;
	public GameObject SpeedometerA;
	public GameObject DirectionalGyroD;
	public GameObject DirectionalGyroA;
	public GameObject DistancemeterD;
	public GameObject DistancemeterA;
	
	/// <summary>
	/// These choices stay 0, so both objects of a gauge are destroyed, unless the player owns an
	/// item and a preference is read.
	/// </summary>
	private int isAltimeter;
	private int isSpeedometer;
	private int isDG;
	private int isDistancemeter;
	
	private GameManaging		gmanager;
	private ControlItem			controlItem;

	void Awake ()
	{
		GameObject gObject;
		
		int analogItemID;
		int digitalItemID;
		
		gObject = GameObject.Find ( "GameManager" );
		
		if ( !gObject ) {
			Application.LoadLevel ( "Initialize" );
			// Returns so that none of the components below are looked up while the scene is
			// switching.
			return;
		}
		
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> ();
		controlItem = GameObject.Find ( "GameManager" ).GetComponent<ControlItem> ();
		
		
	
		// Maps each indicator enum value to the item id that CheckItem accepts.
		analogItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogAltimeter);
		digitalItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalAltimeter);
		// Owning either variant is enough to let the saved preference apply, even if it selects
		// the variant that is not owned.
		if ( controlItem.CheckItem ( analogItemID ) || controlItem.CheckItem ( digitalItemID ) ) 
		{
			isAltimeter = PlayerPrefs.GetInt ( "isAltimeter" , 0 );
		}

		// For example, a stored value of 2 destroys AltimeterA and leaves the digital altimeter.
		switch ( isAltimeter ) {
		case 1:
			Destroy ( AltimeterD );
			break;
		case 2:
			Destroy ( AltimeterA );
			break;
		// This covers the value 0 and any stored value other than 1 or 2.
		default:
			Destroy ( AltimeterA );
			Destroy ( AltimeterD );
			break;
		}

		
		// Speedometer items, with the same rule.
		analogItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogSpeedometer);
		digitalItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalSpeedometer);
		if ( controlItem.CheckItem ( analogItemID ) || controlItem.CheckItem ( digitalItemID ) ) 
		{
			isSpeedometer = PlayerPrefs.GetInt ( "isSpeedometer" , 0 );
		}

		// The values mean the same as for the altimeter: 1 is analog, 2 is digital.
		switch ( isSpeedometer ) {
		case 1:
			Destroy ( SpeedometerD );
			break;
		case 2:
			Destroy ( SpeedometerA );
			break;
		default:
			Destroy ( SpeedometerA );
			Destroy ( SpeedometerD );
			break;
		}

		
		// Heading gauge items.
		analogItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogDG);
		digitalItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalDG);
		if ( controlItem.CheckItem ( analogItemID ) || controlItem.CheckItem ( digitalItemID ) ) 
		{
			isDG = PlayerPrefs.GetInt ( "isDG" , 0 );
		}

		// Destroying DirectionalGyroA also removes the analog heading dial that DGArrow reads.
		switch ( isDG ) {
		case 1:
			Destroy ( DirectionalGyroD );
			break;
		case 2:
			Destroy ( DirectionalGyroA );
			break;
		default:
			Destroy ( DirectionalGyroA );
			Destroy ( DirectionalGyroD );
			break;
		}

		
		// Distance gauge items.
		analogItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogDistancemeter);
		digitalItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalDistancemeter);
		if ( controlItem.CheckItem ( analogItemID ) || controlItem.CheckItem ( digitalItemID ) ) 
		{
			isDistancemeter = PlayerPrefs.GetInt ( "isDistancemeter" , 0 );
		}

		// Destroying both objects hides all distance readouts.
		switch ( isDistancemeter ) {
		case 1:
			Destroy ( DistancemeterD );
			break;
		case 2:
			Destroy ( DistancemeterA );
			break;
		default:
			Destroy ( DistancemeterA );
			Destroy ( DistancemeterD );
			break;
		}
	}


}
