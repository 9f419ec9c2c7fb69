/*
 * Draws the long altimeter needle in each OnGUI by turning the GUI matrix by
 * AltimeterAnalog.LongArrowRotation around the dial centre and stretching its texture over the
 * whole dial rect. Start converts the dial's shared size, position and centre ratios to pixels
 * once.
 */
using UnityEngine;

/// @brief AltimeterのLongArrowを制御するクラス
/// @see AltimeterAnalog.LongArrowRotation
/// @see AltimeterAnalog.ShortArrowRotation

public class AltimeterLongArrow : MonoBehaviour {
    Vector2 Size;
    Vector2 Position;
    Vector2 Center;
    private GameManaging gmanager;

    void Awake()
    {
        if (!GameObject.Find("GameManager")) Application.LoadLevel("Initialize");
        gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
    }
    void Start () {
        // 初期化処理
        Size = gmanager.VectorRatio2Pixel(AltimeterAnalog.Size, AltimeterAnalog.Size * Screen.width / Screen.height);
        Position = gmanager.VectorRatio2Pixel(AltimeterAnalog.Position.x, AltimeterAnalog.Position.y);
        Center = gmanager.VectorRatio2Pixel(AltimeterAnalog.Center.x, AltimeterAnalog.Center.y);
    }
	
    void OnGUI()
    {
        // 描画
        GUIUtility.RotateAroundPivot(AltimeterAnalog.LongArrowRotation, Center);
        GUI.DrawTexture(new Rect(Position.x, Position.y, Size.x, Size.y), gameObject.GetComponent<GUITexture>().texture);
    }
}
