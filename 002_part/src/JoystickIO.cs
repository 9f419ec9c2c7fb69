/*
 * Turns screen touches into two virtual sticks. Start converts the fractional zones into pixels.
 * Each frame, a touch inside a stick's limit area is clamped into that stick's zone, drawn on the
 * stick graphic and normalised into the static StickPosition array that GameController reads. A
 * stick with no touch this frame goes back to centre through ResetJoystick, except that the
 * throttle stick keeps its y.
 */
using UnityEngine;

public class JoystickIO : MonoBehaviour {
	public GameObject RightStick;
	public GameObject LeftStick;
	private GameManaging gmanager;
	/// <summary>
	/// Zones are screen fractions (x, y, width, height) in the same bottom-left origin as
	/// Touch.position. A touch is captured anywhere in the larger Limit rectangle and then clamped
	/// into the smaller zone.
	/// </summary>
	private Rect LeftZone = new Rect(0.1f, 0.05f, 0.2f, 0.35f);
	private Rect LeftZoneLimit = new Rect(0.0f, 0.0f, 0.4f, 0.5f);
	private Rect RightZone = new Rect(0.7f, 0.05f, 0.2f, 0.35f);
	private Rect RightZoneLimit = new Rect(0.6f, 0.0f, 0.4f, 0.5f);
	private Rect[] guiZone = new Rect[2];
	private Rect[] guiZoneLimit = new Rect[2];
	private Rect[] guiCenter = new Rect[2];
	/// <summary>
	/// For each stick, x and y run from -1 to just under 1 across its zone. Index 0 is the left
	/// zone and index 1 the right.
	/// </summary>
	public static Vector2[] StickPosition = new Vector2[2];
			
	void Start () {
		gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
		guiZone[0].x=LeftZone.x*Screen.width;
		guiZone[0].width=LeftZone.width*Screen.width;
		guiZone[0].y=LeftZone.y*Screen.height;
		guiZone[0].height=LeftZone.height*Screen.height;
		guiZoneLimit[0].x=LeftZoneLimit.x*Screen.width;
		guiZoneLimit[0].width=LeftZoneLimit.width*Screen.width;
		guiZoneLimit[0].y=LeftZoneLimit.y*Screen.height;
		guiZoneLimit[0].height=LeftZoneLimit.height*Screen.height;
		guiCenter[0].x=guiZone[0].x+guiZone[0].width/2.0f;
		guiCenter[0].y=guiZone[0].y+guiZone[0].height/2.0f;
		// y starts at the bottom edge of the zone, so both sticks begin with y = -1.
		SetStickGraphic(0, new Vector2(guiCenter[0].x, guiZone[0].y));	//center if started up
		SetStickPosition(0, new Vector2(guiCenter[0].x, guiZone[0].y));	//center if started up

		guiZone[1].x=RightZone.x*Screen.width;
		guiZone[1].width=RightZone.width*Screen.width;
		guiZone[1].y=RightZone.y*Screen.height;
		guiZone[1].height=RightZone.height*Screen.height;
		guiZoneLimit[1].x=RightZoneLimit.x*Screen.width;
		guiZoneLimit[1].width=RightZoneLimit.width*Screen.width;
		guiZoneLimit[1].y=RightZoneLimit.y*Screen.height;
		guiZoneLimit[1].height=RightZoneLimit.height*Screen.height;
		guiCenter[1].x=guiZone[1].x+guiZone[1].width/2.0f;
		guiCenter[1].y=guiZone[1].y+guiZone[1].height/2.0f;
		SetStickGraphic(1, new Vector2(guiCenter[1].x, guiZone[1].y));	//center if started up
		SetStickPosition(1, new Vector2(guiCenter[1].x, guiZone[1].y));	//center if started up
	}

	/// <summary>
	/// Returns 1 for the left limit area, 2 for the right and 0 for neither, so callers subtract 1
	/// to get the index. If both areas contain the point, the left one wins.
	/// </summary>
	int isZoneTouch(Vector2 TouchPosition){
		for (int i=0;i<2;i++) {
			if ((TouchPosition.x>=guiZoneLimit[i].x && TouchPosition.x<guiZoneLimit[i].x+guiZoneLimit[i].width) && (TouchPosition.y>=guiZoneLimit[i].y && TouchPosition.y<guiZoneLimit[i].y+guiZoneLimit[i].height))
		     //is it in the area
				return i+1;
		}
		return 0;
	}
	
