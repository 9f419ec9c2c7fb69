/*
 * Chase camera that each LateUpdate eases its yaw toward the target's yaw and its height toward
 * target height plus height, each by a damping factor times frame time. It then sits distance
 * units behind the target along the eased yaw and looks at the target.
 */
using UnityEngine;

// 外部カメラ
public class CameraChase : MonoBehaviour {

  public Transform target;                              // 追跡するターゲット
  public float distance = 7.0f;                         // カメラと地面の距離
  public float height = 1.2f;                           // カメラの高さ
  public float heightDamping = 5.0f;                   	// 高さの遅延量
  public float rotationDamping = 10.0f;                	// 回転の遅延量


  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void LateUpdate () {
    // ターゲットないときは処理しない
    if( !target ) return;
    
    // ターゲットから現在の情報
    float targetRotationAngle = target.eulerAngles.y;
    float currentRotationAngle = transform.eulerAngles.y;

    // 回転量の計算
    currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDamping * Time.deltaTime);

    // 回転を求める
    Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

    // ターゲットから、現在の高さを算出
    float aimHeight = target.position.y + height;
    float newHeight = transform.position.y;

		// 高さを変更する
    newHeight = Mathf.Lerp(newHeight, aimHeight, heightDamping * Time.deltaTime);

    // ターゲットの横位置・手前の距離を移動
    transform.position = target.position;
    // With an eased yaw of 90 degrees the rotated forward is +X, so at distance 7 the camera lands
    // 7 units on the target's -X side.
    transform.position -= currentRotation * Vector3.forward * distance;
    
    // 現在の高さに設定
    transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
    
    // カメラはターゲットを見る
    transform.LookAt(target);
  }
}
