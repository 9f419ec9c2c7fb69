/*
 * Indicator settings screen with four three-way rows (altimeter, speedometer, DG, distance meter)
 * and one two-way unit row (feet or meters). Start reads each choice from PlayerPrefs, defaulting
 * to 0. OnGUI draws each row through a selection helper and writes the value back to PlayerPrefs
 * only when it differs from the held field. Analog and digital choices become selectable only when
 * the ControlItem check passes for their item IDs.
 */
using UnityEngine;

// 設定-表示項目
public class IndicatorsSetting : MonoBehaviour {

  public GUISkin gui;           // GUISkin
  /// <summary>
  /// Each holds the chosen column index, matching the label order in Select3 or Select2, and this
  /// index is what gets stored in PlayerPrefs.
  /// </summary>
  private int isAltimeter;      // 高度計オンオフ
  private int isSpeedometer;    // 速度計オンオフ
  private int isDG;             // 姿勢指示器オンオフ
  private int isDistancemeter;  // 距離計オンオフ
  private int isUnit;           // 単位設定
  private ControlItem controlItem;
  private GameManaging gmanager;
  /// <summary>
  /// These label buffers are refilled on every row draw, since each row writes its own labels
  /// before drawing its grid.
  /// </summary>
  private string[] Select3 = new string[3];
  private string[] Select2 = new string[2];

	/// <summary>
	/// Unlike the other screens, the manager is fetched here in Awake right after the existence
	/// check, since Start only reads PlayerPrefs.
	/// </summary>
	void Awake() {
    // ゲーム管理がない場合はリロード
    if (!GameObject.Find("GameManager")) {
      Application.LoadLevel("Initialize");
		}
    // ゲーム管理を取得
    gmanager = GameObject.Find("GameManager").GetComponent<GameManaging>();
    controlItem = GameObject.Find("GameManager").GetComponent<ControlItem>();
  }

  // Use this for initialization
  void Start () {
		// 設定項目を取得
		isAltimeter = PlayerPrefs.GetInt("isAltimeter", 0);
		isSpeedometer = PlayerPrefs.GetInt("isSpeedometer", 0);
		isDG = PlayerPrefs.GetInt("isDG", 0);
		isDistancemeter = PlayerPrefs.GetInt("isDistancemeter", 0);
    isUnit = PlayerPrefs.GetInt("isUnit", 0);
  }

	// 2択の設定項目
	private int selectHorizontal2(string labelName, int index) {
		// 保存用
		int tIndex = index;
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label (labelName, "indicatorsSettingLabel", GUILayout.MinWidth (330f));
		GUILayout.Space(20f);
    Select2[0] = gmanager.GetText((int)GameManaging.TEXT.FEET);
    Select2[1] = gmanager.GetText((int)GameManaging.TEXT.METER);
		// SelectionGrid returns the clicked index, or the passed one if nothing was clicked. Index
		// 0 shows feet and 1 shows meters.
		int tNewIndex = GUILayout.SelectionGrid(index, Select2, 2, "indicatorsSettingSelect");
		if (tNewIndex != index) {
			tIndex = tNewIndex;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
    return tIndex;
	}
	// 3択の設定項目
  private int selectHorizontal3(string labelName, int analogItemID, int digitalItemID, int index) {
    // 保存用
    int tIndex = index;
    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.Label(labelName, "indicatorsSettingLabel", GUILayout.MinWidth(330f));
    GUILayout.Space(20f);
    // Column 0 is always the no-display label, so index 0 is always selectable.
    Select3[0] = gmanager.GetText((int)GameManaging.TEXT.NODISP);
    if (controlItem.CheckItem(analogItemID)) {
      Select3[1] = gmanager.GetText((int)GameManaging.TEXT.ANALOG);
    } else {
      // A blank label marks a locked choice; the grid still draws it, but the check below refuses
      // to select it.
      Select3[1] = " ";
    }
    if (controlItem.CheckItem(digitalItemID)) {
      Select3[2] = gmanager.GetText((int)GameManaging.TEXT.DIGITAL);
    } else {
      Select3[2] = " ";
    }
    int tNewIndex = GUILayout.SelectionGrid(index, Select3, 3, "indicatorsSettingSelect");
    if (tNewIndex != index) {
      // For example, with the analog item unavailable, clicking column 1 finds a blank label and
      // the old index is returned unchanged.
      if (Select3[tNewIndex] != " ") {
        tIndex = tNewIndex;
      }
    }
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();
    GUILayout.FlexibleSpace();
    return tIndex;
  }

  void OnGUI() {
    // ボタンのGUISkin
    GUI.skin = gui;
    // 終了ボタン
    if (GUI.Button(gmanager.GetExitButtonRect(), string.Empty, "Back")) {
      Application.LoadLevel("Config");
    }
    // 表示項目表示
    GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
    GUILayout.FlexibleSpace();
    GUILayout.BeginVertical();
    GUILayout.FlexibleSpace();
		// 高度計
    int newIndex;
    // Each meter row first maps its analog and digital indicator IDs to item IDs through the game
    // manager before drawing.
    int altimeterItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogAltimeter);
    int altimeterItemID2 = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalAltimeter);
		newIndex = selectHorizontal3(gmanager.GetText((int)GameManaging.TEXT.ALTIMETER), altimeterItemID, altimeterItemID2, isAltimeter);
		// Saving only on change avoids writing PlayerPrefs on every OnGUI pass.
		if (newIndex != isAltimeter) {
			isAltimeter = newIndex;
			PlayerPrefs.SetInt("isAltimeter", isAltimeter);
		}
		// 速度計
    int speedometerItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogSpeedometer);
    int speedometerItemID2 = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalSpeedometer);
    newIndex = selectHorizontal3(gmanager.GetText((int)GameManaging.TEXT.SPEEDOMETER), speedometerItemID, speedometerItemID2, isSpeedometer);
		if (newIndex != isSpeedometer) {
			isSpeedometer = newIndex;
			PlayerPrefs.SetInt("isSpeedometer", isSpeedometer);
		}
		// 姿勢指示器
    int DGItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogDG);
    int DGItemID2 = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalDG);
    newIndex = selectHorizontal3(gmanager.GetText((int)GameManaging.TEXT.DG), DGItemID, DGItemID2, isDG);
		if (newIndex != isDG) {
			isDG = newIndex;
			PlayerPrefs.SetInt("isDG", isDG);
		}
		// 距離計
    int distancemeterItemID = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.AnalogDistancemeter);
    int distancemeterItemID2 = gmanager.GetIndicatorItemID((int)GlobalVar.ID_Indicators.DigitalDistancemeter);
    newIndex = selectHorizontal3(gmanager.GetText((int)GameManaging.TEXT.DISTANCEMETER), distancemeterItemID, distancemeterItemID2, isDistancemeter);
		if (newIndex != isDistancemeter) {
			isDistancemeter = newIndex;
			PlayerPrefs.SetInt("isDistancemeter", isDistancemeter);
		}
		// 単位
    newIndex = selectHorizontal2(gmanager.GetText((int)GameManaging.TEXT.UNIT), isUnit);
		if (newIndex != isUnit) {
			isUnit = newIndex;
			PlayerPrefs.SetInt("isUnit", isUnit);
		}
    GUILayout.EndVertical();
		GUILayout.Space(50f);
    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
  }
}