	/// <summary>
	/// Clamps the point into [x, x+width-1] and [y, y+height-1], which keeps the stick value just
	/// under 1 at the right and top edges.
	/// </summary>
	Vector2 AdjustPosition(int index, Vector2 TouchPosition){
		//adjust with the neutral point
		Vector2 newPosition;
		newPosition=TouchPosition;
		if (newPosition.x<guiZone[index].x)
			newPosition.x=guiZone[index].x;
		else if (newPosition.x>=guiZone[index].x+guiZone[index].width)
			newPosition.x=guiZone[index].x+guiZone[index].width-1;
		if(newPosition.y<guiZone[index].y)
			newPosition.y=guiZone[index].y;
		else if (newPosition.y>=guiZone[index].y+guiZone[index].height)
			newPosition.y=guiZone[index].y+guiZone[index].height-1;
		return newPosition;
	}
	
	/// <summary>
	/// Index 0 moves the RightStick object and any other index moves LeftStick, using screen
	/// fractions. A negative y leaves the graphic's height unchanged.
	/// </summary>
	void SetStickGraphic(int index, Vector2 TouchPosition){
		if (index!=0) {
			LeftStick.transform.position=new Vector3(TouchPosition.x/Screen.width, LeftStick.transform.position.y, LeftStick.transform.position.z);
			if (TouchPosition.y>=0.0f)
				LeftStick.transform.position=new Vector3(LeftStick.transform.position.x, TouchPosition.y/Screen.height, LeftStick.transform.position.z);
		}else{
			RightStick.transform.position=new Vector3(TouchPosition.x/Screen.width, RightStick.transform.position.y, RightStick.transform.position.z);
			if (TouchPosition.y>=0.0f)
				RightStick.transform.position=new Vector3(RightStick.transform.position.x, TouchPosition.y/Screen.height, RightStick.transform.position.z);
		}
	}
	
	/// <summary>
	/// Example: on a 1000-pixel-wide screen zone 0 starts at 100 with width 200, so its centre is
	/// 200 and half-width 100; a touch at x 250 gives 0.5. A negative y skips the y update.
	/// </summary>
	void SetStickPosition(int index, Vector2 TouchPosition){
		float offset=TouchPosition.x - guiCenter[index].x;
		StickPosition[index].x=offset / (guiZone[index].width/2);
		if (TouchPosition.y>=0.0f) {
			offset=TouchPosition.y - guiCenter[index].y;
			StickPosition[index].y=offset / (guiZone[index].height/2);
		}
	}
	
	/// <summary>
	/// x always returns to centre. y returns to centre only for stick 0 in even controller modes or
	/// stick 1 in odd ones; on the other stick it is passed as -1 and stays where it was.
	/// </summary>
	public void ResetJoystick(int index){
		Vector2 TouchPosition = new Vector2(guiCenter[index].x, -1.0f);
		if (gmanager.GetControllerMode() % 2 == 0) {
			if (index==0)
				TouchPosition.y=guiCenter[index].y;
		} else {
			if (index!=0)
				TouchPosition.y=guiCenter[index].y;
		}
		SetStickGraphic(index, TouchPosition);
		SetStickPosition(index, TouchPosition);
	}

	void Update () {
		int count=Input.touchCount;
		int touchType;
		// Both entries start true. Any touch captured by a stick clears its entry, and sticks
		// still marked true are reset after the loop. If several touches fall in one area, the
		// last one processed sets the value.
		bool[] isSticked=new bool[]{true, true};
		Vector2 AdjustedPosition;
		//check the amount of  touching point
		for (int i=0;i<count;++i){
			Touch touch = Input.GetTouch(i);	//GetTouch:one touch
			touchType=isZoneTouch(touch.position);
			//if one or more touch is actioned, do joystick action
			if (touchType>0) {
				AdjustedPosition=AdjustPosition(touchType-1, touch.position);
				SetStickGraphic(touchType-1, AdjustedPosition);
				SetStickPosition(touchType-1, AdjustedPosition);
				isSticked[touchType-1]=false;
			}
		}
		//reset to neutral point if it isn't more moved 
		if (isSticked[0]) ResetJoystick(0);
		if (isSticked[1]) ResetJoystick(1);
	}
}
