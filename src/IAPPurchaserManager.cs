using UnityEngine;

/// <summary>
/// Buys the cash shop's products through the app store's billing and grants them through Shared.
/// The product ids are the ones ButtonsNotifier.Awake copies from the Store: AndroidInApp1 to 5 are
/// the coin packs, 6 unlocks all, 7 removes ads and 8 is the multiplier.
/// </summary>
public class IAPPurchaserManager : MonoBehaviour {
    private static IAPPurchaserManager instance = null;
    private static readonly string[] coinPacks = { "25000", "60000", "120000", "250000", "400000" };

    public static IAPPurchaserManager Instance
    {
        get
        {
            return instance ?? (instance = new GameObject("IAPPurchaserManager").AddComponent<IAPPurchaserManager>());
        }
    }

    public void BuyCoinsPack(string amount)
    {
        int pack = System.Array.IndexOf(coinPacks, amount) + 1;
        if (Buy("AndroidInApp" + pack, true))
        {
            Shared.Instance.currency += float.Parse(amount);
            Shared.Instance.SaveScore();
        }
    }

    public void UnlockAll()
    {
        if (Buy("AndroidInApp6", false)) GrantUnlockAll();
    }

    public void BuyRemoveAds()
    {
        if (Buy("AndroidInApp7", false)) Shared.Instance.removeAdsDone(1);
    }

    public void onMultiplierPurchase()
    {
        if (Buy("AndroidInApp8", false)) Shared.Instance.setMultiplier(true);
    }

    /// <summary>
    /// Grants again the products that are not used up and that the store says are owned.
    /// </summary>
    public void RestorePurchases()
    {
        if (AppStoreBilling.IsOwned(PlayerPrefs.GetString("AndroidInApp6"))) GrantUnlockAll();
        if (AppStoreBilling.IsOwned(PlayerPrefs.GetString("AndroidInApp7"))) Shared.Instance.removeAdsDone(1);
        if (AppStoreBilling.IsOwned(PlayerPrefs.GetString("AndroidInApp8"))) Shared.Instance.setMultiplier(true);
    }

    private void GrantUnlockAll()
    {
        Shared.Instance.unlockAll();
        Shared.Instance.unlockDone(1);
    }

    private bool Buy(string productKey, bool consumable)
    {
        string productId = PlayerPrefs.GetString(productKey);
        if (AppStoreBilling.Purchase(productId, consumable)) return true;
        Debug.Log("Purchase failed: " + productId);
        return false;
    }
}
