/*
 * Loading screen. Start begins an asynchronous load, with priority 0, of the airfield scene named
 * by the game manager. OnGUI shows its progress as a rounded percentage until the load is done.
 */
using UnityEngine;

// ローディング
public class Loading : MonoBehaviour {

  public GUISkin gui;                           // GUISkin
  private GameManaging gmanager;                // ゲーム管理
  private AsyncOperation async;                 // 非同期シーン

  void Awake() {
    GameObject gObject = GameObject.Find("GameManager");
    // ゲーム管理がない場合はメインメニューへ戻す
		if (!gObject) {
      Application.LoadLevel("Mainmenu");
      return;
    }
    // ゲーム管理を取得
    gmanager = gObject.GetComponent<GameManaging>();
  }

  // Use this for initialization
  void Start () {
    // シーンを読み込む
    async = Application.LoadLevelAsync(gmanager.GetAirfieldScenename());
    async.priority = 0;
  }

  void OnGUI() {
    // GUISkinを適用
    GUI.skin = gui;
    // ロード中表示
    if (async != null) {
      if (!async.isDone) {
        // A progress of 0.45 shows as Loading...45%.
        GUI.Label(gmanager.PositionRatio2Pixel(0.3f, 0.5f, 0.4f, 0.1f), "Loading..." + Mathf.RoundToInt(async.progress * 100) + "%", "Loading");
      }
    }
  }
}
