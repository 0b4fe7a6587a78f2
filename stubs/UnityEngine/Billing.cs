// Stand-in for the store's billing host behind the phone (what the game's Android plugin asks to buy
// with "CallPurchase" and the product's sku). Here every purchase is answered unpaid: it is logged and
// the game is sent nothing. Only a test's own call to UnityEngine.Host.Billing.PayForTest makes the
// host answer paid, as the plugin does: SkuName, OrderID, then the product's payment message, sent to
// the object holding the game's PaymentMgr.
using System;

namespace UnityEngine
{
    internal static class Billing
    {
        // Called by the phone stand-in for every plugin call; true when the call was billing's.
        internal static bool Call(string method, object[] args)
        {
            if (method != "CallPurchase") return false;
            Debug.Log("[billing] CallPurchase " + args[args.Length - 1] + " unpaid");
            return true;
        }
    }
}

namespace UnityEngine.Host
{
    public static class Billing
    {
        // The store's products: sku, and the PaymentMgr message that credits it.
        static readonly string[,] s_products =
        {
            { "gold_10000", "TraingMoney01" },
            { "gold_50000", "TraingMoney02" },
            { "gold_100000", "TraingMoney03" },
            { "gold_250000", "TraingMoney04" },
            { "no_ads", "TraingNoAds" },
        };

        // Test only: the billing host answers that sku paid with that order id.
        public static void PayForTest(string sku, string orderId)
        {
            string answer = null;
            for (int i = 0; i < s_products.GetLength(0); i++)
                if (s_products[i, 0] == sku) answer = s_products[i, 1];
            if (answer == null) throw new ArgumentException("no such product: " + sku);

            Type type = null;
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                if ((type = asm.GetType("PaymentMgr")) != null) break;
            Component mgr = type == null ? null : (Component)Object.FindObjectOfType(type);
            if (mgr == null) throw new InvalidOperationException("no PaymentMgr to answer");

            Debug.Log("[billing] " + sku + " paid, order " + orderId);
            mgr.gameObject.SendMessage("set_SkuName", sku);
            mgr.gameObject.SendMessage("set_OrderID", orderId);
            mgr.gameObject.SendMessage(answer);
        }
    }
}
