/*
 * Drives the Level scene through whole runs: start-up, touch and swipe steering, pickups, lives
 * and hits, boost, the recycling rope stream, endless speed-ups, level completion with its panels
 * and rewards, fail and respawn, pause, the in-level shop, ads, the save file and the tutorial.
 * Each test writes the prefs and GameManager statics through StartLevel and loads Level. It then
 * advances with Tap, Hit, Swipe and Wait and checks scene objects, PlayerPrefs and the lines
 * Record has collected. Properties such as Run, Game and Stream look their script up again on
 * every access, so after a reload they return the new scene's instances.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using StandIns;
using UnityEngine;
using Xunit;
using Record = StandIns.Record;

public class LevelTests : GameTest
{
    static ropetouch Run
    {
        get { return Find<ropetouch>(); }
    }

    static GameManager Game
    {
        get { return Find<GameManager>(); }
    }

    static RePositionRope Stream
    {
        get { return Find<RePositionRope>(); }
    }

    /// <summary>
    /// The rope's direct children are the segments and the items placed on them; OnRope, Segment
    /// and the pool tests scan them.
    /// </summary>
    static Transform Rope
    {
        get { return Host.Find("rope").transform; }
    }

    static Transform Donut
    {
        get { return Host.Find("Donut").transform; }
    }

    static string SavePath
    {
        get { return Path.Combine(Host.PersistentDataPath, "SavedFile.save"); }
    }

    /// <summary>What the selection screen leaves behind before it loads the level.</summary>
    static void StartLevel(int level, int difficulty = 0, bool endless = false, int bird = 0, int ring = 0)
    {
        PlayerPrefs.SetInt("levelno", level);
        PlayerPrefs.SetInt("birdIndex", bird);
        PlayerPrefs.SetInt("ringIndex", ring);
        // These two are static fields, not prefs. Every call writes both, so a second StartLevel
        // in one test never inherits the previous run's mode or difficulty.
        GameManager.isendless = endless;
        GameManager.difficultyLevel = difficulty;
        Load("Level");
    }

    static void Fly()
    {
        // The run only starts with this tap: swipes made before it move neither the rope nor the
        // hoop.
        Tap("RingMover.buttontouch");
    }

    static void Hit(string script, string tag)
    {
        // Program.Hit returns an empty string when the collision took place. Otherwise the assert
        // fails and shows the text it returned.
        Assert.Equal(string.Empty, Program.Hit(script, tag));
    }

    /// <summary>Picks up that many items, letting the rope bring new segments when none is in reach.</summary>
    static void Collect(string tag, int count)
    {
        // For each item, a failed hit means none is in reach. The rope end is then hit to bring a
        // new segment and the pickup is tried again. Up to nine segments are brought per item; the
        // tenth miss fails the test.
        for (int i = 0; i < count; i++)
        {
            int segments = 0;
            while (Program.Hit("ropetouch", tag) != string.Empty)
            {
                Assert.True(++segments < 10, "no " + tag + " came with the rope");
                Hit("RePositionRope", "ropeEnders");
            }
        }
    }

    /// <summary>Flies until the level time brings the finish cube, then passes it.</summary>
    static void Finish(int level)
    {
        // Waits half the level's allLevelTime entry plus 0.2 s, the point by which the finish cube
        // is expected, then reports passing through it.
        Wait(Stream.allLevelTime[level] / 2f + 0.2f);
        Hit("ropetouch", "Complete");
    }

    static int OnRope(string tag)
    {
        // Only active children are counted, because items returned to their pools are deactivated
        // and moved under the pool's parent.
        return Rope.Cast<Transform>().Count(t => t.tag == tag && t.gameObject.activeSelf);
    }

    static Transform Segment()
    {
        // The current segment is the active child whose first child is tagged ropeEnders. Single
        // throws unless exactly one such child exists.
        return Rope.Cast<Transform>().Single(t => t.childCount > 0 && t.GetChild(0).tag == "ropeEnders" && t.gameObject.activeSelf);
    }

    static int ZAngle(Transform t)
    {
        // Rounds before taking the remainder, so an angle of 359.6 becomes 360 and then 0.
        return (int)System.Math.Round(t.rotation.eulerAngles.z) % 360;
    }

    static Sprite TopImage
    {
        get { return Game.topTextImage.sprite; }
    }

    static int Score
    {
        get
        {
            string text = Find<RingMover>().failscoretxt.text;
            // An empty score text counts as 0; any other text must parse as an integer.
            return text.Length == 0 ? 0 : int.Parse(text);
        }
    }

    static int Vibrations
    {
        // Each vibration leaves one recorded line ending with that call, so the count of such
        // lines is the number of vibrations.
        get { return Record.Lines.Count(l => l.EndsWith("getSystemService(vibrator).vibrate(500)")); }
    }

    [Fact]
    public void StartSetsUpTheChosenBirdHoopAndFirstSegment()
    {
        // The bird and ring indexes choose which objects are activated; the index-0 bird and ring
        // stay inactive.
        StartLevel(1, bird: 2, ring: 3);

        ropetouch run = Run;
        Assert.True(run.texture[0].activeSelf);
        Assert.Equal("1", run.HealthText.text);
        Assert.Equal("0", run.leveldiamonds.text);
        // Fifty is the same starting total of coins that later tests read through Coins.
        Assert.Equal(50, ropetouch.totalDiamonds);
        Assert.True(run.finishtext[0].activeSelf);
        Assert.True(new[] { run.cube1, run.cube2, run.cherrycube, run.stickcube, run.healthcube, run.spikecube, run.spike, run.boostcube }.All(c => c.activeSelf));
        Assert.True(Host.Find("bird2").activeSelf && Host.Find("ring3").activeSelf);
        Assert.False(Host.Find("bird0").activeSelf || Host.Find("ring0").activeSelf);
        Assert.True(Host.Find("birdanim2").GetComponent<Animation>().IsPlaying("Standing"));
        Assert.True(Game.stikeimg.activeSelf && Game.hand.activeSelf);
        Assert.False(Game.coinimg.activeSelf);
        Assert.Equal(2f, Find<RopeMover>().speed);

        RePositionRope stream = Stream;
        Assert.Equal("Straightropessegment0", Segment().name);
        // Of the three straight segments, the first is in use and two wait in the free list; one
        // of the forty diamonds is already placed, leaving 39 pooled.
        Assert.Equal(2, stream.allStraightRopes.Count);
        Assert.Equal(39, stream.allDiamonds.Count);
        Assert.Equal(19, stream.allPower.Count);
        Assert.Equal(19, stream.allHealth.Count);
        Assert.Equal(20, stream.allSpike.Count);
        Assert.Equal(1, OnRope("SpeedBoster"));
        Assert.True(Recorded("banner: GP shown"));
        Assert.True(Recorded("analytics: LevelStart {level_index=1}"));
        Assert.True(Recorded("analytics: TutorialStart"));
    }

    [Fact]
    public void TouchStartsTheRunAndSwipesSteerTheHoopWithinItsLimits()
    {
        StartLevel(3);
        Wait(0.5f);
        Program.Swipe(100);
        Program.Swipe(-100);
        // Before Fly, neither swipe moves the rope nor the hoop.
        Assert.Equal(0f, Rope.localPosition.z);
        Assert.Equal(0f, Donut.position.x);

        Fly();
        Assert.False(Game.hand.activeSelf);
        Wait(1.2f);
        Assert.Equal(2, Score);
        Assert.InRange(Rope.localPosition.z, -3.1f, -2.8f);

        Program.Swipe(100);
        // A 100-unit swipe moves the hoop 0.05 across. Swipes of ±3000 stop at about ±0.31, the
        // hoop's limits.
        Assert.Equal(0.05f, Donut.position.x, 3);
        Program.Swipe(-3000);
        Assert.InRange(Donut.position.x, -0.32f, -0.3f);
        Program.Swipe(3000);
        Assert.InRange(Donut.position.x, 0.3f, 0.32f);

        // Once the button is released, swipes no longer steer.
        Tap("RingMover.buttonrelease");
        float x = Donut.position.x;
        Program.Swipe(-200);
        Assert.Equal(x, Donut.position.x);
    }

    [Fact]
    public void PickupsCountSticksAddLifeAndFillTheBoost()
    {
        StartLevel(3);
        Fly();

        Collect("Diamond", 1);
        Assert.Equal("1", Run.leveldiamonds.text);
        Assert.True(Game.stikeimg.GetComponent<DOTweenAnimation>().isPlaying);

        Collect("HealthIncrease", 1);
        Assert.Equal("2", Run.HealthText.text);

        // Four boost pickups fill the slider to 4 with the button still hidden; the fifth reaches
        // 5 and shows it.
        Collect("SpeedBoster", 4);
        Assert.Equal(4f, Run.boostSlider.value);
        Assert.False(Run.boostBtn.activeSelf);
        Collect("SpeedBoster", 1);
        Assert.Equal(5f, Run.boostSlider.value);
        Assert.True(Run.boostBtn.activeSelf);
    }

    [Fact]
    public void HitsCostALifeAndReloadThenFailWithNoneLeft()
    {
        StartLevel(4, 1);
        Fly();
        Program.Swipe(100);

        // The first hit spends the single starting life. It vibrates once, shows the danger panel,
        // recentres the hoop and freezes the rope. The countdown appears within 0.2 s and the save
        // has health 0 about a second later. The rope moves again only after the panel closes,
        // more than 3.2 s after the hit.
        Hit("ropetouch", "rope");
        Assert.Equal("0", Run.HealthText.text);
        Assert.Equal(1, Vibrations);
        Assert.True(Run.failDangerPanel.activeSelf);
        Assert.Equal(0f, Donut.position.x);
        float z = Rope.localPosition.z;
        Wait(0.2f);
        Assert.True(Run.three.activeSelf);
        Wait(1f);
        Assert.Contains("\"health\":0", File.ReadAllText(SavePath));
        Assert.Equal(z, Rope.localPosition.z);
        Wait(2f);
        Assert.False(Run.failDangerPanel.activeSelf);
        Wait(0.5f);
        Assert.True(Rope.localPosition.z < z);

        // With no life left, a spike hit vibrates again and fails the run within 2.1 s, hiding the
        // bird.
        Hit("ropetouch", "Spike");
        Assert.Equal(2, Vibrations);
        Wait(2.1f);
        Assert.True(Run.failpanel.activeSelf);
        Assert.False(Host.Find("bird0").activeSelf);
    }

    [Fact]
    public void BoostGivesFiveSecondsOfNoFailAndAQuickerScore()
    {
        StartLevel(7, 2);
        Fly();
        // BoostUP empties the slider. The score then rises by 7 to 8 per second. A rope hit during
        // the boost still takes the life but does not fail the run.
        Tap("ropetouch.BoostUP");
        Assert.True(Run.boostplaying.activeSelf);
        Assert.Equal(0f, Run.boostSlider.value);
        Wait(0.5f);
        int score = Score;
        Wait(1f);
        Assert.InRange(Score - score, 7, 8);
        Hit("ropetouch", "rope");
        Wait(2.1f);
        Assert.False(Run.failpanel.activeSelf);
        Assert.Equal("0", Run.HealthText.text);

        // By about 5.1 s after BoostUP the boost is over, and the same hit now fails.
        Wait(1.5f);
        Assert.False(Run.boostplaying.activeSelf);
        Hit("ropetouch", "rope");
        Wait(2.1f);
        Assert.True(Run.failpanel.activeSelf);
    }

    [Fact]
    public void TheRopeStreamRecyclesSegmentsAndChainsNewOnes()
    {
        StartLevel(3, 1);
        RePositionRope stream = Stream;
        Transform first = Segment();
        // Counts are diamonds, spikes, boosts and health pickups on active segments. Each new
        // segment adds its own items, and segments are placed 10 units apart along z.
        Assert.Equal((1, 1, 1, 1), (OnRope("Diamond"), OnRope("Spike"), OnRope("SpeedBoster"), OnRope("HealthIncrease")));

        // The passed segment is deactivated, put back under easyRopes and appended to the free
        // list.
        Hit("RePositionRope", "ropeEnders");
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal("easyRopes", first.parent.name);
        Assert.Same(first, stream.allFreeRopes.Last());
        Assert.Equal(10f, Segment().position.z);
        Assert.Equal((2, 2, 1, 1), (OnRope("Diamond"), OnRope("Spike"), OnRope("SpeedBoster"), OnRope("HealthIncrease")));

        Hit("RePositionRope", "ropeEnders");
        Assert.Equal(20f, Segment().position.z);
        Assert.Equal((3, 3, 2, 2), (OnRope("Diamond"), OnRope("Spike"), OnRope("SpeedBoster"), OnRope("HealthIncrease")));

        // Hitting an item through RePositionRope returns it to its pool: inactive, under
        // DiamondPool for diamonds, and at the end of the list.
        foreach (string tag in new[] { "Diamond", "Spike", "SpeedBoster", "HealthIncrease" })
            Hit("RePositionRope", tag);
        Assert.Equal((2, 2, 1, 1), (OnRope("Diamond"), OnRope("Spike"), OnRope("SpeedBoster"), OnRope("HealthIncrease")));
        Assert.Equal("DiamondPool", stream.allDiamonds.Last().parent.name);
        Assert.False(stream.allDiamonds.Last().gameObject.activeSelf);
    }

    [Fact]
    public void EndlessSpeedsTheRopeUpSoonerPastEachBarrier()
    {
        StartLevel(0, endless: true);
        RopeMover mover = Find<RopeMover>();
        // Endless starts at speed 3. It rises to 4 between 29.8 and 30.2 s, then reaches 5 within
        // the next 20 s.
        Assert.Equal(3f, mover.speed);
        Wait(29.8f);
        Assert.Equal(3f, mover.speed);
        Wait(0.4f);
        Assert.Equal(4f, mover.speed);
        Wait(20f);
        Assert.Equal(5f, mover.speed);
    }

    [Fact]
    public void FinishingALevelGiftsAndShowsTheRewardAndCompletePanels()
    {
        // Unlock is set one level below the level being played, so clearing level 3 raises it to
        // 3.
        PlayerPrefs.SetInt("Unlock", 2);
        StartLevel(3);
        Fly();
        Collect("Diamond", 1);
        Wait(13.8f);
        Assert.False(Stream.compCube.activeSelf);
        Wait(0.4f);
        Assert.True(Stream.compCube.activeSelf);
        Assert.Same(Rope, Stream.compCube.transform.parent);
        Hit("ropetouch", "Complete");

        // Coins go from 50 to 150, one stick is banked, and three diamonds are gifted. The
        // remaining sticks show 199 of the 200 seen on the fail panel.
        Assert.Equal(150, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalSticks"));
        Assert.Equal(3, PlayerPrefs.GetInt("gifteddiamond"));
        Assert.Equal(3, PlayerPrefs.GetInt("Unlock"));
        Assert.Equal("3", Run.giftdiamondtext.text);
        Assert.Equal("199", Run.RemSticktext.text);
        Assert.True(Recorded("achievement: YOUR_ACHIEVEMENT_ID_LEVEL_3 100"));
        Assert.True(Run.AllNestLoop[2].activeSelf && Run.AllEndingPanelTxt[2].activeSelf);

        // After completion, the ending story shows within 2.1 s and gives way to the reward and
        // complete panels about 8 s later, with an interstitial ad recorded. The OK button appears
        // within 1.6 s more.
        Wait(2.1f);
        Assert.True(Run.EndingStoryPanel.activeSelf);
        Wait(8f);
        Assert.True(Run.Diamondrewardpanel.activeSelf);
        Assert.True(Run.completepanel.activeSelf);
        Assert.False(Run.EndingStoryPanel.activeSelf);
        Assert.True(Recorded("ad: google interstitial YOUR_ADMOB_LEVEL_INTERSTITIAL_UNIT_ID"));
        Wait(1.6f);
        Assert.True(Run.okbtnreward.activeSelf && Run.fillimg3.activeSelf);

        // OK closes the reward panel. Half a second later the level's sticks and the complete
        // panel's button show.
        Tap("ropetouch.okbtn");
        Assert.False(Run.Diamondrewardpanel.activeSelf);
        Wait(0.5f);
        Assert.Equal("1", Run.levelstickestext.text);
        Assert.True(Run.compPbtn.activeSelf);
    }

    [Fact]
    public void LevelFourAsksForARatingBeforeTheReward()
    {
        PlayerPrefs.SetInt("Unlock", 3);
        StartLevel(4, 1);
        Fly();
        Finish(4);
        // On level 4, a rating panel comes 9.1 s after the finish in place of the reward. Rating
        // opens the store link and then brings the reward panel.
        Wait(9.1f);
        Assert.True(Run.Rateuspanel.activeSelf);
        Assert.False(Run.Diamondrewardpanel.activeSelf);

        Tap("ropetouch.Rateus");
        Wait(1.1f);
        Assert.Contains(Record.Lines, l => l.StartsWith("url: ") && l.Contains("play.google.com"));
        Assert.False(Run.Rateuspanel.activeSelf);
        Assert.True(Run.Diamondrewardpanel.activeSelf);
        Wait(2f);
        Assert.True(Run.okbtnreward.activeSelf);
    }

    [Fact]
    public void LevelSixOffersTheShopBeforeTheReward()
    {
        PlayerPrefs.SetInt("Unlock", 5);
        StartLevel(6, 1);
        Fly();
        Finish(6);
        Wait(9.1f);
        // On level 6, the shop offer comes first, with top image 7. Leaving the reward panel
        // through backshopapnel shows the complete panel with top image 2.
        Assert.True(Run.GOTOSHOPPANEL.activeSelf);
        Assert.Same(Game.TopTextSprite[7], TopImage);

        Tap("ropetouch.inappsepcialoffer");
        Assert.True(Run.GOTOSHOPPANEL.activeSelf);
        Wait(2f);
        Assert.False(Run.GOTOSHOPPANEL.activeSelf);
        Assert.True(Run.Diamondrewardpanel.activeSelf);

        Tap("ropetouch.backshopapnel");
        Assert.True(Run.completepanel.activeSelf);
        Assert.Same(Game.TopTextSprite[2], TopImage);
    }

    [Fact]
    public void LevelTenEndsTheStory()
    {
        PlayerPrefs.SetInt("Unlock", 9);
        StartLevel(10, 2);
        Fly();
        Finish(10);
        // Level 10 records the highest-level achievement. It then hides the boost and pause
        // buttons, shows the ending panel with its birds instead of the ring, and ends on the
        // complete panel with only the next button.
        Assert.True(Recorded("achievement: YOUR_ACHIEVEMENT_ID_HIGHEST_LEVEL 100"));
        Wait(1.1f);
        Assert.False(Run.boostBtn.activeSelf || Run.pausebtn.activeSelf);

        Wait(9f);
        Assert.True(Run.endingpanel.activeSelf && Run.texture[5].activeSelf && Run.endingstorybirds.All(b => b.activeSelf));
        Assert.False(Run.RING.activeSelf || Run.MR.activeSelf || Run.texture[4].activeSelf);
        Wait(5f);
        Assert.False(Run.endingpanel.activeSelf);
        Assert.True(Run.completepanel.activeSelf && Run.nextbtn.activeSelf);
        Assert.False(Run.continuebtn.activeSelf || Run.homebtn.activeSelf);
    }

    [Fact]
    public void AnEndlessFailBanksTheCoinsAndAnAdDoublesThemOnce()
    {
        // Only the level start runs with the network unreachable; everything after it runs with
        // the network back.
        Host.Reachable = false;
        StartLevel(0, endless: true);
        Host.Reachable = true;
        Fly();
        Collect("Diamond", 2);
        Hit("ropetouch", "rope");
        Wait(3.1f);
        Hit("ropetouch", "rope");
        Hit("ropetouch", "rope");
        Wait(2.1f);

        // The two diamonds are banked on failing: 50 becomes 52. The endless fail panel offers
        // doubling but not respawn.
        Assert.Equal(52, Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("levelDiamonds"));
        Assert.True(Run.failpanel.activeSelf && Run.doublecoinbtn.activeSelf);
        Assert.False(Run.respawnbtn.activeSelf);
        Wait(0.5f);
        Assert.Equal("52", Run.failTotalDiamond.text);

        // With no ad ready, the tap shows the ad message. Once an ad is ready and finishes, coins
        // double once to 54. A third tap shows the message again and adds nothing.
        Host.UnityAdsReady = false;
        Tap("ropetouch.doubleyourcoins");
        Assert.True(Run.dummyimage.activeSelf && Run.Adtext.activeSelf);
        Wait(2.1f);
        Host.UnityAdsReady = true;
        Tap("ropetouch.doubleyourcoins");
        Assert.True(Recorded("ad: unity video Finished"));
        Wait(0.7f);
        Assert.Equal(54, Coins);
        Tap("ropetouch.doubleyourcoins");
        Assert.True(Run.dummyimage.activeSelf && Run.Adtext.activeSelf);
        Wait(1f);
        Assert.Equal(54, Coins);
    }

    [Fact]
    public void AStoryFailShowsTheSticksAndRespawnBringsTheBirdBack()
    {
        StartLevel(4, 1, bird: 1);
        Fly();
        Hit("ropetouch", "rope");
        Wait(3.1f);
        Hit("ropetouch", "rope");
        Wait(0.2f);
        // The bird hides within 0.2 s of the failing hit, before the fail panel shows.
        Assert.False(Host.Find("bird1").activeSelf);
        Wait(2f);

        Assert.True(Run.failpanel.activeSelf && Run.respawnbtn.activeSelf && Run.faillevelstike.activeSelf);
        Assert.Equal("200", Run.failremaingsticktext.text);
        Assert.Same(Game.TopTextSprite[3], TopImage);
        Assert.False(Game.topborder[0].activeSelf);
        Assert.True(Recorded("analytics: LevelFail {level_index=4}"));

        // Respawn plays an ad, closes the fail panel, brings the bird back with a countdown, and
        // the rope moves again within 2 s.
        Tap("ropetouch.respawn");
        Assert.True(Recorded("ad: unity video Finished"));
        Wait(0.3f);
        Assert.False(Run.failpanel.activeSelf);
        Assert.True(Host.Find("bird1").activeSelf && Run.three.activeSelf);
        float z = Rope.localPosition.z;
        Wait(2f);
        Assert.True(Rope.localPosition.z < z);
    }

    [Fact]
    public void PauseStopsTimeWithATipAndResumeCountsDown()
    {
        StartLevel(3);
        Fly();
        Tap("GameManager.pause");
        // While paused, rope and score stay fixed. Resume runs a three-two countdown with the rope
        // still still moving after about 2 s. The next pause shows TIP2 in place of TIP1.
        Assert.True(Game.pausepanel.activeSelf && Game.TIP1.activeSelf && Game.pausestikeimg.activeSelf);
        Assert.Equal("0", Game.pausesticktxt.text);
        float z = Rope.localPosition.z;
        int score = Score;
        Wait(1f);
        Assert.Equal(z, Rope.localPosition.z);
        Assert.Equal(score, Score);

        Tap("GameManager.resume");
        Assert.False(Game.pausepanel.activeSelf);
        Assert.True(Game.three.activeSelf);
        Wait(1f);
        Assert.True(Game.two.activeSelf);
        Assert.Equal(z, Rope.localPosition.z);
        Wait(1.2f);
        Assert.True(Rope.localPosition.z < z);

        Tap("GameManager.pause");
        Assert.True(Game.TIP2.activeSelf);
        Assert.False(Game.TIP1.activeSelf);
    }

    [Fact]
    public void TheMenuButtonsLeaveOrReloadTheLevel()
    {
        StartLevel(3);
        Tap("GameManager.completecontinue");
        Host.Frame();
        // completecontinue reloads Level with levelno one higher and difficultyLevel 1. Together
        // with StartLevel and Restart, that makes three recorded Level loads.
        Assert.Equal(4, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(1, GameManager.difficultyLevel);
        Assert.True(Recorded("banner: GP1 shown"));
        Assert.True(Run.finishtext[3].activeSelf);

        Fly();
        Collect("Diamond", 1);
        Tap("GameManager.Restart");
        Host.Frame();
        Assert.Equal(3, Record.Lines.Count(l => l == "scene: Level loaded"));
        Assert.Equal("0", Run.leveldiamonds.text);

        Tap("GameManager.next");
        Host.Frame();
        Assert.Equal("Selection", Host.ActiveScene);

        // Each leave button gets a fresh Level first. homePause also restores timeScale to 1,
        // which pause had set to 0.
        Load("Level");
        Tap("GameManager.home");
        Host.Frame();
        Assert.Equal("MainMenu", Host.ActiveScene);
        Assert.True(Recorded("banner: GP removed"));

        Load("Level");
        Tap("GameManager.pause");
        Tap("GameManager.homePause");
        Host.Frame();
        Assert.Equal("MainMenu", Host.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Recorded("analytics: LevelQuit {level_index=4}"));
    }

    [Fact]
    public void TheInLevelShopOpensTheRightPanelAndTopImage()
    {
        StartLevel(3);
        Fly();
        Tap("GameManager.pause");
        // From the pause menu in story mode, the plus button opens the stick panel with top image
        // 6. Backing out returns to top image 1, with time still stopped.
        Tap("GameManager.GAMEPLAYPLUS");
        Assert.True(Game.StickPlusPanel.activeSelf);
        Assert.Same(Game.TopTextSprite[6], TopImage);
        Assert.Equal("0", Game.sticktxt.text);
        Assert.Equal("200", Run.abovestickestxt.text);
        Tap("GameManager.backFromPlus");
        Assert.False(Game.StickPlusPanel.activeSelf);
        Assert.Same(Game.TopTextSprite[1], TopImage);
        Assert.Equal(0f, Time.timeScale);

        StartLevel(0, endless: true);
        Fly();
        Hit("ropetouch", "rope");
        Wait(3.1f);
        Hit("ropetouch", "rope");
        Wait(2.1f);
        // From the endless fail panel, it opens the coin panel instead, and backing out restores
        // the fail image 3.
        Tap("GameManager.GAMEPLAYPLUS");
        Assert.True(Game.coinPlusPanel.activeSelf);
        Assert.Same(Game.TopTextSprite[5], TopImage);
        Assert.Equal("50", Game.cointxt.text);
        Tap("GameManager.backFromPlus");
        Assert.False(Game.coinPlusPanel.activeSelf);
        Assert.Same(Game.TopTextSprite[3], TopImage);
        Assert.False(Game.topborder[0].activeSelf);
    }

    [Fact]
    public void CoinsForAnAdAreSavedOnceWhicheverEndsFirst()
    {
        StartLevel(0, endless: true);
        Tap("GameManager.pause");
        Tap("GameManager.GAMEPLAYPLUS");

        // With no network, the first tap only shows the no-net message and adds nothing.
        Host.Reachable = false;
        Tap("GameManager.get100coins");
        Assert.True(Game.dummyimage.activeSelf && Game.NetText.activeSelf);
        Wait(2.1f);
        Assert.False(Game.dummyimage.activeSelf);
        Assert.Equal(50, Coins);

        Host.Reachable = true;
        // The second tap plays the ad. The third, made while the reward is pending, only shows the
        // ad message. The coins rise once by 100, and backing out does not add them again.
        Tap("GameManager.get100coins");
        Assert.True(Recorded("ad: unity video Finished"));
        Tap("GameManager.get100coins");
        Assert.True(Game.dummyimage.activeSelf && Game.Adtext.activeSelf);
        Wait(2.5f);
        Assert.Equal("150", Game.cointxt.text);
        Assert.Equal(150, Coins);
        Tap("GameManager.backFromPlus");
        Assert.Equal(150, Coins);

        // Here backFromPlus comes before the reward delay runs out. The 100 are still added only
        // once, whether by the back button or the timer.
        Tap("GameManager.GAMEPLAYPLUS");
        Tap("GameManager.get100coins");
        Wait(0.5f);
        Tap("GameManager.backFromPlus");
        Assert.Equal(250, Coins);
        Tap("GameManager.resume");
        Wait(2.5f);
        Assert.Equal(250, Coins);
    }

    [Fact]
    public void TheTutorialPromptsWaitForTheSwipeOrTap()
    {
        StartLevel(1);
        Fly();
        ropetouch run = Run;

        // Each tutorial trigger freezes the rope until its prompt is answered, by a swipe here or
        // by the touchtrue handlers after the restart.
        Hit("ropetouch", "MoveLeft");
        Assert.True(run.touchtutorial.activeSelf && run.handmovleft.activeSelf);
        Assert.False(run.cube1.activeSelf);
        Assert.True(Recorded("analytics: TutorialStep {step_index=1}"));
        float z = Rope.localPosition.z;
        Wait(0.5f);
        Assert.Equal(z, Rope.localPosition.z);
        Program.Swipe(-100);
        Assert.False(run.touchtutorial.activeSelf || run.handmovleft.activeSelf);
        Assert.True(run.touchbtn.activeSelf);
        Assert.True(Rope.localPosition.z < z);

        Hit("ropetouch", "MoveRight");
        Assert.True(run.touchtutorial1.activeSelf && run.handmoveright.activeSelf);
        Assert.False(run.touchbtn.activeSelf);
        Program.Swipe(100);
        Assert.False(run.touchtutorial1.activeSelf || run.handmoveright.activeSelf);

        // The cube triggers set the tutorial text. The spike cube's particle and text panel clear
        // within 2.1 s.
        Hit("ropetouch", "stickcube");
        Assert.Equal("Collect!!", run.tutorialtxt.text);
        Hit("ropetouch", "spikecube");
        Assert.Equal("Avoid spikes!!", run.tutorialtxt.text);
        Assert.True(run.tutorialspikeparticle.activeSelf);
        Wait(2.1f);
        Assert.False(run.textpanel.activeSelf || run.tutorialspikeparticle.activeSelf);
        Hit("ropetouch", "cherrycube");
        Assert.True(Recorded("analytics: TutorialStep {step_index=3}"));
        Hit("ropetouch", "healthcube");
        Assert.Equal("Collect AidBox to Get Health", run.tutorialtxt.text);
        Collect("HealthIncrease", 1);
        Wait(1.6f);
        // During the tutorial, a rope hit after taking the health pickup leaves the rope moving
        // again 3.1 s later.
        Hit("ropetouch", "rope");
        Wait(3.1f);
        Assert.True(ropetouch.shouldRopeMove);

        // The boost trigger holds the rope until BoostUP, which clears the boost panels and starts
        // the rope again.
        Hit("ropetouch", "boosttag");
        Assert.True(run.boostBtn.activeSelf && run.colorpanel.activeSelf);
        z = Rope.localPosition.z;
        Wait(0.5f);
        Assert.Equal(z, Rope.localPosition.z);
        Tap("ropetouch.BoostUP");
        Assert.False(run.textpanel.activeSelf || run.colorpanel.activeSelf || run.boostBtn.activeSelf);
        Wait(0.2f);
        Assert.True(Rope.localPosition.z < z);
        Wait(5f);
        Hit("ropetouch", "rope");
        Wait(3.1f);
        Assert.True(ropetouch.shouldRopeMove);

        Tap("GameManager.Restart");
        Host.Frame();
        Fly();
        run = Run;
        Hit("ropetouch", "MoveLeft");
        Tap("ropetouch.touchtrue");
        Assert.False(run.touchtutorial.activeSelf || run.handmovleft.activeSelf);
        Hit("ropetouch", "MoveRight");
        // After the second touch prompt, the closing text shows and is cleared within 2.1 s.
        Tap("ropetouch.touchtrue1");
        Assert.False(run.touchtutorial1.activeSelf);
        Assert.Equal("YOU ARE GOOD TO GO!!", run.tutorialtxt.text);
        Wait(2.1f);
        Assert.Equal(string.Empty, run.tutorialtxt.text);
    }

    [Fact]
    public void TheSaveFileHoldsTheRunAndALoadBringsItBack()
    {
        StartLevel(3);
        Fly();
        Collect("Diamond", 1);
        Hit("ropetouch", "rope");
        // About a second after the hit, the save holds health 0, the one diamond, the 50 total and
        // a score above zero.
        Wait(1.1f);
        string json = File.ReadAllText(SavePath);
        Assert.Contains("\"health\":0", json);
        Assert.Contains("\"leveldiamonds\":1", json);
        Assert.Contains("\"totaldiamonds\":50", json);
        Assert.Matches("\"score\":[1-9]", json);

        // A hand-written save with health 3 and 7 diamonds is loaded, so the next diamond makes 8
        // and a health pickup makes 4.
        File.WriteAllText(SavePath, "{\"health\":3,\"score\":40,\"speed\":0,\"totaldiamonds\":50,\"leveldiamonds\":7}");
        Tap("Serialize.loaddata");
        Wait(2f);
        Collect("Diamond", 1);
        Assert.Equal("8", Run.leveldiamonds.text);
        Collect("HealthIncrease", 1);
        Assert.Equal("4", Run.HealthText.text);

        // An unreadable or missing file only logs its error; the run keeps its state and the next
        // diamond makes 9.
        File.WriteAllText(SavePath, "not a save");
        Tap("Serialize.loaddata");
        Assert.True(Recorded("log: ERROR.... saved file could not be read"));
        File.Delete(SavePath);
        Tap("Serialize.loaddata");
        Assert.True(Recorded("log: ERROR.... file serialization doesnot exit ... script name ropetouch"));
        Collect("Diamond", 1);
        Assert.Equal("9", Run.leveldiamonds.text);
    }

    [Fact]
    public void WithNoLifeLeftAHitFailsExceptWhileBoostingOrOnLevelOne()
    {
        StartLevel(7, 2);
        Fly();
        Tap("ropetouch.BoostUP");
        // While boosting, the rope hit spends the life and the spike costs nothing. After the
        // boost, a spike fails the run.
        Hit("ropetouch", "rope");
        Collect("Spike", 1);
        Wait(2.1f);
        Assert.False(Run.failpanel.activeSelf);
        Assert.Equal("0", Run.HealthText.text);
        Wait(3f);
        Collect("Spike", 1);
        Wait(2.1f);
        Assert.True(Run.failpanel.activeSelf);

        // On level 1, hits with no life left neither fail the run nor hide the bird.
        StartLevel(1);
        Fly();
        Hit("ropetouch", "rope");
        Assert.Equal("0", Run.HealthText.text);
        Wait(3.1f);
        Hit("ropetouch", "rope");
        Hit("ropetouch", "Spike");
        Wait(2.1f);
        Assert.False(Run.failpanel.activeSelf || Run.failDangerPanel.activeSelf);
        Assert.True(Host.Find("bird0").activeSelf);
    }

    [Fact]
    public void OnlyTheFirstClearOfALevelGivesTheGift()
    {
        PlayerPrefs.SetInt("Unlock", 1);
        StartLevel(2);
        Fly();
        Collect("Diamond", 1);
        Finish(2);
        Assert.Equal(150, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalSticks"));
        Assert.Equal(3, PlayerPrefs.GetInt("gifteddiamond"));
        Assert.Equal(2, PlayerPrefs.GetInt("Unlock"));
        Assert.True(Run.GIFTEDCOINS.activeSelf);

        // A second clear of the same level gifts nothing and leaves Unlock at 2. The remaining
        // sticks still drop, to 198, for the stick collected this time.
        Tap("GameManager.Restart");
        Host.Frame();
        Fly();
        Collect("Diamond", 1);
        Finish(2);
        Assert.Equal(150, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalSticks"));
        Assert.Equal(3, PlayerPrefs.GetInt("gifteddiamond"));
        Assert.Equal("3", Run.giftdiamondtext.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Unlock"));
        Assert.False(Run.GIFTEDCOINS.activeSelf);
        Assert.Equal("198", Run.RemSticktext.text);
    }

    [Fact]
    public void PoolsHandOutFromTheirListsAndTakeReturnsAtTheEnd()
    {
        StartLevel(2);
        RePositionRope stream = Stream;
        string[] order = new string[4];
        for (int i = 0; i < 4; i++)
        {
            order[i] = Segment().name;
            // The segment in use is never in the free list. Segments come out in list order and a
            // recycled one returns at the end, so with three segments the fourth placement reuses
            // segment 0.
            Assert.DoesNotContain(Segment(), stream.allStraightRopes, ReferenceEqualityComparer.Instance);
            Hit("RePositionRope", "ropeEnders");
        }
        Assert.Equal(new[] { "Straightropessegment0", "Straightropessegment1", "Straightropessegment2", "Straightropessegment0" }, order);

        Transform[] placed = Rope.Cast<Transform>().Where(t => t.tag == "Diamond" && t.gameObject.activeSelf).ToArray();
        // Forty diamonds in all: every placed one is out of the pool, and a collected one returns
        // at the end of the list.
        Assert.Equal(40 - placed.Length, stream.allDiamonds.Count);
        Assert.Empty(placed.Intersect(stream.allDiamonds));
        Collect("Diamond", 1);
        Transform taken = placed.Single(t => !t.gameObject.activeSelf);
        Assert.Same(taken, stream.allDiamonds.Last());
        Assert.Equal(41 - placed.Length, stream.allDiamonds.Count);
    }

    [Fact]
    public void SpikesComeByDifficulty()
    {
        // least starts at 9, above any count one segment places. Difficulty 0 places no spikes per
        // new segment, 1 places exactly one, and 2 places one or two.
        int[] most = new int[3], least = { 9, 9, 9 };
        for (int difficulty = 0; difficulty < 3; difficulty++)
        {
            StartLevel(5, difficulty);
            for (int i = 0; i < 8; i++)
            {
                int before = Stream.allSpike.Count;
                Hit("RePositionRope", "ropeEnders");
                int placed = before - Stream.allSpike.Count;
                most[difficulty] = System.Math.Max(most[difficulty], placed);
                least[difficulty] = System.Math.Min(least[difficulty], placed);
            }
        }
        Assert.Equal(new[] { 0, 1, 1 }, least);
        Assert.Equal(new[] { 0, 1, 2 }, most);
    }

    [Fact]
    public void EachPlacedSpikeTakesItsSideRotation()
    {
        StartLevel(8, 2);
        for (int i = 0; i < 8; i++)
            Hit("RePositionRope", "ropeEnders");
        Transform[] spikes = Rope.Cast<Transform>().Where(t => t.tag == "Spike" && t.gameObject.activeSelf).ToArray();
        // Eight segments at difficulty 2 are expected to place more than nine spikes. Every placed
        // spike is turned to 30 or 330 degrees, both sides occur, and pooled spikes are back at 0.
        Assert.True(spikes.Length > 9);
        Assert.All(spikes, s => Assert.Contains(ZAngle(s), new[] { 30, 330 }));
        Assert.Contains(spikes, s => ZAngle(s) == 30);
        Assert.Contains(spikes, s => ZAngle(s) == 330);
        Assert.All(Stream.allSpike, s => Assert.Equal(0, ZAngle(s)));
    }

    /// <summary>sppedNormal has to undo the quarter timer that BoostUP set.</summary>
    [Fact]
    public void TheScoreRateIsBackToNormalAfterABoost()
    {
        StartLevel(7, 2);
        Fly();
        // The normal score rate is taken over 6 s. It is taken again over 6 s once 5.5 s have
        // passed since BoostUP, and the two must agree within one point.
        int score = Score;
        Wait(6f);
        int normal = Score - score;

        Tap("ropetouch.BoostUP");
        Wait(5.5f);
        score = Score;
        Wait(6f);
        Assert.InRange(Score - score, normal - 1, normal + 1);
    }

    /// <summary>A boost cut short by leaving the level must not carry its no-fail into the next run.</summary>
    [Fact]
    public void ABoostEndsWithTheLevelLeftThroughThePauseMenu()
    {
        StartLevel(7, 2);
        Fly();
        // The boost is still running when the pause menu leaves the level. In the new run at the
        // same level, a rope hit fails it within 2.1 s.
        Tap("ropetouch.BoostUP");
        Tap("GameManager.pause");
        Tap("GameManager.homePause");
        Host.Frame();

        StartLevel(7, 2);
        Fly();
        Hit("ropetouch", "rope");
        Wait(2.1f);
        Assert.True(Run.failpanel.activeSelf);
    }
}
