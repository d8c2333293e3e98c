/*
 * Holds the VIP subscription products, keyed by product id. A purchase starts by handing an item's
 * id and the caller's callback to PurchaseManager.Purchase.
 */
using System;
using System.Collections.Generic;
using GiftCore.Iap;
using UnityEngine.Purchasing;

namespace CNBData
{
    public class CNBPurchaseItem
    {
        /// <summary>
        /// This id is the only part of the item that Subscribe passes on.
        /// </summary>
        public string product_id;
    }

    /// <summary>
    /// The VIP subscriptions on sale, bought through the billing service.
    /// </summary>
    public class CNBPurchaseManager : Singleton<CNBPurchaseManager>
    {
        /// <summary>
        /// Each key equals its item's product_id, so a product id looks up the item to pass to
        /// Subscribe.
        /// </summary>
        public readonly Dictionary<string, CNBPurchaseItem> SubscribeDic = new Dictionary<string, CNBPurchaseItem>
        {
            { "cnb_subscribe_for_week", new CNBPurchaseItem { product_id = "cnb_subscribe_for_week" } },
            { "cnb_subscribe_for_month", new CNBPurchaseItem { product_id = "cnb_subscribe_for_month" } },
            { "cnb_subscribe_for_year", new CNBPurchaseItem { product_id = "cnb_subscribe_for_year" } },
        };

        public void Subscribe(CNBPurchaseItem item, Action<PurchaseManager.eIapResult, Product, string> callback, string payload)
        {
            PurchaseManager.Instance.Purchase(item.product_id, callback);
        }
    }
}
