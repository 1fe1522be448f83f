/*
 * Tests of the main menu scene: each sets preferences first, launches the game, drives menu
 * buttons and keys through Do and checks which screens show, what the preferences hold and what
 * the log printed. Many checks read the log, which carries the stub runtime's OpenURL and Android
 * lines together with ad and purchase lines. Level locks are read through Locked. Purchase tests
 * reach PurchaseSuccessful either through Do, which reports it as having no button, or by calling
 * it directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Level n is child n-1 of the level list, and it counts as locked while that slot's first
    /// child is active; level 1 is child 0.
    /// </summary>
    static bool Locked(int level) => Menu.levelParent.transform.GetChild(level - 1).GetChild(0).gameObject.activeSelf;

    [Fact]
    public void StartUpShowsTheMenuAsAFirstLaunch()
    {
        Launch();
        SoundManager_Script sound = SoundManager_Script._instance;
        Assert.Contains("Ad: banner shown", Log);
        Assert.True(sound.musicSource.isPlaying && sound.musicSource.clip == sound.mmSound);
        // A first launch leaves INAPP_COUNT at 1, the count the offer tests below start from.
        Assert.Equal(1, PlayerPrefs.GetInt("INAPP_COUNT"));
        // Quality 3 marks the medium button; elsewhere 2 marks the low button and a saved 4 the
        // high one.
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.True(Menu.mediumButton.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(Menu.privacyLinks[1], Menu.currentPrivacyLink);
        Assert.Same(Menu.privacyImages[1], Menu.privacyButton.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.True(Shown(Menu.RemoveAdsButton) && Menu.removeadsButton_Inapp.interactable);
        Assert.Equal(1, Menu.volumeSilder_ref.value);
        Assert.True(Shown(Menu.main_menu_screen) && Shown(Menu.loadingScreenObject));
        // Two seconds of waiting hides the loading screen; each slider call then writes the same
        // value to the listener or music source, to the slider and to its saved preference.
        Do("wait 2", "SoundManager_Script.set_AudioListinerVolume 0.5", "SoundManager_Script.set_AudioListinerMusic 0.4");
        Assert.False(Shown(Menu.loadingScreenObject));
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, new[] { AudioListener.volume, Menu.volumeSilder_ref.value, PlayerPrefs.GetFloat("savedVolume") });
        Assert.Equal(new[] { 0.4f, 0.4f, 0.4f }, new[] { sound.musicSource.volume, Menu.musicSilder_ref.value, PlayerPrefs.GetFloat("savedMusicVolume") });
    }

    [Fact]
    public void StartUpRestoresWhatWasSaved()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("DoubleTime", 1);
        PlayerPrefs.SetInt("unlockEverything", 1);
        PlayerPrefs.SetInt("Quality", 4);
        PlayerPrefs.SetFloat("savedMusicVolume", 0.25f);
        // Set before Launch so the menu opens straight on the mode screen.
        GameConstant.isModeScreen = true;
        Launch();
        // A saved RemoveAds hides the remove-ads button, disables the remove-ads and double-time
        // purchases and also stops the start-up banner, checked at the end.
        Assert.False(Shown(Menu.RemoveAdsButton) || Menu.removeadsButton_Inapp.interactable || Menu.doubletimeButton_Inapp.interactable);
        Assert.True(Menu.removedamageButton_Inapp.interactable);
        Assert.False(Shown(Menu.Unlockeverything_button));
        // Saved quality 4 marks the high button and brings antiAliasing to 2, a field the stub's
        // SetQualityLevel never writes.
        Assert.True(Menu.highButton.transform.GetChild(0).gameObject.activeSelf && QualitySettings.antiAliasing == 2);
        Assert.Equal(0.25f, SoundManager_Script._instance.musicSource.volume);
        Assert.Equal(0.25f, Menu.musicSilder_ref.value);
        Assert.True(Shown(Menu.modeScreen));
        Assert.DoesNotContain("Ad: banner shown", Log);
    }

    [Fact]
    public void PlayOpensTheModeScreenWithTheLevelsLocksRefreshed()
    {
        // Two unlocked levels clear level 2's lock and the multiplayer card's lock once the mode
        // screen opens.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 2);
        Launch();
        Do("Menus_Script_Handler.playButton");
        Assert.True(Shown(Menu.modeScreen) && !Shown(Menu.main_menu_screen));
        Assert.Contains("Ad: rect banner shown", Log);
        Assert.False(Locked(2) || Shown(Menu.multiplayerCardLock));
    }

    [Fact]
    public void SinglePlayerScrollsToTheLastUnlockedLevelThenOffersLevelsOnAnEvenVisit()
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 3);
        // With a stored count of 1 the levels offer is expected, the even visit of the test name;
        // the theory below has 0 giving the bus offer.
        PlayerPrefs.SetInt("INAPP_COUNT", 1);
        Launch();
        Do("Menus_Script_Handler.SinglePlayer_Mode", "Menus_Script_Handler.backButton", "Menus_Script_Handler.SinglePlayer_Mode");
        // -600 is expected for last unlocked level 3, which matches two steps of 300 past level 1.
        Assert.Equal(-600, Menu.levelParent.transform.localPosition.x);
        Assert.True(Shown(Menu.level_selection) && Shown(Menu.unlockAllButton));
        Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(Locked));
        Assert.False(Shown(Menu.unlocklevel_Dialogue));
        Do("wait 1");
        // The offer waits one second, and with the levels offer shown the bus offer stays hidden.
        Assert.True(Shown(Menu.unlocklevel_Dialogue) && !Shown(Menu.unlockBus_Dialogue));
        Do("Menus_Script_Handler.Inapp_Dialoue_cross");
        Assert.False(Shown(Menu.unlocklevel_Dialogue));
    }

    [Theory]
    [InlineData(0, 0, 0, true)]
    [InlineData(1, 0, 0, false)]
    [InlineData(0, 1, 1, false)]
    public void TheOfferFollowsTheVisitParityUntilBought(int visits, int levelsBought, int busBought, bool busOffer)
    {
        // Rows: a stored count of 0 offers the bus, 1 offers levels, and with both offers bought a
        // count of 0 shows neither.
        PlayerPrefs.SetInt("INAPP_COUNT", visits);
        PlayerPrefs.SetInt("INAPP_LevelsDialogue", levelsBought);
        PlayerPrefs.SetInt("INAPP_BusDialogue", busBought);
        Launch();
        Do("Menus_Script_Handler.SinglePlayer_Mode", "wait 1");
        Assert.Equal(busOffer, Shown(Menu.unlockBus_Dialogue));
        Assert.Equal(visits == 1 && levelsBought == 0, Shown(Menu.unlocklevel_Dialogue));
    }

    [Fact]
    public void AllLevelsUnlockedHidesTheUnlockButtonsAndACountAboveTheLevelsIsClamped()
    {
        // Nine exceeds the five level slots; no exception may reach the log and every slot must
        // show unlocked.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 9);
        Launch();
        Do("Menus_Script_Handler.SinglePlayer_Mode");
        Assert.False(Shown(Menu.unlockAllButton) || Shown(Menu.rewardedAdsButton));
        Assert.DoesNotContain("Exception", Log);
        Assert.DoesNotContain(true, Enumerable.Range(1, 5).Select(Locked));
    }

    [Fact]
    public void MultiplayerNeedsTwoLevels()
    {
        Launch();
        Do("Menus_Script_Handler.playButton", "Menus_Script_Handler.MultiPlayer_Mode");
        // With one unlocked level the multiplayer notice shows, for under two seconds, instead of
        // the world screen.
        Assert.True(Shown(Menu.modeunlockDilague) && !Shown(Menu.worldScreen));
        Do("wait 2");
        Assert.False(Shown(Menu.modeunlockDilague));
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 2);
        Do("Menus_Script_Handler.playButton", "Menus_Script_Handler.MultiPlayer_Mode");
        Assert.True(Shown(Menu.worldScreen) && !Shown(Menu.modeScreen));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstant.ModePref));
        // The expert opponent button stores difficulty 0, replacing the 5 set here.
        PlayerPrefs.SetInt(GameConstant.Deficulti, 5);
        Do("Menus_Script_Handler.Expert_Opponent");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstant.Deficulti));
    }

    [Fact]
    public void OnlyAnUnlockedLevelCanBePicked()
    {
        Launch();
        // Level 2 is locked on a fresh start, so picking it neither stores it nor opens the world
        // screen.
        Do("Menus_Script_Handler.SinglePlayer_Mode", "Menus_Script_Handler.PlayLevel 2");
        Assert.False(PlayerPrefs.GetInt(GameConstant.currentLevelpref) == 2 || Shown(Menu.worldScreen));
        Do("Menus_Script_Handler.PlayLevel 1");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstant.currentLevelpref));
        Assert.True(Shown(Menu.worldScreen) && !Shown(Menu.level_selection));
        Assert.Contains("Ad: interstitial shown", Log);
    }

    [Fact]
    public void PickingAWorldStoresTheSeasonAndOpensTheGarage()
    {
        Launch();
        Do("Menus_Script_Handler.SinglePlayer_Mode", "Menus_Script_Handler.PlayLevel 1", "Menus_Script_Handler.SnowSelect");
        // The snow world stores season 2 and enables the garage.
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstant.Season));
        Assert.True(Garage.enabled && Shown(Menu.garage) && Shown(Menu.vehicleSelection));
        Assert.False(Shown(Menu.worldScreen));
    }

    [Fact]
    public void SettingsHideTheBannerAndApplyTheQuality()
    {
        Launch();
        Do("Menus_Script_Handler.settingsDialoug true");
        Assert.True(Shown(Menu.settings_Dialoug));
        // Split at the analytics line: the text before its first occurrence must end with the
        // banner hidden, and the text up to its second with the banner shown again after closing.
        Assert.EndsWith("Ad: banner hidden", Log.Split("Analytics: SettingDialog")[0].Trim());
        // Quality index 2 is applied, saved as Quality and marked on the low button.
        Do("Menus_Script_Handler.changeQuality_Settings 2", "Menus_Script_Handler.settingsDialoug false");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
        Assert.True(Menu.lowButton.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Menu.mediumButton.transform.GetChild(0).gameObject.activeSelf || Shown(Menu.settings_Dialoug));
        Assert.EndsWith("Ad: banner shown", Log.Split("Analytics: SettingDialog")[1].Trim());
    }

    [Fact]
    public void RateUsDialogs()
    {
        Launch();
        Do("Menus_Script_Handler.RateUsDialgueActive", "Menus_Script_Handler.not_now_rate");
        Assert.False(Shown(Menu.rateusdialogue));
        Do("Menus_Script_Handler.RateUsDialgueActive", "Menus_Script_Handler.rateUSButton");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.busracing", Log);
        // Clicking 5 then 3 stars leaves exactly the first three marked, so a later click replaces
        // an earlier one.
        Do("Menus_Script_Handler.RateUsDialgueActive", "handleRateUs.starCliked 5", "handleRateUs.starCliked 3");
        handleRateUs rate = Live<handleRateUs>();
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => rate.Stars.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite == rate.ClickedStar));
        // Not liking resets the rating to 0, and reopening shows every star unclicked.
        Do("Menus_Script_Handler.dont_like_rate", "Menus_Script_Handler.RateUsDialgueActive");
        Assert.Equal(0, rate.StarsRatted);
        Assert.All(Enumerable.Range(0, 5), i => Assert.Same(rate.UnclickedStar, rate.Stars.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite));
    }

    [Theory]
    [InlineData(3, false)]
    [InlineData(4, true)]
    public void ARatingOpensTheStorePageFromFourStars(int stars, bool storePage)
    {
        Launch();
        Do("Menus_Script_Handler.RateUsDialgueActive", "handleRateUs.starCliked " + stars, "handleRateUs.RateUsSubmit");
        handleRateUs rate = Live<handleRateUs>();
        Assert.True(Shown(rate.ThanksBox) && !Shown(rate.RateUsBox));
        Assert.Equal(1, PlayerPrefs.GetInt("RatedByUser"));
        Assert.False(rate.RateUsButton.GetComponent<UnityEngine.UI.Button>().interactable);
        // Three stars only thank the user; four open the store page as well.
        Assert.Equal(storePage, Log.Contains("OpenURL https://play.google.com/store/apps/details"));
    }

    [Fact]
    public void StoreMoreAppsAndPrivacy()
    {
        Launch();
        Do("Menus_Script_Handler.StoreActiveButton");
        Assert.True(Shown(Menu.Store_Dialoug));
        Do("Menus_Script_Handler.StoreDeActiveButton", "Menus_Script_Handler.moreAppsButton", "Menus_Script_Handler.privacyButton_Click");
        Assert.False(Shown(Menu.Store_Dialoug));
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=DortaVo", Log);
        Assert.Contains("OpenURL " + Menu.privacyLinks[1], Log);
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        Launch();
        Do("Menus_Script_Handler.SinglePlayer_Mode", "Menus_Script_Handler.backButton");
        Assert.True(Shown(Menu.main_menu_screen));
        Assert.False(Shown(Menu.level_selection) || Menu.inLevelSelection);
    }

    [Fact]
    public void ARewardedVideoUnlocksOneMoreLevel()
    {
        Launch();
        // Here the rewarded ad unlocks level 2 only, with level 3 still locked and no coins,
        // unlike the 500 coins it pays in the garage.
        Do("Menus_Script_Handler.SinglePlayer_Mode", "Menus_Script_Handler.showRewardedAd", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
        Assert.False(Locked(2));
        Assert.True(Locked(3));
        Assert.Equal(0, PlayerPrefs.GetInt("XP"));
    }

    [Fact]
    public void PurchasesAreUnpaidSoNothingUnlocks()
    {
        Launch();
        foreach (string button in new[] { "RemoveAdsButtonPressed", "unlockAllLevelsButtonPressed", "UnlockAllBusesPressed", "DoubleTimeClicked", "RemoveDamageClick", "UnlockEveryThingPressed", "RestoreButtonClick" })
            Do("Menus_Script_Handler." + button);
        Assert.Contains("Remove Ads InApp Canceled", Log);
        // Split length less one counts occurrences, so exactly six "not paid" lines are expected
        // from the seven buttons.
        Assert.Equal(6, Log.Split("not paid").Length - 1);
        Do("Menus_Script_Handler.PurchaseSuccessful remove_ads", "Menus_Script_Handler.SinglePlayer_Mode");
        // Through Do the purchase callback is refused as having no button, so level 2 stays locked
        // and nothing checked below changes.
        Assert.Contains("No button for: Menus_Script_Handler.PurchaseSuccessful", Log);
        Assert.Equal(new[] { false, true }, new[] { Locked(1), Locked(2) });
        Assert.True(Menu.removeadsButton_Inapp.interactable && Menu.everythingButton_Inapp.interactable);
        Assert.False(AdsUtility.areAdsRemoved() || PlayerPrefs.GetInt("DoubleTime") == 1 || PlayerPrefs.GetInt("unLockCar2") == 1);
    }

    [Fact]
    public void EachPurchaseSuccessDoesWhatItSays()
    {
        Launch();
        // The SKU order decides the effect: 0 removes ads, 1 unlocks all levels, 3 double time, 4
        // remove damage, 5 everything; 2, the buses, is covered in GarageTests.
        string[] ids = PELDERIXInAppPurchases.instance.SKUS.Select(s => s.ID).ToArray();
        Menu.PurchaseSuccessful(ids[0]);
        Assert.True(AdsUtility.areAdsRemoved() && !Shown(Menu.RemoveAdsButton) && !Menu.removeadsButton_Inapp.interactable);
        Menu.PurchaseSuccessful(ids[1]);
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
        Assert.False(Locked(5) || Menu.careerlevelButton_Inapp.interactable);
        Menu.PurchaseSuccessful(ids[3]);
        Menu.PurchaseSuccessful(ids[4]);
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("DoubleTime"), PlayerPrefs.GetInt("RemoveDamage") });
        Assert.False(Menu.doubletimeButton_Inapp.interactable || Menu.removedamageButton_Inapp.interactable);
        // The everything purchase stays available after the single items; only SKU 5 disables it.
        Assert.True(Menu.everythingButton_Inapp.interactable);
        Menu.PurchaseSuccessful(ids[5]);
        Assert.False(Menu.everythingButton_Inapp.interactable || Shown(Menu.Unlockeverything_button) || Garage.unlockButton_cars_Inapp.interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("unLockCar6"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("INAPP_BusDialogue"), PlayerPrefs.GetInt("INAPP_LevelsDialogue"), PlayerPrefs.GetInt("unlockEverything") });
    }

    [Fact]
    public void AndroidBackShowsTheExitDialogOutsideLevelSelection()
    {
        Launch();
        // Escape is ignored in level selection; after going back it calls the Android exit dialog
        // and then an interstitial, as the last three log lines.
        Do("Menus_Script_Handler.SinglePlayer_Mode", "key Escape");
        Assert.DoesNotContain("showExitDialog", Log);
        Do("Menus_Script_Handler.backButton", "key Escape");
        Assert.EndsWith("Android com.gss.consoligssutils.Utills.showExitDialog\nAds are NOT Hidden\nAd: interstitial shown", Log.Trim().ReplaceLineEndings("\n"));
    }

    [Fact]
    public void XpAndTheLevelScreenSetUp()
    {
        PlayerPrefs.SetInt("XP", 10000);
        Launch();
        Do("Menus_Script_Handler.UpdateXpUi");
        // UpdateXpUi adds 2000 to the saved 10000; the menu text has three leading spaces, the
        // garage text one space and the group separators of n0.
        Assert.Equal(12000, PlayerPrefs.GetInt("XP"));
        Assert.Equal("   12000", Menu.XPText.text);
        Assert.Equal(" " + 12000.ToString("n0"), Menu.XPText_garage.text);
        // After DataIatialize and a second, level selection is open without the bus offer or a
        // play-button log line.
        Do("Menus_Script_Handler.DataIatialize", "wait 1");
        Assert.True(Shown(Menu.level_selection) && Menu.inLevelSelection);
        Assert.False(Shown(Menu.unlockBus_Dialogue) || Log.Contains("PlayButton_Menu"));
    }
}
