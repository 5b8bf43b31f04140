// Stand-in for the app store's in-app billing: every product answers "not bought"; only a test's
// own call to MarkBought makes one owned.
using System.Collections.Generic;

namespace Billing
{
    public static class Store
    {
        static readonly HashSet<string> boughtProducts = new HashSet<string>();

        /// <summary>
        /// True only for a product a test has marked bought.
        /// </summary>
        public static bool IsOwned(string productId)
        {
            return boughtProducts.Contains(productId);
        }

        /// <summary>
        /// For tests only: records a purchase of productId, as the store would after the user
        /// paid.
        /// </summary>
        public static void MarkBought(string productId)
        {
            boughtProducts.Add(productId);
        }

        /// <summary>
        /// For tests only: forgets every purchase, so every product is "not bought" again.
        /// </summary>
        public static void Reset()
        {
            boughtProducts.Clear();
        }
    }
}
