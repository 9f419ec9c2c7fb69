/*
 * Declares only two private static fields, a float and a zeroed Vector3.
 */
using UnityEngine;

public class CompassManager : MonoBehaviour
{


  private static float initialDirection = 0.0f; // 初期時の機体方向
  private static Vector3 initialSlope = Vector3.zero;
}
