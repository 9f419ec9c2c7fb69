// Stand-in for the app-store billing client Obtanix.Purchasing.Purchaser. It answers unpaid: a
// purchase is refused and logged, a restore restores nothing, and HasPurchased is false except for
// a product that a test's own call put in TestBought.
using System.Collections.Generic;
using UnityEngine;

namespace Obtanix.Purchasing
{
    public class Purchaser
    {
        // Set only by tests.
        public static readonly HashSet<string> TestBought = new HashSet<string>();

        readonly string[] productIds;

        public Purchaser(string publicKey, string[] productIds)
        {
            this.productIds = productIds;
        }

        public void Initialize()
        {
            Debug.Log("Purchaser: store stand-in initialized with " + productIds.Length + " products");
        }

        public void BuyProductID(string productId)
        {
            Debug.Log("Purchaser: purchase of " + productId + " refused (store stand-in, unpaid)");
        }

        public bool HasPurchased(string productId)
        {
            return TestBought.Contains(productId);
        }

        public void RestorePurchases()
        {
            Debug.Log("Purchaser: restore found no purchases (store stand-in)");
        }
    }
}
