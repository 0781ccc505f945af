// Stand-in for the app store's billing, a billing service (not rebuilt). It answers every purchase
// unpaid and owns nothing; only a test's own call to AnswerPaidForTest makes it pay. No key,
// setting or date changes that.
using System;
using System.Collections.Generic;

public static class AppStoreBilling
{
    static bool paid;
    static readonly HashSet<string> owned = new HashSet<string>();

    /// <summary>For tests only: makes the store answer paid (true) or unpaid and forget what is owned (false).</summary>
    public static void AnswerPaidForTest(bool answerPaid)
    {
        paid = answerPaid;
        if (!answerPaid) owned.Clear();
    }

    /// <summary>Buys a product; a product that is not consumable is owned once paid.</summary>
    public static bool Purchase(string productId, bool consumable)
    {
        Console.WriteLine("[billing] " + productId + ": " + (paid ? "paid" : "not paid"));
        if (paid && !consumable) owned.Add(productId);
        return paid;
    }

    public static bool IsOwned(string productId) { return owned.Contains(productId); }
}
