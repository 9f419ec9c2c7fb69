/*
 * Settings menu screen with a back button to the main menu. It also draws two stacked, centred
 * buttons that load the controller and indicator settings scenes, with their labels looked up from
 * the game manager.
 */
using UnityEngine;

// 設定画面
public class Config : MonoBehaviour {

  private GameManaging gmanager;        // ゲーム管理
  public GUISkin gui;                   // GUISkin

  /// <summary>
  /// Without a GameManager object the Initialize scene is loaded instead, since Start and OnGUI
  /// depend on it.
  /// </summary>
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

  // Update is called once per frame
	void Update () {
	}

  void OnGUI() {
    // ボタンのGUISkin
    GUI.skin = gui;
    // 終了ボタン
    if (GUI.Button(gmanager.GetExitButtonRect(), string.Empty, "Back")) {
      Application.LoadLevel("Mainmenu");
    }
    // その他
    // [x]
    GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
    // Flexible spaces on both sides of each group centre the button column in the full-screen
    // area.
    GUILayout.FlexibleSpace();
    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.BeginVertical();
    // [コントローラー]
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.CONTROLLER), GUILayout.MinHeight(100f), GUILayout.MinWidth(300f))) {
      Application.LoadLevel("Controller");
    }
    GUILayout.Space(30f);
    // [表示]
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.INDICATORS), GUILayout.MinHeight(100f))) {
      Application.LoadLevel("Indicators");
    }
    GUILayout.EndVertical();
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
  }
}
