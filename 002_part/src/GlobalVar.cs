/*
 * Loads four comma-separated text assets from Resources in Awake: items, airfields, airplanes and
 * indicators. Each data row is stored as a raw string array in a static dictionary keyed by its
 * first column, so any script can read the tables without a reference. The F_ enums name the
 * column positions used to index those arrays, and parsing to numbers is left to the readers. The
 * object survives scene loads and also holds inspector-assigned airplane prefabs, skybox materials
 * and item icons.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalVar : MonoBehaviour {
    public enum F_Items
    {
        Index = 0,			// アイテムの管理番号
		ProductID,			// アイテムのユニークID ※AndroidやiOSのリテール情報に登録したアイテムのID
        Dollars,	        // 米ドル
        Type,	            // 1:空港 or 2:機体 or 3:インジケーター
	    TypeIndex,	        // Typeによる対象アセット配列のインデックス値
    }
    public enum F_Airfields
    {
        Index = 0,          // 空港の管理番号
        Name,               // 空港名
        Details,            // 空港の説明
        ItemID,             // アイテムID
        SceneFile,          // シーンファイル名
        LenzFlare_X,        //
        LenzFlare_Y,        // 光源の方向（向き、ベクトル）
        LenzFlare_Z,        //
        InitialDirection    // 機体の初期方向
    }
	
	public enum F_Airplanes
    {
        Index = 0,			// 機体の管理番号
        Name,				// 機体名
        Details,			// 機体詳細
        ItemID,				// アイテムID
        Length,             // 機体の長さ
        Width               // 機体幅
    }

    public enum ID_Indicators
    {
        AnalogAltimeter = 0,
        DigitalAltimeter,
        AnalogSpeedometer,
        DigitalSpeedometer,
        AnalogDG,
        DigitalDG,
        AnalogDistancemeter,
        DigitalDistancemeter
    }
	public enum F_Indicators
	{
        Index = 0,          // インジケータの管理番号
        Name,               // インジケータ名
        Details,            // インジケータの説明
        ItemID              // アイテムID
	}

    /// <summary>
    /// GameManaging takes the airplane and airfield counts from these array lengths, so their order
    /// must match the table rows.
    /// </summary>
    public GameObject[] AirplaneObjects;
    public Material[] EquirectangularSkyboxes;

    /// <summary>
    /// These are static and shared by all instances, and each Awake clears and refills them.
    /// </summary>
    public static Dictionary<int, string[]> DB_Items = new Dictionary<int, string[]>();
    public static Dictionary<int, string[]> DB_Airfields = new Dictionary<int, string[]>();
    public static Dictionary<int, string[]> DB_Airplanes = new Dictionary<int, string[]>();
    public static Dictionary<int, string[]> DB_Indicators = new Dictionary<int, string[]>();
    public Texture2D[] ItemIcons;
    

    string pathStr;
    Object dataTxt;
    TextAsset dataAsset;
    string[] textLineArray;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // アイテムデータ
        pathStr = "items";
        dataTxt = Resources.Load(pathStr, typeof(TextAsset));
        dataAsset = (TextAsset)Instantiate(dataTxt);
        DB_Items.Clear();
        // Rows are split on '\n' and fields on ','. The first row is a header and is skipped.
        // Loading stops at the first row whose first field is empty, such as a trailing blank
        // line, so rows after a blank one are never read.
        textLineArray = dataAsset.text.Split('\n');
        Debug.Log("items lines=" + textLineArray.Length);
        for (int i = 1; i < textLineArray.Length; i++)
        {
            string[] line = textLineArray[i].Split(',');
            if (line[0] == string.Empty) break;
            // A row "3,..." is stored under key 3. A repeated key makes Dictionary.Add throw
            // ArgumentException and a non-numeric one throws FormatException, and either one ends
            // Awake.
            DB_Items.Add(int.Parse(line[(int)F_Items.Index]), line);
        }

        // 空港アセットデータ
        pathStr = "airfields";
        // Follows the same steps as the item table, keyed by F_Airfields.Index.
        dataTxt = Resources.Load(pathStr, typeof(TextAsset));
        dataAsset = (TextAsset)Instantiate(dataTxt);
        DB_Airfields.Clear();
        textLineArray = dataAsset.text.Split('\n');
        Debug.Log("Airfields lines=" + textLineArray.Length);
        for (int i = 1; i < textLineArray.Length; i++)
        {
            string[] line = textLineArray[i].Split(',');
            if (line[0] == string.Empty) break;
            DB_Airfields.Add(int.Parse(line[(int)F_Airfields.Index]), line);
        }

        // 機体アセットデータ
        pathStr = "airplanes";
        // Follows the same steps again, keyed by F_Airplanes.Index.
        dataTxt = Resources.Load(pathStr, typeof(TextAsset));
        dataAsset = (TextAsset)Instantiate(dataTxt);
        DB_Airplanes.Clear();
        textLineArray = dataAsset.text.Split('\n');
        Debug.Log("Airplanes lines=" + textLineArray.Length);
        for (int i = 1; i < textLineArray.Length; i++)
        {
            string[] line = textLineArray[i].Split(',');
            if (line[0] == string.Empty) break;
            DB_Airplanes.Add(int.Parse(line[(int)F_Airplanes.Index]), line);
        }
		
		pathStr = "indicators";
        // Follows the same steps again, keyed by F_Indicators.Index.
        dataTxt = Resources.Load(pathStr, typeof(TextAsset));
        dataAsset = (TextAsset)Instantiate(dataTxt);
        DB_Indicators.Clear();
        textLineArray = dataAsset.text.Split('\n');
        Debug.Log("Indicators lines=" + textLineArray.Length);
        for (int i = 1; i < textLineArray.Length; i++)
        {
            string[] line = textLineArray[i].Split(',');
            if (line[0] == string.Empty) break;
            DB_Indicators.Add(int.Parse(line[(int)F_Indicators.Index]), line);
        }
    }
}
