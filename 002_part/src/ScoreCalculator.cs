using UnityEngine;

public class ScoreCalculator : MonoBehaviour {
	public GameObject ScoreLabel;
	public GameObject ThisTimeScore;
	public GameObject[] RankingTexts;	// Text_1st ... Text_5th
	private string[] RankingKeys = { "Score1st", "Score2nd", "Score3rd", "Score4th", "Score5th" };
	private int Score;
	private bool ResultFlag;

	void ScoreUpdate(int AddScore){
		Score += AddScore;
		ScoreLabel.SendMessage("DisplayScore", Score);
	}

	/// <summary>
	/// Puts the score into the stored top five once, then shows it and the ranking with its place
	/// (0 when it beats none of the stored scores).
	/// </summary>
	void ShowResult(){
		if (ResultFlag) {
			return;
		}
		ResultFlag = true;
		int Rank = 0;
		for (int i = 0; i < RankingKeys.Length; i++) {
			if (Score > PlayerPrefs.GetInt(RankingKeys[i], 0)) {
				Rank = i + 1;
				break;
			}
		}
		if (Rank > 0) {
			// Lower places move down one; the 5th drops out.
			for (int i = RankingKeys.Length - 1; i >= Rank; i--) {
				PlayerPrefs.SetInt(RankingKeys[i], PlayerPrefs.GetInt(RankingKeys[i - 1], 0));
			}
			PlayerPrefs.SetInt(RankingKeys[Rank - 1], Score);
		}
		ThisTimeScore.SendMessage("ShowThisTimeScore", Score);
		foreach (GameObject RankingText in RankingTexts) {
			RankingText.SendMessage("ShowRanking", Rank);
		}
	}
}
