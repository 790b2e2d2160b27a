// Stand-in for the Prime31 in-app billing plugin (Prime31.IAP): a store that lists the products asked for and is never paid outside tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class IAPProduct
    {
        public string productId;
        public string title;
        public override string ToString() => "IAPProduct { productId: " + productId + ", title: " + title + " }";
    }

    public static class IAP
    {
        /// <summary>Only a test's own code sets this: then purchases are paid.</summary>
        internal static bool payForTests;
        static string publicKey;

        public static void init(string androidPublicKey)
        {
            publicKey = androidPublicKey;
            Debug.Log("IAP: billing initialized");
        }

        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            var ids = publicKey == null ? new string[0] : (iosProductIdentifiers ?? new string[0]).Concat(androidSkus ?? new string[0]).Distinct();
            // Products are built from the ids asked for, not fetched from a store; the title is
            // the text after the last dot, so an id ending in ".pack1" gets the title pack1.
            var products = ids.Select(id => new IAPProduct { productId = id, title = id.Substring(id.LastIndexOf('.') + 1) }).ToList();
            Debug.Log(publicKey == null ? "IAP: product request before init" : "IAP: " + products.Count + " products");
            completionHandler?.Invoke(products);
        }

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler) => Purchase(productId, "consumable", completionHandler);

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler) => Purchase(productId, "non-consumable", completionHandler);

        static void Purchase(string productId, string kind, Action<bool, string> completionHandler)
        {
            // Unlike a real store, no payment screen is shown: a purchase succeeds only while
            // payForTests is set, and otherwise fails at once with an error text.
            string error = publicKey == null ? "billing not initialized" : string.IsNullOrEmpty(productId) ? "no product id" : payForTests ? null : "payment not completed for " + productId;
            Debug.Log("IAP: " + kind + " purchase of " + productId + (error == null ? " paid" : " failed: " + error));
            completionHandler?.Invoke(error == null, error);
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            if (obj is IEnumerable list && !(obj is string))
                foreach (object o in list) Debug.Log(o?.ToString() ?? "null");
            else Debug.Log(obj?.ToString() ?? "null");
        }
    }
}
