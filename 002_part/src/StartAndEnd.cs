using UnityEngine;

public class StartAndEnd : MonoBehaviour {
	public GameObject GameTimer;
	public GameObject BalloonGenerator;
	public GameObject CountDownLabel;
	public GameObject ScoreCalculator;
	private float StartUpTime;
	private bool FinishFlag;

	/// <summary>
	/// Holds the timer and the generator until the countdown ends.
	/// </summary>
	void Start () {
		StartUpTime = Time.timeSinceLevelLoad;
		GameTimer.SendMessage("StartUp");
		BalloonGenerator.SendMessage("StartUp");
	}

	void Update () {
		float Timer = Time.timeSinceLevelLoad - StartUpTime;
		CountDownLabel.SendMessage("StartUpTimerUpdate", Timer);
		// Once past the countdown the game starts and this stops counting; messages still reach it.
		if (Timer > 3.0f) {
			GameTimer.SendMessage("GameStart", Time.timeSinceLevelLoad);
			BalloonGenerator.SendMessage("GameStart");
			enabled = false;
		}
	}

	/// <summary>
	/// Time up: stops the game and shows the result at once.
	/// </summary>
	void GameFinish(){
		if (StopGame()) {
			ShowResult();
		}
	}

	/// <summary>
	/// Crash or lost signal: stops the game; FinishByPlaneAccident's button sends ShowResult.
	/// </summary>
	void GameFinishByAccident(){
		StopGame();
	}

	void ShowResult(){
		ScoreCalculator.SendMessage("ShowResult");
	}

	// Returns false when the game was already stopped.
	private bool StopGame(){
		if (FinishFlag) {
			return false;
		}
		FinishFlag = true;
		enabled = false;
		GameTimer.SendMessage("GameFinish");
		BalloonGenerator.SendMessage("GameFinish");
		CountDownLabel.SendMessage("GameFinish");
		return true;
	}
}
