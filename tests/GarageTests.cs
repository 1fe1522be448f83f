/*
 * Tests of the bus garage: each opens it through the menu's forest world button in a chosen mode,
 * then steps through buses, buys, selects or claims rewards with Do commands. Checks cover the
 * garage widgets, the XP and unLockCarN preferences and the log. Garage bus index i corresponds to
 * preference unLockCar(i+1), so bus 1 is unLockCar2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
    void OpenGarage(int mode = 0)
    {
        Launch();
        PlayerPrefs.SetInt(GameConstant.ModePref, mode);
        Do("Menus_Script_Handler.ForestSelect");
    }

    [Fact]
    public void BrowsingShowsEachBusWithItsStats()
    {
        OpenGarage();
        // One step right reaches bus 1, the first locked one; half a second later each stat bar is
        // expected within 0.025 below that bus's stat.
        Do("VehicleSelection.OnNextButton", "wait 0.5");
        Assert.Equal("School Bus", Garage.currentBus_name.text);
        Assert.Equal("1,500", Garage.buyText.text);
        Assert.True(Shown(Garage.Lockeddialoge) && !Shown(Garage.selectButton));
        StatesHandler stats = Garage.states[1].GetComponent<StatesHandler>();
        Assert.InRange(Garage.Acceleration.fillAmount, stats.accelaration - 0.025f, stats.accelaration);
        Assert.InRange(Garage.Strength.fillAmount, stats.sterngth - 0.025f, stats.sterngth);
        Assert.True(Shown(Garage.cars[1]) && !Shown(Garage.cars[0]) && Shown(Garage.left));
        Assert.Equal(-140, Garage.cars[1].transform.localEulerAngles.y);
        // Four more steps reach bus 5, the last, where the right arrow hides.
        for (int i = 0; i < 4; i++) Do("VehicleSelection.OnNextButton");
        Do("wait 0.2");
        Assert.False(Shown(Garage.right));
        // Six steps back from bus 5 overshoot by one, checking that bus 0 is the floor: its price
        // reads 0 and it can be selected.
        for (int i = 0; i < 6; i++) Do("VehicleSelection.OnBackButton");
        Do("wait 0.2");
        Assert.False(Shown(Garage.left));
        Assert.Equal("0", Garage.buyText.text);
        Assert.True(Shown(Garage.selectButton));
    }

    [Fact]
    public void AnUnlockedBusBelowTheSixthShowsTheFirstPriceAndTheSixthKeepsThePreviousText()
    {
        PlayerPrefs.SetInt("unLockCar2", 1);
        PlayerPrefs.SetInt("unLockCar6", 1);
        OpenGarage();
        // Bus 1 is unlocked through unLockCar2, so its text reads 0.
        Do("VehicleSelection.OnNextButton");
        Assert.Equal("0", Garage.buyText.text);
        for (int i = 0; i < 4; i++) Do("VehicleSelection.OnNextButton");
        // Bus 5 is unlocked through unLockCar6, yet its text still shows 8,000, the text left by
        // the locked bus before it.
        Assert.Equal("8,000", Garage.buyText.text);
        Assert.True(Shown(Garage.selectButton));
    }

    [Theory]
    [InlineData(1500, true)]
    [InlineData(1499, false)]
    public void ABusIsBoughtWithCoinsAtLeastItsPriceElseTheNoticeShowsForThreeSeconds(int coins, bool bought)
    {
        PlayerPrefs.SetInt("XP", coins);
        OpenGarage();
        Do("VehicleSelection.OnNextButton", "VehicleSelection.BuyButtonClicked");
        // 1500 coins exactly buy bus 1 and leave 0; 1499 leaves the coins untouched.
        Assert.Equal(bought ? 0 : coins, PlayerPrefs.GetInt("XP"));
        Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("unLockCar2"));
        Assert.Equal(bought, Shown(Garage.selectButton) && !Shown(Garage.Lockeddialoge));
        Assert.Equal(!bought, Shown(Garage.notEnoughCash));
        // The not-enough-cash notice is gone three seconds later in both rows.
        Do("wait 3");
        Assert.False(Shown(Garage.notEnoughCash));
    }

    [Fact]
    public void SelectingInSingleModeLoadsTheGameplayWithThatBus()
    {
        PlayerPrefs.SetInt("unLockCar2", 1);
        OpenGarage();
        Do("VehicleSelection.OnNextButton", "VehicleSelection.SelectButton");
        Assert.Equal(1, GameConstant.vehicle_no);
        // The log must hold these three lines in this order, with line endings normalised first.
        Assert.Contains("Ad: interstitial shown\nAds are NOT Hidden\nAd: rect banner shown", Log.ReplaceLineEndings("\n"));
        Assert.Null(Program.Live("Menus_Script_Handler"));
        Assert.Same(Gameplay_Script_Handler.gsh.buses[1], Gameplay_Script_Handler.gsh.Player);
        Assert.True(SoundManager_Script._instance.musicSource.isPlaying);
    }

    [Fact]
    public void SelectingInVersusModeShowsTheOpponentFirst()
    {
        OpenGarage(1);
        Do("VehicleSelection.SelectButton");
        AudioSource sound = SoundManager_Script._instance.soundSource;
        OpponentSelect opponent = Live<OpponentSelect>();
        Assert.Contains(opponent.lastSprite.sprite, opponent.selectedOpponent);
        Assert.True(sound.isPlaying && sound.clip == SoundManager_Script._instance.characterSelectClip);
        Assert.False(Shown(Menu.garage));
        // The selection sound stops within three seconds while the menu scene is still live; the
        // gameplay scene has replaced it by four.
        Do("wait 3");
        Assert.False(sound.isPlaying);
        Assert.NotNull(Program.Live("Menus_Script_Handler"));
        Do("wait 1");
        Assert.NotNull(Gameplay_Script_Handler.gsh);
        Assert.Null(Program.Live("Menus_Script_Handler"));
    }

    [Fact]
    public void BackLeavesTheGarage()
    {
        OpenGarage();
        Do("VehicleSelection.BackButton");
        Assert.True(Shown(Menu.main_menu_screen));
        Assert.False(Shown(Menu.garage) || Shown(Menu.vehicleSelection));
        Assert.EndsWith("Ad: interstitial shown", Log.Trim());
    }

    [Fact]
    public void RewardsAddCoinsAndBuses()
    {
        OpenGarage();
        // From the garage the rewarded ad pays 500 coins and unlocks no level, unlike the same
        // call from level selection in MenuTests.
        Do("VehicleSelection.showRewardedAd", "wait 0.1");
        Assert.Equal(500, PlayerPrefs.GetInt("XP"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
        Do("VehicleSelection.onRewardedVideoAdShownEvent");
        // The shown event adds 200 more, and the text carries three leading spaces.
        Assert.Equal("   700", Garage.XPText.text);
        for (int i = 0; i < 4; i++) Do("VehicleSelection.OnNextButton");
        Do("VehicleSelection.car_Rewawd");
        // Rewarding at bus 4 sets unLockCar5, the fifth entry.
        Assert.Equal(new[] { 1, 1, 1, 0, 1, 0 }, Enumerable.Range(1, 6).Select(i => PlayerPrefs.GetInt("unLockCar" + i)));
        Assert.True(Shown(Garage.selectButton));
    }

    [Fact]
    public void UnlockingAllBusesNeedsAPaidPurchase()
    {
        OpenGarage();
        Do("VehicleSelection.UnlockAllCars", "VehicleSelection.UnlockAllCarMech");
        Assert.Contains("Unlock All(challange Levels) InApp Canceled", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("unLockCar2"));
        Assert.True(Shown(Garage.unlockButton_cars));
        // Called directly with the third SKU's ID; the canceled purchase above left bus 2 locked.
        Garage.PurchaseSuccessful(PELDERIXInAppPurchases.instance.SKUS[2].ID);
        Assert.Equal(1, PlayerPrefs.GetInt("unLockCar6"));
        Assert.Equal(1, PlayerPrefs.GetInt("INAPP_BusDialogue"));
        Assert.False(Shown(Garage.unlockButton_cars));
    }
}
