/*
 * Draws the short altimeter needle by rotating the GUI matrix by
 * AltimeterAnalog.ShortArrowRotation about the dial centre, then drawing its texture over the
 * whole dial rect. Pixel sizes come from the dial's static ratios.
 */
using UnityEngine;

/// @brief AltimeterのShortArrowを制御するクラス
/// @see AltimeterAnalog.ShortArrowRotation
/// @see AltimeterAnalog.LongArrowRotation

public class AltimeterShortArrow : MonoBehaviour {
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
        // These values are fixed at Start, so a later change in screen size is not picked up.
        Size = gmanager.VectorRatio2Pixel(AltimeterAnalog.Size, AltimeterAnalog.Size * Screen.width / Screen.height);
        Position = gmanager.VectorRatio2Pixel(AltimeterAnalog.Position.x, AltimeterAnalog.Position.y);
        Center = gmanager.VectorRatio2Pixel(AltimeterAnalog.Center.x, AltimeterAnalog.Center.y);
	}
    void OnGUI()
    {
        GUIUtility.RotateAroundPivot(AltimeterAnalog.ShortArrowRotation, Center);
        GUI.DrawTexture(new Rect(Position.x, Position.y, Size.x, Size.y), gameObject.GetComponent<GUITexture>().texture);
    }

}
