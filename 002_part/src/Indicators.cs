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
	
	private int isAltimeter;
	private int isSpeedometer;
	private int isDG;
	private int isDistancemeter;
	
	private GameManaging		gmanager;
	private ControlItem			controlItem;

	/// <summary>
	/// For each gauge pair, keeps the analog one (1), the digital one (2), or neither (any other
	/// value).
	/// </summary>
	void Awake ()
	{
		GameObject temp;
		
		int ref_number;
		int new_number;
		
		temp = GameObject.Find ( "GameManager" );
		
		if ( !temp ) {
			Application.LoadLevel ( "Initialize" );
			// Stops here because the lookups below need the manager.
			return;
		}
		
		gmanager = GameObject.Find ( "GameManager" ).GetComponent<GameManaging> ();
		controlItem = GameObject.Find ( "GameManager" ).GetComponent<ControlItem> ();
		
		
	
		// The preference is used only if either of the two items for this gauge is owned;
		// otherwise the field stays 0 and both gauges are destroyed.
		ref_number = gmanager.GetIndicatorItemID(0);
		new_number = gmanager.GetIndicatorItemID(1);
		if ( controlItem.CheckItem ( ref_number ) || controlItem.CheckItem ( new_number ) ) 
		{
			isAltimeter = PlayerPrefs.GetInt ( "isAltimeter" , 0 );
		}

		switch ( isAltimeter ) {
		case 1:
			Destroy ( AltimeterD );
			break;
		case 2:
			Destroy ( AltimeterA );
			break;
		default:
			Destroy ( AltimeterA );
			Destroy ( AltimeterD );
			break;
		}

		
		// Speedometer items are ids 2 and 3 in the indicator list, with the same rule.
		ref_number = gmanager.GetIndicatorItemID(2);
		new_number = gmanager.GetIndicatorItemID(3);
		if ( controlItem.CheckItem ( ref_number ) || controlItem.CheckItem ( new_number ) ) 
		{
			isSpeedometer = PlayerPrefs.GetInt ( "isSpeedometer" , 0 );
		}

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

		
		// Heading gauge items are ids 4 and 5.
		ref_number = gmanager.GetIndicatorItemID(4);
		new_number = gmanager.GetIndicatorItemID(5);
		if ( controlItem.CheckItem ( ref_number ) || controlItem.CheckItem ( new_number ) ) 
		{
			isDG = PlayerPrefs.GetInt ( "isDG" , 0 );
		}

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

		
		// Distance gauge items are ids 6 and 7.
		ref_number = gmanager.GetIndicatorItemID(6);
		new_number = gmanager.GetIndicatorItemID(7);
		if ( controlItem.CheckItem ( ref_number ) || controlItem.CheckItem ( new_number ) ) 
		{
			isDistancemeter = PlayerPrefs.GetInt ( "isDistancemeter" , 0 );
		}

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
