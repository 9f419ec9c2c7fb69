/*
 * Ends the round when the plane crashes or leaves signal range. The first time either happens, it
 * sends GameFinishByAccident to its own GameObject. It then draws a button whose press sends
 * ShowResult and hides that button. The crash state comes from the first ControlAirplane found,
 * and signal loss from SignalControl.
 */
using UnityEngine;

public class FinishByPlaneAccident : MonoBehaviour {
	public GUISkin gui;
	private GameManaging gmanager;
	private ControlAirplane controlAirplane;
	private bool CrashButtonFlag = true;
	private bool SignalButtonFlag = true;
	private bool MessageSendFlag = true;

	void Awake () {
		GameObject gmanagerObject = GameObject.Find("GameManager");
		gmanager = gmanagerObject.GetComponent<GameManaging>();
	}

	void Start () {
		controlAirplane = FindObjectOfType(typeof(ControlAirplane)) as ControlAirplane;
	}

	void Update () {
	}

	void OnGUI () {
		GUI.skin = gui;
		// Crash is checked first. Once the crash button is pressed, the signal branch can still
		// show its own button, but MessageSendFlag stops a second finish message.
		if (controlAirplane._Crashed && CrashButtonFlag) {
			if (MessageSendFlag) {
				SendMessage ("GameFinishByAccident");
				MessageSendFlag=false;
			}
			if (GUI.Button(gmanager.PositionRatio2Pixel(0.4f, 0.6f, 0.2f, 0.1f), gmanager.GetText((int)GameManaging.TEXT.CRASHED))){	//retry button
				SendMessage ("ShowResult");
				CrashButtonFlag=false;
			}
		} else if ((!SignalControl.isOnSignal()) && SignalButtonFlag) {
			if (MessageSendFlag) {
				SendMessage ("GameFinishByAccident");
				MessageSendFlag=false;
			}
			if(GUI.Button(gmanager.PositionRatio2Pixel(0.35f, 0.6f, 0.3f, 0.1f), gmanager.GetText((int)GameManaging.TEXT.OUTOFSIGNAL))){	//backtosignal button
				SendMessage ("ShowResult");
				SignalButtonFlag=false;
			}
		}
	}
}
