// Stand-in for the Myket in-app billing plugin. There is no store here and it answers unpaid:
// only a purchase that a test's own call records with RecordPaid is ever reported as bought.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyketPlugin
{
    public class MyketPurchase
    {
        public string ProductId;
        public string PurchaseToken;
    }

    public class MyketSkuInfo
    {
        public string ProductId;
    }

    public static class IABEventManager
    {
        public static event Action<MyketPurchase> purchaseSucceededEvent;
        public static event Action<MyketPurchase> consumePurchaseSucceededEvent;
        public static event Action<List<MyketPurchase>, List<MyketSkuInfo>> queryInventorySucceededEvent;

        internal static void PurchaseSucceeded(MyketPurchase _purchase) => purchaseSucceededEvent?.Invoke(_purchase);
        internal static void ConsumeSucceeded(MyketPurchase _purchase) => consumePurchaseSucceededEvent?.Invoke(_purchase);
        internal static void InventorySucceeded(List<MyketPurchase> _purchases, List<MyketSkuInfo> _skus) => queryInventorySucceededEvent?.Invoke(_purchases, _skus);
    }

    public static class MyketIAB
    {
        static readonly List<MyketPurchase> paid = new List<MyketPurchase>();

        /// <summary>For tests only: records a paid, unconsumed purchase of that product.</summary>
        public static void RecordPaid(string _productId) =>
            paid.Add(new MyketPurchase { ProductId = _productId, PurchaseToken = Guid.NewGuid().ToString() });

        public static void init(string _publicKey) => Debug.Log("Myket: bound");
        public static void unbindService() => Debug.Log("Myket: unbound");

        public static void purchaseProduct(string _productId)
        {
            MyketPurchase purchase = paid.Find(p => p.ProductId == _productId);
            if (purchase == null)
                Debug.Log("Myket: " + _productId + " not paid");
            else
                IABEventManager.PurchaseSucceeded(purchase);
        }

        public static void consumeProduct(string _productId)
        {
            MyketPurchase purchase = paid.Find(p => p.ProductId == _productId);
            if (purchase == null)
                return;
            paid.Remove(purchase);
            IABEventManager.ConsumeSucceeded(purchase);
        }

        /// <summary>
        /// Every requested id comes back as a product, known or not, unlike the store, which lists
        /// only the products it has.
        /// </summary>
        public static void queryInventory(string[] _productIds) =>
            IABEventManager.InventorySucceeded(new List<MyketPurchase>(paid), new List<string>(_productIds).ConvertAll(id => new MyketSkuInfo { ProductId = id }));
    }
}
