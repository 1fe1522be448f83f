/*
 * Tests of the gameplay scene: each starts a level the way the menu does, then moves time, pulls
 * triggers and sets input through Do's command strings. Checks go through
 * Gameplay_Script_Handler.gsh, the level's LevelViewModel_Handler and the saved preferences. The
 * timing tests count seconds across the "wait" steps, on top of the 0.1 that StartLevel already
 * spends after the scene load.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class GameplayTests : Play
{
    /// <summary>
    /// An expression-bodied property, so it reads gsh anew on every use instead of keeping the
    /// first value it saw.
    /// </summary>
    static Gameplay_Script_Handler Gsh => Gameplay_Script_Handler.gsh;

    // Through the menu's own scene load, with what the menu would have stored.
    void StartLevel(int level, int mode = 0, int season = 0, int bus = 0)
    {
        Launch();
        PlayerPrefs.SetInt(GameConstant.currentLevelpref, level);
        PlayerPrefs.SetInt(GameConstant.ModePref, mode);
        PlayerPrefs.SetInt(GameConstant.Season, season);
        GameConstant.vehicle_no = bus;
        Do("Menus_Script_Handler.GamePlaySceneLoad", "wait 0.1");
    }

    [Fact]
    public void TheChosenLevelStartsWithTheChosenBus()
    {
        // Level 3 maps to levels[2] and season 2 to trees[2], as both lists are zero-based, while
        // bus 4 is buses[4] directly.
        StartLevel(3, season: 2, bus: 4);
        LevelViewModel_Handler level = Gsh.levels[2].GetComponent<LevelViewModel_Handler>();
        Assert.True(Shown(level.gameObject) && !Shown(Gsh.levels[0]));
        Assert.True(Shown(level.trees[2]) && !Shown(level.trees[0]));
        Assert.Same(Gsh.buses[4], Gsh.Player);
        Assert.True(Shown(Gsh.Player));
        Assert.Equal(level.spawnPos.position.z, Gsh.Player.transform.position.z);
        Assert.Same(Gsh.Player, level.rccCam.GetComponent<RCC_Camera>().playerCar);
        Assert.Equal(level.objectiveText, Gsh.objectiveText.text);
        Assert.True(Shown(Gsh.objectivesPanel));
        // In single mode (mode 0) the opponent is expected away from its own spawn x; the versus
        // test below expects it exactly there.
        Assert.NotEqual(level.spawnPos_opponent.position.x, level.opponentPlayer.transform.position.x);
    }

    [Fact]
    public void InVersusModeTheOpponentIsHeldThenReleased()
    {
        StartLevel(1, mode: 1);
        LevelViewModel_Handler level = Gsh.levels[0].GetComponent<LevelViewModel_Handler>();
        GameObject opponent = level.opponentPlayer;
        Assert.Equal(level.spawnPos_opponent.position.x, opponent.transform.position.x);
        Assert.False(opponent.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.Equal(10000f, opponent.GetComponent<RCC_CarControllerV3>().engineTorque);
        // With StartLevel's 0.1, the opponent is still held 3.4 seconds after the load and free by
        // 3.6.
        Do("wait 3.3");
        Assert.True(opponent.GetComponent<Rigidbody>().isKinematic);
        Do("wait 0.2");
        Assert.True(opponent.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.False(opponent.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ACutSceneLevelShowsTheObjectivesAfterFourSeconds()
    {
        StartLevel(2);
        Assert.False(Shown(Gsh.objectivesPanel));
        // Still hidden after 3.8 seconds and shown by 4.0, bracketing the four seconds of the test
        // name.
        Do("wait 3.8");
        Assert.False(Shown(Gsh.objectivesPanel));
        Do("wait 0.2");
        Assert.True(Shown(Gsh.objectivesPanel));
    }

    [Fact]
    public void CheckpointsMoveEachRacersBarAndIcon()
    {
        StartLevel(1, mode: 1);
        // The expected fills match checkpoint number over four: Checkpoint2 gives 2/4 = 0.5 for
        // the player, Checkpoint3 gives 3/4 = 0.75 for the enemy.
        Do("trigger Checkpoint2 Player", "trigger Checkpoint3 Enemy");
        Assert.Equal(0.5f, Gsh.player_DistanceFiller.fillAmount);
        Assert.Equal(0.5f, Gsh.Player.GetComponent<DistanceCovered>().Player_distance);
        Assert.Equal("(-8, 11, 0)", Live<DistanceCalculate>().playericon.localPosition.ToString());
        Assert.Equal(0.75f, Gsh.enemy_DistanceFiller.fillAmount);
    }

    [Fact]
    public void CrossingTheFinishCompletesTheLevelInSlowMotion()
    {
        StartLevel(1);
        FinishLineScript finish = Live<FinishLineScript>();
        Do("trigger FinishLine Player", "trigger FinishLine Player");
        Assert.True(Shown(finish.fireworks) && !Gsh.Player.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, finish.rcccamera.GetComponent<RCC_Camera>().cameraMode);
        Do("wait 0.2");
        Assert.Equal(0.5f, Time.timeScale);
        // 0.01 is the stub's default fixedDeltaTime of 0.02 scaled by the 0.5 time scale.
        Assert.Equal(0.01f, Time.fixedDeltaTime);
        Do("wait 3");
        Assert.True(Gsh.Player.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(Gsh.levelCompleteDialog));
        Do("wait 6");
        Assert.True(Shown(Gsh.levelCompleteDialog) && !Shown(finish.fireworks));
        // Finishing level 1 raises the unlocked level count to 2.
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
    }

    [Theory]
    [InlineData("Player", true)]
    [InlineData("Enemy", false)]
    public void InVersusModeTheFirstRacerAcrossDecides(string first, bool win)
    {
        StartLevel(4, mode: 1);
        // The result follows only the first crossing: in the Enemy row the player's later crossing
        // still ends in the fail dialog.
        Do("trigger FinishLine " + first, "trigger FinishLine Enemy", "trigger FinishLine Player", "wait 10");
        Assert.Equal(win, Gsh.rank_first);
        Assert.Equal(win, Shown(Gsh.levelCompleteDialog));
        Assert.Equal(!win, Shown(Gsh.levelFailDialog));
        // A versus win on level 4 stores 5 unlocked levels; a loss leaves the preference at its
        // default of 0.
        Assert.Equal(win ? 5 : 0, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
    }

    [Fact]
    public void OnlyThePlayerFailsInTheFailTrigger()
    {
        StartLevel(1);
        Do("trigger FailTrigger Enemy");
        Assert.False(Shown(Gsh.levelFailDialog));
        Do("trigger FailTrigger Player");
        Assert.True(Shown(Gsh.levelFailDialog));
        Assert.False(Gsh.Player.GetComponent<RCC_CarControllerV3>().canControl);
    }

    [Fact]
    public void TheWaterfallScrollsBySpeedPerSecond()
    {
        StartLevel(1);
        Material water = Live<WaterFall_Texture>().GetComponent<MeshRenderer>().material;
        float before = water.mainTextureOffset.y;
        Do("wait 2");
        // A rise of 1 over 2 seconds is 0.5 units per second, compared to three decimals.
        Assert.Equal(before + 1f, water.mainTextureOffset.y, 3);
    }

    [Fact]
    public void TheCharacterMovesRelativeToTheCameraAndKeepsAJumpForThePhysicsStep()
    {
        StartLevel(1);
        ThirdPersonCharacter character = Live<ThirdPersonCharacter>();
        Do("axis Vertical 1", "key C");
        Assert.Equal("(1, 0, 0)", character.move.ToString());
        Assert.True(character.crouch);
        Do("axis Vertical 0", "key Space");
        Assert.False(character.crouch || character.jump);
        // Space sets no jump at once; the flag appears after one zero-length wait and is gone
        // after the next, so it lasts a single step.
        Do("wait 0");
        Assert.True(character.jump);
        Do("wait 0");
        Assert.False(character.jump);
    }
}
