using System;
using System.Globalization;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Fresh
{
    [Fact]
    public void MenuStartShowsTheSavedStateAndAsksForARatingEverySecondLaunch()
    {
        ButtonsNotifier menu = Launch();

        Assert.Equal("example.androidinapp7", PlayerPrefs.GetString("AndroidInApp7"));
        Assert.Equal("", PlayerPrefs.GetString("GoogleLicenceKey"));
        Assert.True(menu.audio[0].isPlaying);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        Assert.Equal("999", menu.cashAmount.text);
        Assert.Equal("999", menu.cashAmtDifficulty.text);
        Assert.Equal(7, Shared.Instance.carLocked.Count);
        Assert.Equal("01/01", menu.selectedCar.sprite2D.name);
        Assert.Equal(0, menu.carLock.alpha);
        Assert.Equal(0.2f, menu.speedBar[0].fillAmount, 3);
        Assert.Equal("1000", menu.powerUpLabel2.text);
        Assert.Equal(1, menu.level3Locked.alpha);
        Assert.Equal(1, menu.DifficultyInsaneLocked.alpha);
        Assert.True(menu.adsButton.gameObject.activeSelf);
        Assert.Equal(-113, menu.selectedCar.leftAnchor.absolute);
        Assert.Equal(0, menu.ratePopup.alpha);

        Assert.Equal(1, Launch().ratePopup.alpha);
        Assert.Equal(0, Launch().ratePopup.alpha);
    }

    [Fact]
    public void SettingsSwitchAndTheNextStartAppliesThem()
    {
        ButtonsNotifier menu = Launch();
        Run("OnSettingsClick", "OnSettingsSoundClick", "OnSettingsMusicClick", "OnSettingsReplayClick", "OnSettingsControl02Click");

        Assert.Equal(1, menu.Settings.alpha);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, menu.audio[0].volume);
        Assert.Equal(0, PlayerPrefs.GetInt("ReplayState"));
        Run("OnSettingsBackClick");
        Assert.Equal(1, menu.MainMenu.alpha);
        Assert.Equal("isAnalog", PlayerPrefs.GetString("Controller"));

        menu = Launch();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, menu.audio[0].volume);
        Assert.Equal(0, PlayerPrefs.GetInt("ReplayState"));
        Assert.Equal(Vector3.zero, menu.sound.transform.localScale);
        Assert.Equal(Vector3.one, menu.control02.transform.localScale);
        Assert.Equal(Vector3.zero, menu.control01.transform.localScale);
    }

    [Fact]
    public void MoreButtonsOpenAtTheirPlacesAndCloseAgain()
    {
        ButtonsNotifier menu = Launch();
        Assert.Equal(Vector3.zero, menu.Restore.transform.localScale);

        Run("OnMoreButtonsClick", "wait 0.3");
        Assert.Equal(Vector3.one, menu.Restore.transform.localScale);
        Assert.Equal(new Vector3(-460, -560), menu.Restore.transform.localPosition);
        Assert.Equal(new Vector3(-460, -667), menu.Facebook.transform.localPosition);

        Run("OnMoreButtonsClick", "wait 0.3");
        Assert.Equal(Vector3.zero, menu.Facebook.transform.localScale);
        Assert.Equal(menu.MoreButtons.transform.localPosition, menu.Facebook.transform.localPosition);
        Assert.Equal(111, menu.Rating.rightAnchor.absolute);
    }

    [Fact]
    public void CarsAndPaintsWrapAroundWithTheirLocksAndAreSaved()
    {
        ButtonsNotifier menu = Launch();
        Assert.Contains("interstitial example.googleadsandroid shows", Run("OnRaceClick"));
        Assert.Equal(1, menu.CarSelection.alpha);

        Run("onCarChangeRight");
        Assert.Equal("07/01", menu.selectedCar.sprite2D.name);
        Assert.Equal("30000", menu.carLockLabel.text);
        Assert.Equal(1, menu.carLock.alpha);
        Assert.False(menu.nextBt.enabled);
        Assert.False(menu.powerUp1Bt.enabled);
        Assert.Equal(0.6f, menu.speedBar[0].fillAmount, 3);
        Assert.Equal("07", PlayerPrefs.GetString("SelectedCar"));

        Run("onCarChangeLeft");
        Assert.Equal("01/01", menu.selectedCar.sprite2D.name);
        Assert.Equal(0, menu.carLock.alpha);
        Assert.Equal("01", PlayerPrefs.GetString("SelectedCar"));

        Run("onCarPaintChangeRight");
        Assert.Equal("01/08", menu.selectedCar.sprite2D.name);
        Assert.Equal("2000", menu.carLockLabel.text);
        Assert.Equal("7", PlayerPrefs.GetString("SelectedColor"));
        Run("onCarPaintChangeLeft");
        Assert.Equal("01/01", menu.selectedCar.sprite2D.name);
        Assert.Equal(0, menu.carLock.alpha);
        Assert.Equal("0", PlayerPrefs.GetString("SelectedColor"));
    }

    [Fact]
    public void UnlockBuysTheCarThenThePaintOrOpensTheCashShop()
    {
        ButtonsNotifier menu = Launch();
        Run("OnRaceClick", "set Shared currency 3000", "onCarChangeLeft", "carUnlockClicked");
        Assert.Equal(1, menu.popup.alpha);

        Run("popupYesClicked");
        Assert.Equal(500, Shared.Instance.currency);
        Assert.Equal("500", menu.cashAmtShop.text);
        Assert.Equal("0", Shared.Instance.carLocked[1]);
        Assert.Equal(0, menu.carLock.alpha);
        Assert.Equal(0, menu.popup.alpha);

        Run("onCarPaintChangeRight", "carUnlockClicked", "popupYesClicked");
        Assert.Equal(1, menu.BuyCashSelection.alpha);
        Assert.Equal(0, menu.CarSelection.alpha);
        Assert.Equal(500, Shared.Instance.currency);

        Run("OnBuyCashBackClick", "set Shared currency 2500", "carUnlockClicked", "popupYesClicked");
        Assert.Equal(500, Shared.Instance.currency);
        Assert.Equal(0, menu.carLock.alpha);
        Run("carUnlockClicked", "popupNoClicked");
        Assert.Equal(0, menu.popup.alpha);

        menu = Launch();
        Assert.Equal("02/01", menu.selectedCar.sprite2D.name);
        Assert.Equal(0, menu.carLock.alpha);
        Assert.Equal("0", Shared.Instance.carColor[7]);
        Assert.Equal("2000", Shared.Instance.carColor[6]);
    }

    [Fact]
    public void FirstPaintsOfAnotherCarKeepTheirOwnPrices()
    {
        ButtonsNotifier menu = Launch();
        Run("OnRaceClick", "set Shared currency 2000", "onCarPaintChangeRight", "carUnlockClicked", "popupYesClicked",
            "set Shared currency 2500", "onCarChangeLeft", "carUnlockClicked", "popupYesClicked");

        Assert.Equal(0, Shared.Instance.currency);
        Assert.Equal(8, Shared.Instance.carColor.Count);
        Assert.Equal("2000", Shared.Instance.carColor[7]);
        Assert.Equal("2000", menu.carLockLabel.text);
    }

    [Fact]
    public void UpgradesBuyOneStepAtATimeUpToMax()
    {
        ButtonsNotifier menu = Launch();
        Run("OnRaceClick", "set Shared currency 1000", "upgradeSpeed");
        Assert.Equal(1, menu.popup2.alpha);
        Run("popup2YesClicked");
        Assert.Equal(0, Shared.Instance.currency);
        Assert.Equal("0.875", Shared.Instance.carVelocity[0]);
        Assert.Equal("2000", menu.powerUpLabel1.text);
        Assert.Equal(0.4f, menu.speedBar[0].fillAmount, 3);

        Run("upgradeHandling");
        Assert.Equal(1, menu.BuyCashSelection.alpha);
        Assert.Equal(0, menu.CarSelection.alpha);
        Run("popup2NoClicked");
        Assert.Equal(0, menu.popup2.alpha);

        Run("set Shared currency 6000", "upgradeBraking", "popup2YesClicked", "upgradeBraking", "popup2YesClicked", "upgradeBraking", "popup2YesClicked");
        Assert.Equal(0, Shared.Instance.currency);
        Assert.Equal("MAX", menu.powerUpLabel3.text);
        Assert.False(menu.powerUp3Bt.isEnabled);
        Assert.Equal(0.0145f, float.Parse(Shared.Instance.carBraking[0], CultureInfo.InvariantCulture), 4);

        menu = Launch();
        Assert.Equal("MAX", menu.powerUpLabel3.text);
        Assert.Equal("2000", menu.powerUpLabel1.text);
    }

    [Fact]
    public void RaceSetUpPaysForDifficultyAndLevelThenStartsTheLevel()
    {
        ButtonsNotifier menu = Launch();
        Run("OnRaceClick", "OnCarSelectionNextClick", "GameMode3");
        Assert.Equal(3, Shared.Instance.mode);
        Assert.Equal(1, menu.DifficultySelection.alpha);

        Run("OnDifficultyInsaneClick");
        Assert.Equal(1, menu.BuyCashSelection.alpha);

        Run("set Shared currency 20000", "OnDifficultyHardClick");
        Assert.Equal(1, menu.popupDifficulty.alpha);
        Run("onDifficultyPopupYes");
        Assert.Equal(15000, Shared.Instance.currency);
        Assert.Equal(0, menu.DifficultyHardLocked.alpha);
        Run("OnDifficultyHardClick");
        Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
        Assert.Equal(1, menu.LevelSelection.alpha);

        Run("OnLevelSelectionNextClick3", "onLevelPopupNo");
        Assert.Equal(15000, Shared.Instance.currency);
        Run("OnLevelSelectionNextClick3", "onLevelPopupYes");
        Assert.Equal(5000, Shared.Instance.currency);
        Assert.Equal("no", PlayerPrefs.GetString("level3"));

        Run("OnLevelSelectionBackClick", "OnDifficultySelectionBackClick", "OnGameModeBack", "OnCarSelectionBackClick");
        Assert.Equal(1, menu.MainMenu.alpha);
        Assert.Equal(0, menu.CarSelection.alpha);

        Assert.Contains("PhysicsCar", Run("OnLevelSelectionNextClick3"));
        Assert.Equal("03", Shared.Instance.env);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CashShopGoesBackToWhereItWasOpenedFrom()
    {
        ButtonsNotifier menu = Launch();
        Run("OnRaceClick", "OnCarSelectionBuyCashClick");
        Assert.Equal(1, menu.BuyCashSelection.alpha);
        Run("OnBuyCashBackClick");
        Assert.Equal(1, menu.CarSelection.alpha);

        Run("OnCarSelectionNextClick", "GameMode1", "OnDifficultyNormalClick", "OnLevelSelectionNextClick2");
        Assert.Equal(1, menu.BuyCashSelection.alpha);
        Assert.Equal(0, menu.LevelSelection.alpha);
        Run("OnBuyCashBackClick");
        Assert.Equal(1, menu.LevelSelection.alpha);
        Assert.Equal(0, menu.BuyCashSelection.alpha);
    }

    [Fact]
    public void DailyRewardsPayByTheStreakDayAndStartAgainAfterAGap()
    {
        ButtonsNotifier menu = Launch();
        Run("OpenDailyRewards");
        Assert.Equal(1, menu.RewardsScreen.alpha);
        Assert.Equal(Color.white, menu.DayRewards[0].color);
        Assert.StartsWith("NEXT REWARD: 23:59:", menu.RewardTimeLeft.text);
        Run("CloseDailyRewards");
        Assert.Equal(0, menu.RewardsScreen.alpha);

        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("PrizeDay", 4);
        menu = Launch();
        Assert.Equal(1799, Shared.Instance.currency);
        Assert.Equal("1799", menu.cashAmount.text);
        Assert.Equal(5, PlayerPrefs.GetInt("PrizeDay"));
        Run("OpenDailyRewards");
        Assert.Equal(1799, Shared.Instance.currency);
        Assert.Equal(Color.white, menu.DayRewards[4].color);

        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("PrizeDay", 7);
        Assert.Contains("plays CashSound", Run("wait 0.1"));
        Assert.Equal(2799, Shared.Instance.currency);

        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-3).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("PrizeDay", 3);
        Launch();
        Assert.Equal(2799, Shared.Instance.currency);
        Assert.Equal(1, PlayerPrefs.GetInt("PrizeDay"));
    }

    [Fact]
    public void RewardedVideoShowsThePanelAndPays100()
    {
        ButtonsNotifier menu = Launch();
        Run("showRewardVideo");
        Assert.True(menu.RewardedAdPanel.activeSelf);
        Assert.Equal(999, Shared.Instance.currency);

        Run("wait 1.1");
        Assert.Equal(1099, Shared.Instance.currency);
        Assert.Equal(1099, PlayerPrefs.GetFloat("dollar"));
        Assert.Equal("1099", menu.cashAmtMode.text);
        Run("wait 1");
        Assert.False(menu.RewardedAdPanel.activeSelf);

        Run("OnLevelSelectionNextClick", "wait 0.01");
        UnityEngine.SceneManagement.SceneManager.LoadScene(MenuScene.Name);
        Run("wait 0.01", "showRewardVideo", "wait 1.1");
        Assert.Equal(1199, Shared.Instance.currency);
    }

    [Fact]
    public void LeaderboardRatingAndMoreGamesOpenTheirPages()
    {
        ButtonsNotifier menu = Launch();
        Assert.Contains("opens leaderboard example.androidleaderboard1", Run("onLeaderBoard"));
        Assert.Contains("opens https://play.example/racing", Run("rateYes"));
        Assert.Contains("opens https://play.google.com/store/apps/developer", Run("onMoreGamesClick"));

        menu = Launch();
        Assert.Equal(1, menu.ratePopup.alpha);
        Run("rateNo");
        Assert.Equal(0, menu.ratePopup.alpha);
    }
}
