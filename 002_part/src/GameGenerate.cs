/*
 * Spawns the balloon game-mode object when the GameManaging component's GameMode is 1. GameMode 0
 * spawns nothing.
 */
using UnityEngine;

public class GameGenerate : MonoBehaviour {
	private GameManaging gmanaging;
	public GameObject Mode_BalloonGame;
	private bool GameKey;
	private bool GameKey_Sub;
	private GameObject GameMode;	

	/// <summary>
	/// Loading the Loading scene arms GameKey_Sub, which sets GameKey. The next scene load runs the
	/// switch once and disarms both keys, so the mode object appears in the scene loaded after
	/// Loading.
	/// </summary>
	void OnLevelWasLoaded(int level){
		if(Application.loadedLevelName == "Loading"){
			GameKey_Sub=true;
		}
		if (GameKey) {	//Do once
			gmanaging = gameObject.GetComponent<GameManaging>();
			switch(gmanaging.GameMode){
			case 0:
				break;
			case 1:
				GameMode =(GameObject)Instantiate(Mode_BalloonGame, Vector3.zero, transform.rotation);
				break;
			}
			GameKey=false;
			GameKey_Sub=false;
		}
		if (GameKey_Sub) {
			GameKey=true;
		}
	}

	void Update () {
	}
}
