/*
 * Builds the store's product list from the item table GlobalVar loaded and passes it to a
 * Purchaser. It then answers ownership and item-field queries by item index, where each index is a
 * key of GlobalVar.DB_Items. Start must run before any purchase, restore or paid ownership call,
 * since those use the Purchaser it creates.
 */
using UnityEngine;
using System.Linq;
using Obtanix.Purchasing;

public class ControlItem : MonoBehaviour {
	[SerializeField] string googlePlayPublicKey;
	public GameObject gameObjectReceiver;
	GlobalVar gvar;

	private int NumItems;
	Purchaser purchaser;

	// Use this for initialization
	void Start () {
		gameObjectReceiver = GameObject.Find("UnityGameObjectReceiver");
		DontDestroyOnLoad(gameObjectReceiver);

		gvar = GameObject.Find("GlobalVariables").GetComponent<GlobalVar> ();

		NumItems = GlobalVar.DB_Items.Count;
		Debug.Log ("NumItems=" + NumItems);

		// list up all items
		string[] productIds = Enumerable.Range(0, NumItems).Select(i =>
						{
							string[] item = GlobalVar.DB_Items[i];
							return item[(int)GlobalVar.F_Items.ProductID]; }).ToArray();

		// initialize Purchaser
		purchaser = new Purchaser(googlePlayPublicKey, productIds);
		purchaser.Initialize();
	}

	public void PurchaseItem(int itemIndex) {
		string prodId = GetItemProductID (itemIndex);
		purchaser.BuyProductID(prodId);
	}

	/// <summary>
	/// Indices outside 0..NumItems-1 count as not owned. An item whose product ID is "default"
	/// counts as owned without asking the Purchaser.
	/// </summary>
	public bool CheckItem(int ItemIndex) {
		if (ItemIndex < 0) {
			return false;
		}
		if (ItemIndex >= NumItems) {
			return false;
		}

		string[] items = GlobalVar.DB_Items[ItemIndex];
		string prodId = items[(int)GlobalVar.F_Items.ProductID];

		if (prodId.Equals("default")) {
			return true;
		}

		return purchaser.HasPurchased(prodId);
	}

	// refer to index by product id
	public int GetItemIndex(string productId) {
		for (int i = 0; i < NumItems; i++) {
			string[] item = GlobalVar.DB_Items[i];
			if (item[(int)GlobalVar.F_Items.ProductID].Equals (productId)) {
				return i;
			}
		}
		return -1;
	}

	public int GetNumItems() {
		return NumItems;
	}

	void OnDestroy() {
	}

	public void RefreshItemList() {
		purchaser.RestorePurchases();
    }

	public Texture2D GetItemIcon(int index) {
		return gvar.ItemIcons [index];
	}

	public int GetItemType(int index) {
		string[] item = GlobalVar.DB_Items[index];
		// The Type column is parsed as an integer, and a non-numeric cell throws FormatException.
		return int.Parse(item[(int)GlobalVar.F_Items.Type]);
	}

	public int GetItemTypeIndex(int index) {
		string[] item = GlobalVar.DB_Items[index];
		return int.Parse(item [(int)GlobalVar.F_Items.TypeIndex]);
	}

	public float GetItemPrice(int index) {
		string[] item = GlobalVar.DB_Items[index];
		return float.Parse(item[(int)GlobalVar.F_Items.Dollars]);
	}

	public string GetItemProductID(int index) {
		string[] item = GlobalVar.DB_Items[index];
		return item[(int)GlobalVar.F_Items.ProductID];
	}

	public string GetIndicatorName(int index) {
		string[] item = GlobalVar.DB_Indicators[index];
		return item[(int)GlobalVar.F_Indicators.Name];
	}

	public string GetIndicatorDetails(int index) {
		string[] item = GlobalVar.DB_Indicators[index];
		return item[(int)GlobalVar.F_Indicators.Details];
	}

}
