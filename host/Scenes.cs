// The two scenes, built in code as Unity would load them from its scene files: the game's own
// components with their fields wired. Sprites and clips are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Builds each scene's objects and wires every field before any Awake runs. Objects made inactive
/// here do not wake until the game activates them, and references between components are set
/// directly rather than found at run time.
/// </summary>
public static class Scenes
{
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        // The parent is set before the active state, so an object made inactive here also hides
        // its whole subtree from activeInHierarchy.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    static Image Bar(string name, Transform parent)
    {
        Image bar = Add<Image>(name, parent);
        // A bar starts empty, so "screen" prints "fill 0" for it until the game fills it.
        bar.fillAmount = 0;
        return bar;
    }

    /// <summary>
    /// Names are numbered from 1: Sprites("opponent", 4) gives opponent1 through opponent4.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToArray();

    // Build index 1.
    public static void Menu()
    {
        Transform canvas = Make("Canvas").transform;
        GameObject handler = Make("MenuHandler");
        // The menu handler and the vehicle selection share one root object, which is not under the
        // Canvas.
        Menus_Script_Handler m = handler.AddComponent<Menus_Script_Handler>();
        VehicleSelection v = handler.AddComponent<VehicleSelection>();
        // The disabled component still gets Awake once its object is active, but it gets no
        // OnEnable, Start or Update until the game enables it.
        v.enabled = false;
        v.Menus_Script = m;

        SoundManager_Script sound = Add<SoundManager_Script>("SoundManager", canvas);
        // Two separate sources let the looping music and the one-shot effects play at once without
        // replacing each other's clip.
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
        sound.mmSound = new AudioClip { name = "menu music" };
        sound.buttonClip = new AudioClip { name = "click" };
        sound.slidingClip = new AudioClip { name = "slide" };
        sound.characterSelectClip = new AudioClip { name = "character select" };

        Transform main = Make("main_menu_screen", canvas).transform;
        // Both handlers hold the same main menu object, so showing or hiding it through either one
        // affects both.
        m.main_menu_screen = v.main_menu_screen = main.gameObject;
        m.PlayButton = Make("PlayButton", main);
        m.privacyButton = Add<Image>("privacyButton", main).gameObject;
        m.pelderixStore = true;
        m.privacyLinks = Enumerable.Range(1, 5).Select(i => "https://example.com/privacy/store" + i).ToArray();
        // The five links and five sprites pair up by index.
        m.privacyImages = Sprites("privacy", 5);
        m.RemoveAdsButton = Make("RemoveAdsButton", main);
        m.Unlockeverything_button = Make("Unlockeverything_button", main);
        m.XPText = Add<Text>("XPText", main);
        // The rate-us button is not wired to the menu handler; it goes to the rate-us component
        // further down.
        GameObject rateUsButton = Add<Button>("RateUsButton", main).gameObject;

        // Every screen except the main menu starts inactive, so only the main menu shows after
        // loading.
        m.modeScreen = Make("modeScreen", canvas, false);
        m.multiplayerCardLock = Make("multiplayerCardLock", m.modeScreen.transform);
        m.modeunlockDilague = Make("modeunlockDilague", canvas, false);
        m.worldScreen = Make("worldScreen", canvas, false);

        m.level_selection = v.levelselection = Make("level_selection", canvas, false);
        // This object is made directly with a RectTransform instead of through Make, and is
        // parented by hand; it stays active inside the inactive level selection.
        m.levelParent = new GameObject("levelParent", typeof(RectTransform));
        m.levelParent.transform.parent = m.level_selection.transform;
        // This makes Level1 to Level5, each with an active "lock" child.
        for (int i = 1; i <= 5; i++) Make("lock", Make("Level" + i, m.levelParent.transform).transform);
        m.unlockAllButton = Make("unlockAllButton", m.level_selection.transform);
        m.rewardedAdsButton = Make("rewardedAdsButton", m.level_selection.transform);

        Transform vs = Make("vehicleSelection", canvas, false).transform;
        m.vehicleSelection = v.truckselection = vs.gameObject;
        // The left arrow starts hidden and the right one shown.
        v.left = Make("left", vs, false);
        v.right = Make("right", vs);
        // One Text object serves as the garage XP text for both handlers.
        v.XPText = m.XPText_garage = Add<Text>("XPText_garage", vs);
        v.currentBus_name = Add<Text>("currentBus_name", vs);
        v.Lockeddialoge = Make("Lockeddialoge", vs, false);
        v.buyText = Add<Text>("buyText", vs);
        v.selectButton = Make("selectButton", vs);
        v.unlockButton_cars = Make("unlockButton_cars", vs);
        v.notEnoughCash = Make("notEnoughCash", vs, false);
        v.Acceleration = Bar("Acceleration", vs);
        v.Speed = Bar("Speed", vs);
        v.Strength = Bar("Strength", vs);
        v.Handling = Bar("Handling", vs);
        m.loadingScreenObject = v.Loading = Make("loadingScreenObject", canvas, false);

        // The garage is a root object, outside the Canvas, and starts inactive.
        Transform garage = Make("garage", null, false).transform;
        m.garage = v.garage = garage.gameObject;
        // These arrays line up by index with the cars and states built below, six entries each:
        // index 3 is "Double Decker", needs 5000 XP and has the stats row {.5, .5, .8, .4}.
        v.xps = new[] { 0, 1500, 3000, 5000, 8000, 12000 };
        v.busNames = new[] { "City Bus", "School Bus", "Coach", "Double Decker", "Tour Bus", "Articulated Bus" };
        // Each row is acceleration, speed, strength and handling, in the order the tuple
        // assignment below unpacks it.
        float[][] stats = { new[] { .3f, .3f, .4f, .5f }, new[] { .4f, .3f, .5f, .5f }, new[] { .5f, .6f, .5f, .6f },
            new[] { .5f, .5f, .8f, .4f }, new[] { .7f, .7f, .6f, .7f }, new[] { .9f, .8f, .9f, .8f } };
        v.cars = new GameObject[6];
        v.states = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Only the first bus starts visible; each stats object sits beside its car under the
            // garage.
            v.cars[i] = Make(v.busNames[i], garage, i == 0);
            StatesHandler s = Add<StatesHandler>(v.busNames[i] + " stats", garage);
            (s.accelaration, s.speed, s.sterngth, s.handling) = (stats[i][0], stats[i][1], stats[i][2], stats[i][3]);
            v.states[i] = s.gameObject;
        }

