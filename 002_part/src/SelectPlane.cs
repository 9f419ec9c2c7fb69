/*
 * Aircraft selection screen driven by moveFlag. In phase 1 the current model slides sideways out
 * of view and is replaced by the newly indexed aircraft, placed off to the other side. Phase 2
 * slides it in and recentres it, and phase 0 spins it in place while the name and buttons are
 * shown. Start runs with zero speed, so the first model appears centred within two frames.
 */
using UnityEngine;

// 機体選択
public class SelectPlane : MonoBehaviour {

	public GUISkin gui;								// GUISkin
	public GameObject LockTexture;		// ロック画像

	private GameObject planeObject;

	private float slideSpeed = 30f;
	private float rotateSpeed = 20f;
  private float cameraHeight = 0.36f;
	private float planeDistance = 1.4f;			// 機体間の距離
	private float moveDistance = 5f;				// 移動距離
	private float moveSpeed;								// 移動速度
	private float moveLength;								// 移動量の計算
	private int moveFlag = 1;								// 移動フラグ
	private bool isAvailable;								// 使用可能か
	private GameManaging gmanager;					// ゲーム管理

  void Awake() {
    GameObject gObject = GameObject.Find("GameManager");
    // ゲーム管理がない場合はメインメニューへ戻す
    if (!gObject) {
      Application.LoadLevel("Mainmenu");
			return;
		}
    gmanager = gObject.GetComponent<GameManaging>();
    Skybox skybox = Camera.main.GetComponent<Skybox>();
    skybox.material = gmanager.GetEquirectangularSkybox(gmanager.GetAirfieldIndex());
  }

  // Use this for initialization
  void Start () {
		AdMobManager.instance.show();
    setCameraHeight();
    setSliding(0);
  }

  // Update is called once per frame
  void Update () {
    // 移動中か
	  if (moveFlag == 0) {
      // 自転
      planeObject.transform.rotation = Quaternion.Euler(new Vector3(0f, planeObject.transform.rotation.eulerAngles.y + rotateSpeed * Time.deltaTime, 0f));
			LockTexture.GetComponent<GUITexture>().enabled = !isAvailable;
		// 移動中はスライド
		} else {
			Sliding();
	  }
  }

  // カメラの高さを設定する
  private void setCameraHeight() {
    // Camera height grows with plane length: with a length of 10 it sits at 0.36 + 2 = 2.36.
    transform.position = new Vector3(transform.position.x, cameraHeight + gmanager.GetPlaneLength()/5, transform.position.z);
  }
  // スライド
  private void Sliding() {
		// 移動量
		float dPosition = moveSpeed * Time.deltaTime;
		// 古い機体は右か左に移動しながら消える
		if (planeObject) {
			planeObject.transform.Translate(new Vector3(dPosition, 0f, 0f), Camera.main.transform);
		}
		// 移動した距離
		moveLength += Mathf.Abs(dPosition);
		// 移動が終了したら
		if (moveLength >= moveDistance) {
			// 中心に戻す
			if (planeObject) {
				// Removes any overshoot from the last step; in phase 2 this leaves the new model
				// exactly centred.
				planeObject.transform.Translate(new Vector3(-planeObject.transform.position.x, 0f, 0f), Camera.main.transform);
			}
			// 終了判定
      switch (moveFlag) {
        // 古い機体削除
        case 1:
          // 機体交換
          if (planeObject) {
            Destroy(planeObject);
          }
          // A negative speed comes from the next button and a positive one from the previous
          // button; zero keeps the index for the first display.
          if (moveSpeed < 0f) {
            gmanager.NextAirplane();
          } else if (moveSpeed > 0f) {
	          gmanager.PreviousAirplane();
          }
					int planeIndex = gmanager.GetAirplaneIndex();
					// The new model starts on the side opposite the motion. For a speed of -30,
					// sign is 1, so it appears 5 units to the camera's right and slides left into
					// the centre.
					float sign = moveSpeed == 0f ? 0f : -Mathf.Sign(moveSpeed);
					Debug.Log("planeIndex=" + planeIndex);
          planeObject = (GameObject)Instantiate(gmanager.GetAirplaneObject(planeIndex), transform.right * sign * moveDistance + transform.forward * (gmanager.GetPlaneLength() + planeDistance), Quaternion.Euler(0f, 180f, 0f));
          isAvailable = gmanager.CheckAirplaneAvailable();
					// With zero speed, moveLength is set to the full distance, so the next frame
					// finishes phase 2 at once without sliding.
					moveLength = moveSpeed == 0f ? moveDistance : 0f;
					moveFlag ++;
          break;
        // 終了
        case 2:
          moveFlag = 0;
          break;
      }
		}
  }
  // スライドの設定
  // direction < 0 右へスライド
	// direction = 0 初期表示
  // direction > 0 左へスライド
  private void setSliding(int direction) {
		moveFlag = 1;
		// For example, the next button passes 1, giving a speed of -30, so the models slide left
		// at 30 units per second.
		moveSpeed = -direction * slideSpeed;
		moveLength = moveSpeed == 0f ? moveDistance : 0f;
		// The overlay is hidden during the slide; Update sets it from isAvailable once the new
		// model is idle.
		LockTexture.GetComponent<GUITexture>().enabled = false;
  }

  void OnGUI () {
    // ボタンのGUISkin
    GUI.skin = gui;
    // 終了ボタン
    if (GUI.Button(gmanager.GetExitButtonRect(), string.Empty, "Back")) {
      Application.LoadLevel("SelectField");
    }
		// The name and buttons are drawn only while idle, so no new slide can start mid-animation.
		if (moveFlag == 0) {
    // 機体名
    GUI.Label(gmanager.PositionRatio2Pixel(0.1f, 0.1f, 0.3f, 0.1f), gmanager.GetAirplaneName(gmanager.GetAirplaneIndex()), "itemName");
    GUILayout.BeginArea(gmanager.PositionRatio2Pixel(0.1f, 0.7f, 0.8f, 0.1f));
    GUILayout.BeginHorizontal();
    // [< ]
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.PREV), GUILayout.Width(100f))) {
      setSliding(-1);
    }
    GUILayout.FlexibleSpace();
    // [ ]
    if (LockTexture.GetComponent<GUITexture>().enabled == false) {
      if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.TAKEOFF), GUILayout.Width(200f))) {
        Application.LoadLevel("SelectGameMode");
      }
    }
    GUILayout.FlexibleSpace();
    // [ >]
    if (GUILayout.Button(gmanager.GetText((int)GameManaging.TEXT.NEXT), GUILayout.Width(100f))) {
      setSliding(1);
    }
    GUILayout.EndHorizontal();
    GUILayout.EndArea();
		}
  }
}
