/*
 * Fixed-viewpoint camera. Start drops it from 1000 units above the origin to 2 units over whatever
 * a downward raycast hits, and keeps that spot. Modes 0 and 1 turn toward the target, narrowing
 * the field of view with distance and adding a pitch offset. Mode 2 sits behind the plane along
 * the line from the kept spot, with its distance and height scaled by plane width.
 */
using UnityEngine;

// 固定視点
public class CameraLookAt : MonoBehaviour
{
  public int Mode;
  public Transform target;            // 追跡するターゲット
  public float damping = 6.0f;        // 回転の減衰量

  private Vector3 HumanPosition;      // 人間の目線
  /// <summary>
  /// Distance at which the field of view reaches its minimum; farther targets are clamped to it.
  /// </summary>
  private float DEF_DynamicRangeFOV = 500f;

  private float OffsetPitch;          // 角度のオフセット
  private float planeWidth;        // 機体の幅
  private GameManaging gmanager;          // ゲーム管理

  // Use this for initialization
  void Start()
  {
    // ゲーム管理を取得
    gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
    // 機体の幅を取得
    planeWidth = gmanager.GetPlaneWidth();
    // コース中央上空に設置
    transform.position = new Vector3(0, 1000, 0);
    Ray ray = new Ray(transform.position, -Vector3.up);  // 1km直下を指すRayを作る
    RaycastHit hit;                                 // 当たり判定格納用の構造体
    if (Physics.Raycast(ray, out hit, 10000))
    {
      transform.position = hit.point + new Vector3(0, 2f, 0);
    }
    HumanPosition = transform.position;
  }

  void LookAtPosition(Vector3 pos)
  {
    // 特定の位置を向けていたとき-10度の角度補正
    transform.LookAt(pos);
    transform.Rotate(Vector3.right, -10f);
  }

  void LookAt(float maxFOV, float minFOV)
  {
    // カメラと機体の間の距離の算出
    float distance = Vector3.Distance(transform.position, target.position);
    distance = Mathf.Clamp(distance, 0, DEF_DynamicRangeFOV);
    // A sine ease runs from maxFOV at distance 0 to minFOV at 500. For example, with max 60, min
    // 20 and distance 250, sin(pi/4) is about 0.707, giving about 31.7.
    float fieldOfView = maxFOV - (maxFOV - minFOV) * Mathf.Sin(3.141592f * distance / (2 * DEF_DynamicRangeFOV));
    gameObject.GetComponent<Camera>().fieldOfView = fieldOfView;

    transform.LookAt(target.position);
    // ピッチ補正角度の計算
    if (target.position.y + 0.1f >= transform.position.y)
    {
      // While the target is level with or above the camera, the offset eases toward 0.4, so the
      // rotation below tilts by up to 0.4 times the field of view in degrees. Otherwise it eases
      // back to 0.
      OffsetPitch = Mathf.LerpAngle(OffsetPitch, 0.4f, 0.05f * Time.deltaTime * damping);
    }
    else
    {
      OffsetPitch = Mathf.LerpAngle(OffsetPitch, 0, 0.03f * Time.deltaTime * damping);
    }
    // 常時、遠方になると機体がフレームアウトするので、カメラと機体の距離を計算。
    transform.Rotate(Vector3.right, fieldOfView * OffsetPitch);
  }

  // Update is called once per frame
  void LateUpdate()
  {
    // ターゲットが存在しない場合は何もしない
    if (!target)
      return;

    // ゲーム画面の高さと幅から、Field Of Viewを計算
    float height = Screen.height;
    float width = Screen.width;
    float fieldOfView = 2f * Mathf.Atan(height / width) * 180f / 3.141592f;
    // 視点の設定
    switch (Mode)
    {
      // 垂直最大より少し下げる
      case 0:
        LookAt(fieldOfView * 0.8f, fieldOfView * 0.07f);
        break;
      // 垂直最大
      case 1:
        LookAt(fieldOfView, fieldOfView * 0.46f);
        break;
      // 後方視点（旧R3）
      case 2:
        gameObject.GetComponent<Camera>().fieldOfView = 33f;
        transform.rotation = Quaternion.LookRotation(target.position - HumanPosition);
        // 機体視点
        float distance = planeWidth * 1.6f;
        transform.position = target.position + new Vector3(0f, planeWidth * 0.25f, 0f);
        transform.position -= transform.rotation * Vector3.forward * distance;
        break;
      default:
        break;
    }

  }
}