        Transform settings = Make("settings_Dialoug", canvas, false).transform;
        m.settings_Dialoug = settings.gameObject;
        m.lowButton = Make("lowButton", settings);
        m.mediumButton = Make("mediumButton", settings);
        m.highButton = Make("highButton", settings);
        // Each quality button gets an inactive "mark" child.
        foreach (GameObject b in new[] { m.lowButton, m.mediumButton, m.highButton }) Make("mark", b.transform, false);
        // Only the menu handler's slider fields are set here; the sound manager's own slider
        // fields stay unset in this builder.
        m.volumeSilder_ref = Add<Slider>("volumeSlider", settings);
        m.musicSilder_ref = Add<Slider>("musicSlider", settings);

        Transform store = Make("Store_Dialoug", canvas, false).transform;
        m.Store_Dialoug = store.gameObject;
        m.removeadsButton_Inapp = Add<Button>("removeadsButton_Inapp", store);
        m.careerlevelButton_Inapp = Add<Button>("careerlevelButton_Inapp", store);
        // This button sits in the store dialog but is wired to the vehicle selection, not to the
        // menu handler.
        v.unlockButton_cars_Inapp = Add<Button>("unlockButton_cars_Inapp", store);
        m.doubletimeButton_Inapp = Add<Button>("doubletimeButton_Inapp", store);
        m.removedamageButton_Inapp = Add<Button>("removedamageButton_Inapp", store);
        m.everythingButton_Inapp = Add<Button>("everythingButton_Inapp", store);
        m.restore = Make("restore", store);
        m.unlocklevel_Dialogue = Make("unlocklevel_Dialogue", canvas, false);
        m.unlockBus_Dialogue = Make("unlockBus_Dialogue", canvas, false);

        // The rate-us component is created inactive, so its Awake waits until the dialog is first
        // shown.
        handleRateUs rate = Add<handleRateUs>("rateusdialogue", canvas, false);
        m.rateusdialogue = rate.gameObject;
        rate.RateUsButton = rateUsButton;
        rate.ClickedStar = new Sprite { name = "star on" };
        rate.UnclickedStar = new Sprite { name = "star off" };
        rate.RateUsBox = Make("RateUsBox", rate.transform);
        rate.Stars = Make("Stars", rate.RateUsBox.transform);
        // The five star images are only children of Stars; no field refers to them.
        for (int i = 1; i <= 5; i++) Add<Image>("Star" + i, rate.Stars.transform);
        rate.NotNowButton = Make("NotNowButton", rate.RateUsBox.transform);
        // The submit button and the thanks box start hidden, while the not-now button shows.
        rate.SubmitButton = Make("SubmitButton", rate.RateUsBox.transform, false);
        rate.ThanksBox = Make("ThanksBox", rate.transform, false);

        OpponentSelect opponent = Add<OpponentSelect>("characterSelectScreen", canvas, false);
        v.characterSelectScreen = opponent.gameObject;
        opponent.selectedOpponent = Sprites("opponent", 4);
        // The portrait image is a child of the inactive character select screen, so it shows only
        // with that screen.
        opponent.lastSprite = Add<Image>("opponentPortrait", opponent.transform);

