// Scene flow, new game and continue, sound, free gems, ads, popups, camera, ambient walkers and keys, played through the host driver.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests load scenes or start Main through Host and Play. The save is read by parsing Config.dat as
/// XML, with each setting held in a value attribute on its own element.
/// </summary>
public class GameFlowTests
{
    /// <summary>
    /// Evaluated on each use, so after a Play.StartMain restart it returns the new level manager.
    /// </summary>
    static LevelManager LM => Play.LM;

    // Moves the save time of Config.dat back, as if the game had been closed that long.
    static void CloseFor(string folder, double seconds)
    {
        var path = Path.Combine(folder, "Config.dat");
        var doc = new XmlDocument();
        doc.Load(path);
        var time = (XmlElement)doc.DocumentElement.SelectSingleNode("Time");
        // DateTime.Parse and the default ToString use the current culture, and ToString drops
        // fractions of a second. The saved time therefore moves back by the given seconds plus up
        // to one more.
        time.SetAttribute("value", DateTime.Parse(time.GetAttribute("value")).AddSeconds(-seconds).ToString());
        doc.Save(path);
    }

    static string Saved(string folder, string name)
    {
        var doc = new XmlDocument();
        doc.Load(Path.Combine(folder, "Config.dat"));
        // Returns the value attribute of the named child element, for example "12" for Gems after
        // the rock test.
        return ((XmlElement)doc.DocumentElement.SelectSingleNode(name)).GetAttribute("value");
    }

    static string ShowLoadingScene(string folder)
    {
        // Reset plus Scenes.Register makes each call a fresh run; the HintNo player pref still
        // carries over from one call to the next.
        Host.Reset();
        Host.SetDataFolder(folder);
        Scenes.Register();
        Host.LoadScene("LoadingScene");
        Host.Run(0.6f);
        return GameObject.Find("Hint").GetComponent<Text>().text;
    }

