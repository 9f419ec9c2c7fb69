using UnityEngine;

// コックピット
public class CameraCockpit : MonoBehaviour {

	public Transform target;           // 追跡するターゲット

	// Use this for initialization
	void Start () {
		// ゲーム画面の高さと幅から、Field Of Viewを計算
		float height = Screen.height;
		float width = Screen.width;
		// Vertical FOV from the aspect ratio: on 1920x1080 atan(0.5625) gives about 58.7 degrees.
		float fieldOfView = 2f * Mathf.Atan(height / width) * 180f / 3.141592f;
		gameObject.GetComponent<Camera>().fieldOfView = fieldOfView;
	}

	// Update is called once per frame
	void Update () {
    // ターゲットが存在しない場合は何もしない
    if(target==null){
      return;
    }
		// 機体の位置に移動
		GameObject aircraft = GameObject.FindWithTag("Cockpit");
		// Position comes from the object tagged "Cockpit", rotation from target.
		transform.position = aircraft.transform.position;
		// 滑らかに動かしたかったら、Slerpを使う
		transform.rotation = Quaternion.Lerp(transform.rotation,
      ControlCamera.wantedRotation(target.rotation), 10f * Time.deltaTime);
	}
}
