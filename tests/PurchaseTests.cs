/*
 * Drives the menu's purchase buttons through the shared Launch and Run helpers and checks what
 * each purchase leaves in Shared.Instance, PlayerPrefs and the menu. The store answers unpaid
 * until AppStoreBilling.AnswerPaidForTest(true) is called, so each test that expects a purchase to
 * succeed calls it after Launch and before the clicks. A second Launch after the purchases is how
 * the tests check that a grant was saved and not only held in memory.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests : Fresh
{
    [Fact]
    public void UnpaidPurchasesGrantNothing()
    {
        Launch();
        // Every purchase and restore button is clicked while the store still answers unpaid, so
        // each one must fail and leave the starting state as it was.
        string output = Run("on25000Click", "on400000Click", "onUnlockAllClick", "onAdsPurchase", "onMultiplierPurchase", "onRestore");

        Assert.Contains("Purchase failed: example.androidinapp1", output);
        Assert.Contains("Purchase failed: example.androidinapp6", output);
        Assert.Equal(999, Shared.Instance.currency);
        Assert.Equal("2500", Shared.Instance.carLocked[1]);
        Assert.Equal(0, Shared.Instance.isUnlockDone());
        Assert.Equal(0, Shared.Instance.isRemoveAdsDone());
        Assert.False(Shared.Instance.isMultiplier());
        Assert.True(Launch().adsButton.gameObject.activeSelf);
    }

    [Fact]
    public void PaidCoinPacksAddTheirAmount()
    {
        Launch();
        AppStoreBilling.AnswerPaidForTest(true);

        Assert.Contains("example.androidinapp2: paid", Run("on60000Click"));
        // The 60000 pack adds to the starting 999, giving 60999. The 400000 pack then brings the
        // saved "dollar" preference to 460999, so the balance is written to PlayerPrefs as well as
        // kept on Shared.
        Assert.Equal(60999, Shared.Instance.currency);
        Run("on400000Click");
        Assert.Equal(460999, PlayerPrefs.GetFloat("dollar"));
    }

    [Fact]
    public void PaidUnlockAllLeavesEverythingUnlockedAtTheNextStart()
    {
        Launch();
        AppStoreBilling.AnswerPaidForTest(true);
        Run("onUnlockAllClick");

        ButtonsNotifier menu = Launch();
        Assert.Equal(1, Shared.Instance.isUnlockDone());
        Assert.Equal(0, menu.level2Locked.alpha + menu.level3Locked.alpha + menu.DifficultyHardLocked.alpha + menu.DifficultyInsaneLocked.alpha);
        // Unlocking all also raises the seventh car's velocity to 1.295, above its first-run value
        // of 1.145.
        Assert.Equal("1.295", Shared.Instance.carVelocity[6]);
        // The left buttons walk through seven cars with eight paints each, so every paint of every
        // car must show no lock and a maxed power-up label.
        for (int car = 1; car <= 7; car++)
        {
            Assert.Equal("MAX", menu.powerUpLabel2.text);
            for (int paint = 0; paint < 8; paint++)
            {
                Assert.Equal(0, menu.carLock.alpha);
                Run("onCarPaintChangeLeft");
            }
            Run("onCarChangeLeft");
        }
    }

    [Fact]
    public void PaidRemoveAdsAndMultiplierAreSaved()
    {
        Launch();
        AppStoreBilling.AnswerPaidForTest(true);
        Run("onAdsPurchase", "onMultiplierPurchase");

        ButtonsNotifier menu = Launch();
        Assert.False(menu.adsButton.gameObject.activeSelf);
        Assert.False(menu.NoAds.gameObject.activeSelf);
        Assert.DoesNotContain("interstitial", Run("OnRaceClick"));
        Assert.Equal(1, menu.CarSelection.alpha);
        Assert.True(Shared.Instance.isMultiplier());
    }

    [Fact]
    public void RestoreGivesBackWhatTheStoreSaysIsOwned()
    {
        Launch();
        AppStoreBilling.AnswerPaidForTest(true);
        Run("on25000Click", "onUnlockAllClick", "onAdsPurchase", "onMultiplierPurchase");

        // Pointing PlayerPrefs at a new temporary file drops everything saved so far, so only the
        // store restore can bring the purchases back. The 25000 coin pack is not restored, so the
        // balance returns to 999 while every car price reads "0".
        PlayerPrefs.FilePath = Path.GetTempFileName();
        Launch();
        Assert.Equal(0, Shared.Instance.isRemoveAdsDone());
        Run("onRestore");

        Assert.Equal(1, Shared.Instance.isUnlockDone());
        Assert.Equal(1, Shared.Instance.isRemoveAdsDone());
        Assert.True(Shared.Instance.isMultiplier());
        Assert.Equal(999, Shared.Instance.currency);
        Assert.True(Shared.Instance.carLocked.All(price => price == "0"));
        Assert.False(Launch().adsButton.gameObject.activeSelf);
    }
}
