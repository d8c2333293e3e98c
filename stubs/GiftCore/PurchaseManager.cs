// Stand-in for the billing service (GiftCore.Iap): no store is reached and every purchase answers
// unpaid; only a test's own call may set Paid.
using System;
using UnityEngine.Purchasing;

namespace GiftCore.Iap
{
    public class PurchaseManager : Singleton<PurchaseManager>
    {
        public enum eIapResult
        {
            ok,
            failed,
        }

        internal static bool Paid;

        public void Purchase(string productId, Action<eIapResult, Product, string> callback)
        {
            if (Paid)
            {
                callback(eIapResult.ok, new Product(), null);
            }
            else
            {
                callback(eIapResult.failed, null, "not paid: " + productId);
            }
        }
    }
}
