// Stand-in for the in-app purchase store (not the real store SDK): it answers every purchase
// unpaid and restores nothing; nothing here makes it answer paid.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string Id);
    void PurchaseFailed(string Id);
}

public class PELDERIXInAppPurchases
{
    public class Product { public string ID; }

    public static PELDERIXInAppPurchases instance = new PELDERIXInAppPurchases();

    // 0 remove ads, 1 levels, 2 buses, 3 double time, 4 remove damage, 5 everything.
    public Product[] SKUS =
    {
        new Product { ID = "remove_ads" }, new Product { ID = "unlock_all_levels" }, new Product { ID = "unlock_all_buses" },
        new Product { ID = "double_time" }, new Product { ID = "remove_damage" }, new Product { ID = "unlock_everything" },
    };

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("Store: " + id + " not paid");
        listener.PurchaseFailed(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Debug.Log("Store: no purchases to restore");
    }
}

namespace UnityEngine.Purchasing { }