    static Vector3 ScreenPos(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    // Presses on a ground tile and drags the pointer by (dx, dy) pixels.
    static void Drag(float dx, float dy)
    {
        // The drag starts on tile (30, 30) and is measured from that tile's screen position, so
        // the pan depends only on dx and dy.
        var tile = Play.Tile(30, 30).gameObject;
        Host.Press(tile);
        Host.Frame();
        Host.SetPointer(ScreenPos(tile) + new Vector3(dx, dy, 0));
        Host.Frame();
        Host.Release();
        Host.Frame();
    }

    // Two fingers, the first of which also holds the mouse button, as on a device; both lift together.
    static void Pinch(float from, float to)
    {
        Host.Press(Play.Tile(30, 30).gameObject);
        // The touches sit either side of (640, 360), first `from` pixels apart and then `to`
        // pixels apart.
        Host.SetTouches(new Vector2(640 - from / 2, 360), new Vector2(640 + from / 2, 360));
        Host.Frame();
        Host.SetTouches(new Vector2(640 - to / 2, 360), new Vector2(640 + to / 2, 360));
        Host.Frame();
        // Clearing the touches before the release lifts both fingers in the same frame.
        Host.SetTouches();
        Host.Release();
        Host.Frame();
    }

    [Fact]
    public void SplashReachesMainThroughLogoScreenAndLoadingScene()
    {
        Host.Reset();
        Host.SetDataFolder(Play.NewFolder());
        Scenes.Register();
        Host.LoadScene(0);
        var ads = AdsController._AdsController;
        var seen = new System.Collections.Generic.List<string> { Host.ActiveScene };
        bool logoAnimated = false;
        float fadeMax = 0, barX = -99;
        string hint = null;
        // Steps 0.1 s frames until Main is active, capped at 20 s of game time so a stuck scene
        // fails instead of looping.
        while (Host.ActiveScene != "Main" && Time.time < 20)
        {
            Host.Frame(0.1f);
            // Records each scene change once, so the list holds the order of scenes visited.
            if (seen.Last() != Host.ActiveScene) seen.Add(Host.ActiveScene);
            if (Host.ActiveScene == "LogoScreen")
            {
                logoAnimated |= GameObject.Find("Logo").GetComponent<Animator>().enabled;
                fadeMax = Math.Max(fadeMax, GameObject.Find("Fade").GetComponent<Image>().color.a);
            }
            if (Host.ActiveScene == "LoadingScene")
            {
                barX = GameObject.Find("Bar").transform.localPosition.x;
                hint = GameObject.Find("Hint").GetComponent<Text>().text;
            }
        }
        Assert.Equal(new[] { "Splash", "LogoScreen", "LoadingScene", "Main" }, seen);
        Assert.InRange(Time.time, 14f, 15f);
        Assert.True(logoAnimated);
        Assert.Equal(1f, fadeMax, 2);
        // barX is the bar's last x before Main; -4.01 allows for float error around -4.
        Assert.True(barX >= -4.01f);
        Assert.StartsWith("Tip: build a farm plane", hint);
        Assert.Equal(1, PlayerPrefs.GetInt("HintNo"));
        // The splash's ad object is the one kept; Main's copy removed itself.
        Assert.Same(ads, AdsController._AdsController);
        Assert.Null(GameObject.Find("Ambient").transform.Find("AdsController"));
        Assert.Equal(2500, LM.Coins);
    }

    [Fact]
    public void LoadingHintAdvancesEachRunAndWraps()
    {
        var folder = Play.NewFolder();
        // Five runs on one folder give four distinct hints, with the fifth equal to the first, so
        // four hints rotate. HintNo ends at 5 mod 4 = 1.
        var hints = Enumerable.Range(0, 5).Select(_ => ShowLoadingScene(folder)).ToArray();
        Assert.Equal(4, hints.Distinct().Count());
        Assert.Equal(hints[0], hints[4]);
        Assert.Equal(1, PlayerPrefs.GetInt("HintNo"));
    }

    [Fact]
    public void NewGameGivesTheFirstRunGiftsAndLaysTheMap()
    {
        var folder = Play.StartMain();
        // The top bar shows the same figures, with 50 XP as level 1's target.
        Assert.Equal((2500, 10, 20, "NONAME", 1, 0), (LM.Coins, LM.Gems, LM.ChainsawCount, LM.ProfileName, LM.LevelNo, LM.CurrentXP));
        Assert.Equal("2500", Play.UI("TopBar/Coins").GetComponent<Text>().text);
        Assert.Equal("10", Play.UI("TopBar/Gems").GetComponent<Text>().text);
        Assert.Equal("LEVEL 1", Play.UI("TopBar/LevelNo").GetComponent<Text>().text);
        Assert.Equal("0 / 50", Play.UI("TopBar/Exp").GetComponent<Text>().text);
        Assert.False(LM.IsTutorial);
        // The ground has 3600 tiles, more than 100 wild trees are laid, and both save files exist
        // straight away.
        Assert.Equal(3600, LM.Ground.transform.childCount);
        Assert.True(LM.TreesRoot.transform.childCount > 100);
        Assert.True(File.Exists(Path.Combine(folder, "Config.dat")) && File.Exists(Path.Combine(folder, "TreeStorage.dat")));
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void ContinueRestoresTheGameAndAdvancesTimersByTheTimeAway()
    {
        var folder = Play.StartMain();
        var farm = Play.FinishTutorial();
        int trees = LM.TreesRoot.transform.childCount, coins = LM.Coins, xp = LM.CurrentXP;
        float left = farm.UpgradeTimeLeft;
        Assert.True(coins < 2500);
        CloseFor(folder, 20);

        Play.StartMain(folder);
        Assert.Equal((coins, 10, 20, "NONAME", 1, xp), (LM.Coins, LM.Gems, LM.ChainsawCount, LM.ProfileName, LM.LevelNo, LM.CurrentXP));
        Assert.True(LM.IsTutorial);
        // The first-run gifts and wild trees are given once only.
        Assert.DoesNotContain("Hello! I m Awake", Host.Log);
        Assert.Equal(trees, LM.TreesRoot.transform.childCount);
        farm = LM.BuildingsRoot.transform.GetChild(0).GetComponent<Building>();
        // Type 29, the farm plane, comes back with its crop still growing.
        Assert.Equal(29, farm.BuildingType);
        Assert.True(farm.InUpgrade);
        // 20 s away (plus the seconds cut from the saved time), then 2 s played.
        Assert.InRange(farm.UpgradeTimeLeft, left - 26, left - 21);
        // The tutorial farm's tile stays reserved after loading.
        Assert.True(Play.FreeTile(15).isReserved);
    }

    [Fact]
    public void TimeAwayIsSpentOnceAndNotOnALaterTimer()
    {
        var folder = Play.StartMain();
        // The hour away passes before the farm is planted, so the crop's 30 s growth, started
        // later, stays whole.
        CloseFor(folder, 3600);
        Play.StartMain(folder);
        var farm = Play.FinishTutorial();
        Assert.True(farm.InUpgrade);
        Assert.InRange(farm.UpgradeTimeLeft, 29f, 30f);
    }

    [Fact]
    public void MusicToggleIsRememberedAcrossARestart()
    {
        var folder = Play.StartMain();
        var sound = SoundController.Instance;
        Assert.True(sound.bgMusic.isPlaying);
        // Turning music off stops bgMusic at once. After the restart the new SoundController
        // starts silent and shows the MusicOff sprite.
        Assert.True(Play.Click("TopBar/MusicBtn"));
        Assert.False(sound.bgMusic.isPlaying);

        Play.StartMain(folder);
        sound = SoundController.Instance;
        Assert.False(sound.bgMusic.isPlaying);
        Assert.Equal("UI/MusicOff", Play.UI("TopBar/MusicBtn").GetComponent<Image>().sprite.name);
        Assert.True(Play.Click("TopBar/MusicBtn"));
        Assert.True(sound.bgMusic.isPlaying);
        Assert.True(Play.Click("ObjectiveButton"));
        // With music back on, the next button click plays the tap sound.
        Assert.True(sound.tapSound.isPlaying);
    }

    [Fact]
    public void RockGivesTwoGemsOutsideTheTutorialOnly()
    {
        var folder = Play.StartMain();
        var rock = GameObject.Find("Rock");
        Host.Tap(rock);
        Host.Run(1.2f);
        // During the tutorial the rock gives no gems; each tap is followed by 1.2 s of frames
        // before reading.
        Assert.Equal(10, LM.Gems);

        Play.FinishTutorial();
        Host.Tap(rock);
        Host.Run(1.2f);
        Assert.Equal(12, LM.Gems);
        // After the tutorial a tap gives 10 to 12 gems, but with Advertisement not initialised it
        // gives nothing, and 12 is already saved.
        Advertisement.isInitialized = false;
        Host.Tap(rock);
        Host.Run(1.2f);
        Assert.Equal(12, LM.Gems);
        Assert.Equal("12", Saved(folder, "Gems"));
    }

    [Fact]
    public void ShowAdFallsBackToTheInterstitialWhenNoVideoIsReady()
    {
        Play.StartMain();
        var ads = AdsController._AdsController;
        ads.ShowAd();
        Assert.Equal("Shown", AdsController.videoResult);

        Advertisement.isInitialized = false;
        Host.Log.Clear();
        ads.ShowAd();
        Assert.Equal("Ad is not available", AdsController.videoResult);
        // With no video ready the result reads "Ad is not available", and the log holds exactly
        // these two entries in this order.
        Assert.Equal(new[] { "tester123", "ReqAdmob" }, Host.Log);

        // The next interstitial fails to load while offline; a later try asks again, so one shows once online.
        GoogleMobileAds.Api.InterstitialAd.offline = true;
        ads.ShowInterstitial();
        GoogleMobileAds.Api.InterstitialAd.offline = false;
        ads.ShowInterstitial();
        Host.Log.Clear();
        ads.ShowInterstitial();
        Assert.Equal("tester123", Host.Log[0]);
    }

    [Fact]
    public void PopupBouncesInToScaleOneAndOutToInactive()
    {
        Play.StartMain();
        Play.FinishTutorial();
        var popup = Play.UI("ObjectiveCompletePopup");
        var body = popup.transform.GetChild(0).gameObject;
        // The first objective, a cottage, completes on placing it and scales its popup in.
        Play.Build(0, Play.FreeTile(0));
        // The peak over 25 frames shows the overshoot to 1.1 before the scale settles at 1.
        float peak = 0;
        for (int i = 0; i < 25; i++)
        {
            Host.Frame();
            peak = Math.Max(peak, body.transform.localScale.x);
        }
        Assert.True(popup.activeSelf && body.activeSelf);
        Assert.Equal(1.1f, peak, 2);
        Assert.Equal(1f, body.transform.localScale.x, 2);

        // Scaling out deactivates the popup at once and the body within 0.7 s of 0.02 s frames.
        PopupManager.Instance.PopupScaleOutStart(popup, body);
        Assert.False(popup.activeSelf);
        Host.Run(0.7f, 0.02f);
        Assert.False(body.activeSelf);
    }

    [Fact]
    public void DragPansPinchZoomsAndHoverFollowsThePointer()
    {
        Play.StartMain();
        var root = GameObject.Find("CameraRoot").transform;
        var start = root.position;
        Drag(-200, 100);
        // Dragging 200 px left and 100 px up moves the root by +1.6 in x and -0.8 in y: 0.008
        // units per pixel, opposite to the pointer.
        Assert.Equal(start.x + 1.6f, root.position.x, 3);
        Assert.Equal(start.y - 0.8f, root.position.y, 3);
        Pinch(100, 102);
        Assert.Equal(4f, Camera.main.orthographicSize, 3);
        // Once both fingers are up, a drag pans again.
        Drag(200, -100);
        Assert.Equal(start.x, root.position.x, 3);
        Assert.Equal(start.y, root.position.y, 3);

        Assert.True(Play.Click("ConstructionButton"));
        Assert.True(Host.TapButton(Play.Tower(29).gameObject));
        var hover = GameObject.Find("Hover");
        Host.SetPointer(new Vector3(100, 200, 0));
        Host.Frame();
        // While a farm plane is being placed, the hover sits exactly at the pointer's world x and
        // y.
        Assert.True(hover.GetComponent<SpriteRenderer>().enabled);
        var at = Camera.main.ScreenToWorldPoint(new Vector3(100, 200, 0));
        Assert.Equal((at.x, at.y), (hover.transform.position.x, hover.transform.position.y));
    }

    [Fact]
    public void CameraPanAndZoomStayWithinTheirLimits()
    {
        Play.StartMain();
        var root = GameObject.Find("CameraRoot").transform;
        Drag(-100000, -100000);
        // Huge drags stop the root within x -5 to 45 and y -16 to 12.
        Assert.Equal((45f, 12f), (root.position.x, root.position.y));
        Drag(100000, 100000);
        Assert.Equal((-5f, -16f), (root.position.x, root.position.y));
        Pinch(100, 600);
        // Spreading the fingers clamps the orthographic size at 3, and closing them clamps it at
        // 8.
        Assert.Equal(3f, Camera.main.orthographicSize);
        Pinch(600, 10);
        Assert.Equal(8f, Camera.main.orthographicSize);
    }

    [Fact]
    public void GuardReachesItsFirstWaypoint()
    {
        Play.StartMain();
        var guard = GameObject.Find("Guard2");
        var waypoint = new Vector3(-3.4f, -1.2f, 0);
        float nearest = float.MaxValue;
        // The guard is sampled every 0.1 s up to 7 s, and its nearest approach to the waypoint is
        // what gets checked.
        while (Time.time < 7)
        {
            Host.Frame(0.1f);
            nearest = Math.Min(nearest, Vector3.Distance(guard.transform.localPosition, waypoint));
        }
        Assert.True(nearest < 0.01f, "nearest " + nearest);
        Assert.True(guard.GetComponent<Animator>().GetBool("FrontAnimationFlag2"));
        // By 7 s the guard is more than 0.1 away from the waypoint again, with FrontAnimationFlag2
        // set.
        Assert.True(Vector3.Distance(guard.transform.localPosition, waypoint) > 0.1f);
    }

    [Fact]
    public void KKeyAddsSixtyThreeXp()
    {
        var folder = Play.StartMain();
        Host.PressKey(KeyCode.K);
        Host.Frame();
        // 63 XP passes level 1's target of 50: level 2 with 13 XP and the level-up popup.
        Assert.Equal((2, 13), (LM.LevelNo, LM.CurrentXP));
        Assert.True(Play.UI("LevelUpPopup").activeSelf);
        // The new level and XP are already in Config.dat right after the key press.
        Assert.Equal(("2", "13"), (Saved(folder, "LevelNo"), Saved(folder, "CurrentXP")));
    }
}
