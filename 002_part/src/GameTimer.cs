/*
 * Counts down LimitTime seconds from the start time that GameStart passes in. Each frame it sends
 * the remaining time to the label, and it sends GameFinish to StartAndEnd at zero. StartUp shows
 * the full time and pauses the timer.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {
	public GameObject GameTimerLabel;
	public GameObject StartAndEnd;
	public int LimitTime = 120;
	private float Timer;
	private float StartUpTime;
	
	void Awake(){
		enabled=true;
	}

	void Update () {
		// StartUpTime is a timeSinceLevelLoad value. With LimitTime 120 and a start at 3 s, the
		// timer reads 120 - (33 - 3) = 90 at 33 s.
		Timer = LimitTime - (Time.timeSinceLevelLoad - StartUpTime);
		if (Timer <= 0) {
			Timer = 0;
			StartAndEnd.SendMessage("GameFinish");
		}
		GameTimerLabel.SendMessage("DisplayTime", Timer);
	}
	
	void StartUp(){
		GameTimerLabel.SendMessage("DisplayTime", LimitTime);
		enabled=false;
	}
	
	void GameStart(float SUTimer){
		StartUpTime=SUTimer;
		enabled=true;
	}

	void GameFinish(){
		enabled=false;
	}
}