        // The test panel is active and sits under the Canvas from the start.
        Add<test>("AdsTestPanel", canvas);
    }

    // A bus or the opponent: DistanceCalculate finds DistanceCovered two parents above the collider.
    static GameObject Racer(string name, string tag, Transform parent, bool active)
    {
        GameObject racer = Make(name, parent, active);
        racer.AddComponent<RCC_CarControllerV3>();
        racer.AddComponent<Rigidbody>();
        racer.AddComponent<DistanceCovered>();
        // Only the collider's own object carries the tag; the racer root and its body object stay
        // untagged.
        Add<Collider>("collider", Make("body", racer.transform).transform).gameObject.tag = tag;
        return racer;
    }

    // Build index 2.
    public static void Gameplay()
    {
        // The handler is a root created before the Canvas, and its fields are filled in below
        // before its Awake runs.
        Gameplay_Script_Handler gsh = Add<Gameplay_Script_Handler>("GameplayHandler");
        Transform canvas = Make("Canvas").transform;
        gsh.player_DistanceFiller = Bar("player_DistanceFiller", canvas);
        gsh.enemy_DistanceFiller = Bar("enemy_DistanceFiller", canvas);
        Transform playerIcon = Make("playericon", canvas).transform;
        Transform enemyIcon = Make("enemyicon", canvas).transform;
        // The two icons start on the same x, 22 units apart on y: player above, enemy below.
        playerIcon.localPosition = new Vector3(-138, 11, 0);
        enemyIcon.localPosition = new Vector3(-138, -11, 0);
        gsh.objectivesPanel = Make("objectivesPanel", canvas, false);
        gsh.objectiveText = Add<Text>("objectiveText", gsh.objectivesPanel.transform);
        gsh.levelCompleteDialog = Make("levelCompleteDialog", canvas, false);
        gsh.levelFailDialog = Make("levelFailDialog", canvas, false);

        // One inactive RCC camera is shared by every level and by the finish line.
        GameObject rccCam = Add<RCC_Camera>("RCCCamera", null, false).gameObject;
        Transform buses = Make("Buses").transform;
        // The six buses, Bus1 to Bus6, all start inactive; the handler's Awake picks one by
        // GameConstant.vehicle_no.
        gsh.buses = Enumerable.Range(1, 6).Select(i => Racer("Bus" + i, "Player", buses, false)).ToArray();
        gsh.levels = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            LevelViewModel_Handler level = Add<LevelViewModel_Handler>("Level" + (i + 1), null, false);
            // Levels sit 1000 units apart along z: Level3, at i = 2, is at z 2000.
            level.transform.localPosition = new Vector3(0, 0, 1000 * i);
            level.objectiveText = "Drive the passengers to the finish line of level " + (i + 1);
            // Only the second level has a cut scene, so for it the handler's Start runs the cut
            // scene coroutine instead of showing the objectives.
            level.containsCutScene = i == 1;
            level.spawnPos = Make("spawnPos", level.transform).transform;
            // The player and opponent spawns sit 2 units to either side of the level's origin.
            level.spawnPos.localPosition = new Vector3(2, 0, 0);
            level.spawnPos_opponent = Make("spawnPos_opponent", level.transform).transform;
            level.spawnPos_opponent.localPosition = new Vector3(-2, 0, 0);
            // Each level gets its own opponent, active within its inactive level, with the
            // collider tagged "Enemy".
            level.opponentPlayer = Racer("Opponent", "Enemy", level.transform, true);
            level.opponentPlayer.GetComponent<Rigidbody>().isKinematic = true;
            level.rccCam = rccCam;
            // Each level gets three inactive tree sets.
            level.trees = new[] { "forest trees", "desert trees", "snow trees" }.Select(n => Make(n, level.transform, false)).ToArray();
            gsh.levels[i] = level.gameObject;
        }

        // The three checkpoints sit at 25, 50 and 75 percent of the course, and all three move the
        // same two icons.
        float[] checkpoints = { .25f, .5f, .75f };
        for (int i = 0; i < checkpoints.Length; i++)
        {
            DistanceCalculate checkpoint = Add<DistanceCalculate>("Checkpoint" + (i + 1));
            checkpoint.percentage_complete = checkpoints[i];
            checkpoint.playericon = playerIcon;
            checkpoint.enemyicon = enemyIcon;
        }
        FinishLineScript finish = Add<FinishLineScript>("FinishLine");
        // The fireworks start hidden under the finish line.
        finish.fireworks = Make("fireworks", finish.transform, false);
        finish.rcccamera = rccCam;
        Add<LevelfailTriger>("FailTrigger");
        WaterFall_Texture waterfall = Add<WaterFall_Texture>("Waterfall");
        waterfall.gameObject.AddComponent<MeshRenderer>();
        waterfall.speed = 0.5f;
        // The character and its user control share one object.
        Add<ThirdPersonCharacter>("ThirdPersonCharacter").gameObject.AddComponent<ThirdPersonUserControl>();
        GameObject cam = Add<Camera>("Main Camera").gameObject;
        // The "MainCamera" tag is the one Unity's Camera.main looks for.
        cam.tag = "MainCamera";
        // The camera is tilted 30 degrees down and turned 90 degrees about the vertical axis.
        cam.transform.localEulerAngles = new Vector3(30, 90, 0);
    }
}
