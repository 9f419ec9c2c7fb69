/*
 * Draws the game mode menu with the immediate-mode GUI: a back button to SelectPlane, then two
 * buttons centred on the screen. Each button stores a mode number on the GameManager's
 * GameManaging and loads Loading. Awake reloads Initialize when no GameManager exists, because
 * Start and OnGUI read gmanager from it.
 */
using UnityEngine;

// ゲームモード選択
public class SelectGameMode : MonoBehaviour {

  private GameManaging gmanager;        // ゲーム管理
  public GUISkin gui;                   // GUISkin

  void Awake() {
    // ゲーム管理がない場合はリロード
    if (!GameObject.Find("GameManager")) {
      Application.LoadLevel("Initialize");
    }
  }

	// Use this for initialization
	void Start () {
    // ゲーム管理を取得
    gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
	}

  void OnGUI() {
    // ボタンのGUISkin
    GUI.skin = gui;
    // 終了ボタン
    if (GUI.Button(gmanager.GetExitButtonRect(), string.Empty, "Back")) {
      Application.LoadLevel("SelectPlane");
    }
    // The FlexibleSpace before and after both the horizontal and the vertical group centres the
    // label and buttons on the screen.
    GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
    GUILayout.FlexibleSpace();
    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.BeginVertical();
    // [ゲームモード]
    GUILayout.Label(gmanager.GetText((int)GameManaging.TEXT.GAMEMODE));
    // [フライト] GameGenerate makes the mode's objects in the level loaded after Loading.
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.FLY), GUILayout.MinHeight(100f), GUILayout.MinWidth(300f))) {
      // This menu sets only two mode numbers: 0 for flight and 1 for balloons.
      gmanager.GameMode = 0;
      Application.LoadLevel("Loading");
    }
    GUILayout.Space(30f);
    // [バルーン]
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.BALLOON), GUILayout.MinHeight(100f))) {
      gmanager.GameMode = 1;
      Application.LoadLevel("Loading");
    }
    GUILayout.EndVertical();
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
  }
}
