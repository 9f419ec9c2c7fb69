/*
 * Airfield selection screen. The camera slowly spins about its vertical axis over the selected
 * airfield's skybox. Previous and next buttons step the game manager's airfield index and refresh
 * the skybox and lock overlay. The select button, shown only while the lock overlay is hidden,
 * loads the plane selection scene.
 */
using UnityEngine;

// フィールド選択(タイトル時)
public class SelectField : MonoBehaviour {

  public GUISkin gui;								// GUISkin
  public GameObject LockTexture;		// ロック画像

  /// <summary>
  /// Degrees per second; at 20, one full turn takes 18 seconds.
  /// </summary>
  private float cameraRotateSpeed = 20.0f;	// カメラの回転速度
  private float cameraAngleX;							// カメラのX軸角度
  private Skybox skybox;									// スカイボックス
  private GameManaging gmanager;					// ゲーム管理

  void Awake() {
    // ゲーム管理がない場合は初期化画面へ戻す
    if (!GameObject.Find("GameManager")) {
      Application.LoadLevel("Initialize");
    }
    // スカイボックスを取得
    skybox = Camera.main.GetComponent<Skybox>();
  }

  // Use this for initialization
  void Start () {
    // ゲーム管理を取得
    gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
    // 背景の初期化
    changeTerrain(0);
  }

  // 背景を変更する
  private void changeTerrain(int direction) {
    // A positive direction steps forward and a negative one steps back. A direction of 0 only
    // refreshes the skybox and lock overlay, which Start uses to show the current airfield.
    if (direction > 0) {
      gmanager.NextAirfield();
    } else if (direction < 0) {
      gmanager.PreviousAirfield();
    }
    skybox.material = gmanager.GetEquirectangularSkybox(gmanager.GetAirfieldIndex());
    // The overlay's enabled state doubles as the lock flag that OnGUI reads to decide whether to
    // draw the select button.
    LockTexture.GetComponent<GUITexture>().enabled = !gmanager.CheckAirfieldAvailable();
  }

  // Update is called once per frame
  void Update () {
    // 自転
    transform.rotation = Quaternion.Euler(new Vector3(cameraAngleX, transform.rotation.eulerAngles.y + cameraRotateSpeed * Time.deltaTime, 0f));
  }

  void OnGUI() {
    // ボタンのGUISkin
    GUI.skin = gui;
    // 終了ボタン
    if (GUI.Button(gmanager.GetExitButtonRect(), string.Empty, "Back")) {
      Application.LoadLevel("Mainmenu");
    }
    // 空港名
    GUI.Label(gmanager.PositionRatio2Pixel(0.1f, 0.1f, 0.4f, 0.07f), gmanager.GetAirfieldName(gmanager.GetAirfieldIndex()), "itemName");
    GUILayout.BeginArea(gmanager.PositionRatio2Pixel(0.1f, 0.7f, 0.8f, 0.1f));
    // [< ] [ ] [ >]
    GUILayout.BeginHorizontal();
    // [< ]
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.PREV), GUILayout.Width(100f))) {
      changeTerrain(-1);
    }
    GUILayout.FlexibleSpace();
    // [ ]
    if (LockTexture.GetComponent<GUITexture>().enabled == false) {
      if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.SELECT), GUILayout.Width(200f))) {
        Application.LoadLevel("SelectPlane");
      }
    }
    GUILayout.FlexibleSpace();
    // [ >]
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.NEXT), GUILayout.Width(100f))) {
      changeTerrain(1);
    }
    GUILayout.EndHorizontal();
    GUILayout.EndArea();
  }
}
