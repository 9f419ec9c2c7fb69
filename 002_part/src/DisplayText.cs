/*
 * Writes text into the UILabel on the same object, chosen by the message other objects send. It
 * can show the score, an mm:ss:hh clock, a start countdown, a finish notice, or one saved ranking
 * entry picked by this object's name.
 */
using UnityEngine;

public class DisplayText : MonoBehaviour {
	private UILabel Label;
	
	void Awake () {
		Label = this.gameObject.GetComponent<UILabel> ();
	}
	
	void Update () {
	}
	
	void DisplayScore(int Score){
		Label.text = Score + "pt";
	}
	
	void DisplayTime(float Timer){
		// Rounded to whole hundredths first, so float error doesn't drop one.
		int Second = (int)(Timer * 100 + 0.5f) / 100;
		int Hundredths = (int)(Timer * 100 + 0.5f) % 100;
		// Example: 75.456 s gives 7546 hundredths, so Second is 75 and Hundredths is 46. Then
		// Minute becomes 1 and Second 15, shown as 01:15:46.
		int Minute = Second / 60;
		Second -= Minute * 60;
		Label.text = Minute.ToString ("00") + ":" + Second.ToString ("00") + ":" + Hundredths.ToString ("00");
	}
	
	void GameFinish(){
		Label.text = "Finish!!";
	}
	void StartUpTimerUpdate(float Timer){
		// The label reads 3, 2, 1 over the first three seconds and is cleared after 3. A Timer of
		// 0 or less leaves the text as it was.
		if (Timer > 3.0f) {
			Label.text="";
		} else if (Timer > 2.0f) {
			Label.text="1";
		} else if (Timer > 1.0f) {
			Label.text="2";
		} else if (Timer > 0.0f) {
			Label.text="3";
		} 
	}
	
	void ShowThisTimeScore(int score){
		Label.text = "Score : " + score +" pt";
	}

	void ShowRanking(int UpdatedScoreText){
		// The rank shown depends only on the GameObject name; any name other than Text_1st to
		// Text_5th leaves the text unchanged. Missing PlayerPrefs keys read as 0.
		string myName = this.transform.name; 
		if (myName == "Text_1st") {
			int ThisScore = PlayerPrefs.GetInt("Score1st",0);
			Label.text = "1st  "+ThisScore+" pt";
		}
		if (myName == "Text_2nd") {
			int ThisScore = PlayerPrefs.GetInt("Score2nd",0);
			Label.text = "2nd  "+ThisScore+" pt";
		}
		if (myName == "Text_3rd") {
			int ThisScore = PlayerPrefs.GetInt("Score3rd",0);
			Label.text = "3rd  "+ThisScore+" pt";
		}
		if (myName == "Text_4th") {
			int ThisScore = PlayerPrefs.GetInt("Score4th",0);
			Label.text = "4th  "+ThisScore+" pt";
		}
		if (myName == "Text_5th") {
			int ThisScore = PlayerPrefs.GetInt("Score5th",0);
			Label.text = "5th  "+ThisScore+" pt";
		}
		// Only the label whose rank matches UpdatedScoreText (1 to 5) turns yellow. A value of 0
		// or any other value changes no colour.
		switch (UpdatedScoreText) {
		case 0:
			break;
		case 1:
			if (myName == "Text_1st") {
				Label.color = Color.yellow;
			}
			break;
		case 2:
			if (myName == "Text_2nd") {
				Label.color = Color.yellow;
			}
			break;
		case 3:
			if (myName == "Text_3rd") {
				Label.color = Color.yellow;
			}
			break;
		case 4:
			if (myName == "Text_4th") {
				Label.color = Color.yellow;
			}
			break;
		case 5:
			if (myName == "Text_5th") {
				Label.color = Color.yellow;
			}
			break;
		}
	}
}
