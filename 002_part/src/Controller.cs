/*
 * Controller settings screen. A single button shows the current controller mode's name and asks
 * the game manager to advance the mode when pressed. Eight scene textures, found by name in Start,
 * are switched so only the left and right pair for the current mode shows. This visibility is
 * recomputed on every OnGUI call, so it follows the mode as soon as it changes.
 */
using UnityEngine;

// 設定-コントローラー
public class Controller : MonoBehaviour {

	public GUISkin gui;						// GUISkin

  private GameManaging gmanager;// ゲーム管理
  private GUITexture mode1L;
  private GUITexture mode2L;
  private GUITexture mode3L;
  private GUITexture mode4L;
  private GUITexture mode1R;
  private GUITexture mode2R;
  private GUITexture mode3R;
  private GUITexture mode4R;

  /// <summary>
  /// Without a GameManager object the Initialize scene is loaded, because Start reads the manager
  /// from it.
  /// </summary>
  void Awake() {
    // ゲーム管理がない場合はリロード
    if (!GameObject.Find("GameManager")) {
      Application.LoadLevel("Initialize");
    }
  }

	// Use this for initialization
	void Start () {
    gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
    mode1L = GameObject.Find("mode1L").GetComponent<GUITexture>();
    mode2L = GameObject.Find("mode2L").GetComponent<GUITexture>();
    mode3L = GameObject.Find("mode3L").GetComponent<GUITexture>();
    mode4L = GameObject.Find("mode4L").GetComponent<GUITexture>();
    mode1R = GameObject.Find("mode1R").GetComponent<GUITexture>();
    mode2R = GameObject.Find("mode2R").GetComponent<GUITexture>();
    mode3R = GameObject.Find("mode3R").GetComponent<GUITexture>();
    mode4R = GameObject.Find("mode4R").GetComponent<GUITexture>();
  }

  // Update is called once per frame
  void Update () {
	}

	void OnGUI() {
    // ボタンのGUISkin
    GUI.skin = gui;
		// 終了ボタン
		if (GUI.Button(gmanager.GetExitButtonRect(), string.Empty, "Back")) {
			Application.LoadLevel("Config");
		}
    // その他
    // [x]
    GUILayout.BeginArea(new Rect(0, Screen.height/2, Screen.width, Screen.height/2));
    GUILayout.FlexibleSpace();
    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.BeginVertical();
    // Hide all eight first, so exactly one pair is enabled after the switch below.
    mode1L.enabled = false;
    mode2L.enabled = false;
    mode3L.enabled = false;
    mode4L.enabled = false;
    mode1R.enabled = false;
    mode2R.enabled = false;
    mode3R.enabled = false;
    mode4R.enabled = false;
    string modeName;
    switch (gmanager.GetControllerMode()) {
      case 0:
        modeName = gmanager.GetText((int)GameManaging.TEXT.MODE1);
        mode1L.enabled = true;
        mode1R.enabled = true;
        break;
      case 1:
        modeName = gmanager.GetText((int)GameManaging.TEXT.MODE2);
        mode2L.enabled = true;
        mode2R.enabled = true;
        break;
      case 2:
        modeName = gmanager.GetText((int)GameManaging.TEXT.MODE3);
        mode3L.enabled = true;
        mode3R.enabled = true;
        break;
      // Any mode value other than 0, 1 or 2 falls here and shows the fourth mode.
      default:
        modeName = gmanager.GetText((int)GameManaging.TEXT.MODE4);
        mode4L.enabled = true;
        mode4R.enabled = true;
        break;
    }
    if (GUILayout.Button(modeName, GUILayout.MinHeight(100f), GUILayout.MinWidth(500f))) {
      gmanager.NextControllerMode();
    }
    GUILayout.EndVertical();
    GUILayout.Space(50f);
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
	}
}
