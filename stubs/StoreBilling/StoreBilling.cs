// Stand-in for the store's in-app billing library (Google Play Billing, StoreKit): asks the store stand-in for the products' prices.
using UnityEngine;

public static class StoreBilling
{
    /// <summary>The request for the products' prices in the market (1 App Store, 2 Google Play): {"prices": {product id: price}}.</summary>
    public static WWW QueryPrices(long marketId, string[] productIds)
    {
        return new WWW("https://store.example/markets/" + marketId + "/prices?product_ids=" + WWW.EscapeURL(string.Join(",", productIds)));
    }
}
