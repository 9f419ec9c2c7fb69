/*
 * Measures the plane's height above the first collider straight below it, ignoring layer 12, and
 * turns it into two needle angles in static fields that the arrow components read. Awake sizes and
 * places the dial and sets Center, the pivot those arrows rotate about, or loads the Initialize
 * scene when no GameManager exists.
 */
using UnityEngine;

/// @brief アナログ高度計
public class AltimeterAnalog : MonoBehaviour {
    public GUISkin gui;         ///< 自身のスキンセットを指定。
    public static Vector2 Position = new Vector2(0, 0.215f); ///< 機体に対する高度計の表示位置
    public static float Size = 0.15f;   ///< 高度計表示サイズ。幅に対する比率（画面幅に対する比）
    public static Vector2 Center;       ///< 高度計センター位置（Zだけ0としている）
    public static float Altitude;       ///< 機体の現在の高度
    public static float ShortArrowRotation;     ///< 短針の回転
    public static float LongArrowRotation = 0;  ///< 長針の回転
    private int isUnit;   // (0:feet, other:m)
    private GameManaging gmanager = null;
    private int PlaneMask = ~(1 << 12); // 河をあたり判定から除くマスク

	void Awake () {
		if (!GameObject.Find("GameManager")) Application.LoadLevel("Initialize");
        else
        {
            gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
            isUnit = PlayerPrefs.GetInt("isUnit");
            // The height ratio is scaled by width/height so the dial is square in pixels: at
            // 1920x1080, a Size of 0.15 gives 288 by 288.
            Vector2 size = gmanager.VectorRatio2Pixel(Size, Size * Screen.width / Screen.height);
            gameObject.GetComponent<GUITexture>().pixelInset = new Rect(0, -size.y, size.x, size.y);
            // Viewport y counts up from the bottom, so 1 - Position.y puts the dial's top edge
            // Position.y below the top of the screen.
            transform.position = new Vector3(Position.x, 1 - Position.y, transform.position.z);
            Center.x = Position.x + Size / 2;
            Center.y = Position.y + Size * Screen.width / Screen.height / 2;
        }
	}
	
	void Update () {
        Ray ray = new Ray(GameController._ptrPlane.transform.position, -Vector3.up);
        Altitude = 0;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10000f, PlaneMask))
        {
            // 飛行機底部からの距離
            if (isUnit != 0)
                Altitude = Mathf.Round(Mathf.Abs(GameController._ptrPlane.transform.position.y - hit.point.y));
            else // 飛行機底部からの距離
                Altitude = Mathf.Round(Mathf.Abs(GameController._ptrPlane.transform.position.y - hit.point.y) / 0.3048f);

        }
        // The short needle makes one turn per 1000 units and the long one per 100, so 250 gives 90
        // and 900 degrees.
        ShortArrowRotation = 360 * Altitude / 1000;
        LongArrowRotation = 360 * Altitude / 100;
    }
}
