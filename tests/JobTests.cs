/*
 * Plays each job of the game through the scenes that Scenes builds: a test seeds PlayerPrefs,
 * loads a scene, sends commands such as wait, click, touch, tap, key and show, then checks object
 * states, component values and the lines printed since the last Printed call. Checks on printed
 * lines rely on Printed clearing what it returns and on Game's constructor having reset prefs,
 * time, volume, seed and output beforehand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, as a player meets it.
public class JobTests : Game
{
    [Fact]
    public void ComicCallsTheBirdsStopsAtTheReplacerAndLoadsTheGame()
    {
        // Voice is seeded as 1 before the load; the next test, with no Voice key, expects no
        // birds' sound.
        PlayerPrefs.SetInt("Voice", 1);
        Load("Comic", "wait 2");
        Assert.Contains("sound: ptaki", Printed());
        // The third argument is the number of decimal places xUnit compares.
        Assert.Equal(1, Body("Comic").velocity.y, 3);
        Play("touch Comic BackgroundReplacer", "wait 5.5");
        Assert.Equal(0, Body("Comic").velocity.y);
        Assert.Contains("animation: Comic ComicHide", Printed());
        Play("wait 0.6");
        Assert.Contains("scene: Scene1", Printed());
        Assert.True(Find("GameManager"));
    }

    [Fact]
    public void ComicButtonLoadsTheGameAtOnce()
    {
        // Within 1.1 s of the button Scene1 has replaced the comic, with no wait at the replacer.
        Load("Comic", "click Comic Wylacz", "wait 1.1");
        Assert.DoesNotContain("sound: ptaki", Printed());
        Assert.True(Find("GameManager"));
    }

    [Fact]
    public void OpeningFadesThePanelOutAndSetsUpAFirstRun()
    {
        // The hiding panel is still on at 0.3 s and off by 0.5 s, so StartGame's 0.5 s wait clears
        // it before the first click.
        Load("Scene1", "wait 0.3");
        Assert.True(Active("HidingPanel"));
        Play("wait 0.2");
        Assert.Null(Active("HidingPanel"));
        Assert.True(PlayerPrefs.HasKey("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        // A first run stores Bird0 as 2 and the other five birds as 0, and turns on only Tom, the
        // first bird.
        Assert.Equal(new[] { 2, 0, 0, 0, 0, 0 }, Enumerable.Range(0, 6).Select(i => PlayerPrefs.GetInt("Bird" + i)));
        Assert.Equal(new[] { "Tom" }, new[] { "Tom", "Zoe", "Johnny", "Laura", "Pinguin", "Jack" }.Where(b => Active(b)));
        Assert.Equal("voiceON", Sprite("voiceButton"));
        Assert.Contains("sound: Forest play", Printed());
    }

    [Fact]
    public void OpeningTurnsOnTheLastSelectedBirdWithTheSavedSound()
    {
        PlayerPrefs.SetInt("Birds", 0);
        PlayerPrefs.SetInt("Bird0", 1);
        // Bird3 at 2 turns on Laura, the fourth bird, while Bird0 at 1 leaves Tom off: the value 2
        // marks the selected bird.
        PlayerPrefs.SetInt("Bird3", 2);
        PlayerPrefs.SetInt("Voice", 0);
        Load("Scene1", "wait 0.1");
        Assert.True(Active("Laura"));
        Assert.Null(Active("Tom"));
        Assert.Equal("voiceOFF", Sprite("voiceButton2"));
        Assert.Contains("sound: Forest stop", Printed());
    }

    [Fact]
    public void ThreeLivesStartsTheGame()
    {
        StartGame();
        Assert.Null(Active("StartPanel"));
        Assert.Contains("animation: GamePanel gamePanelShow", Printed());
        Assert.Equal(12, Body("Tree(Clone)").velocity.y, 3);
        Assert.Equal(12, Body("treeStart").velocity.y, 3);
        Assert.Equal(10.8, Body("Tom").velocity.y, 3);
        Assert.True(Active("SecurityPanel"));
        Assert.Equal(3, Find("GameManager").GetComponent<GameManager>().ReturnLives());
    }

    [Fact]
    public void FourLivesAfterTheAd()
    {
        // Watching the ad from the start panel shows AdvEgg; FourLives then hides it within 0.3 s
        // and starts with four lives, where ThreeLives gives three.
        Load("Scene1", "wait 0.5", "click UIManager WatchAd");
        Assert.True(Active("AdvEgg"));
        Assert.Contains("animation: AdvEgg gameOverShow", Printed());
        Play("click GameManager FourLives", "wait 0.3");
        Assert.Null(Active("AdvEgg"));
        Assert.Contains("animation: GamePanel gamePanelShowAD", Printed());
        Assert.Equal(4, Find("GameManager").GetComponent<GameManager>().ReturnLives());
    }

    [Fact]
    public void TapsThrowTheBirdFromSideToSide()
    {
        StartGame();
        // The first two taps both throw Tom left; only after he touches LeftButton does a tap
        // throw him right.
        Play("tap");
        Assert.True(Body("Tom").velocity.x < 0);
        Assert.Contains("sound: Wings", Printed());
        Play("tap");
        Assert.True(Body("Tom").velocity.x < 0);
        Play("touch Tom LeftButton", "tap");
        Assert.True(Body("Tom").velocity.x > 0);
        Play("touch Tom RightStopper");
        Assert.Equal(0, Body("Tom").velocity.x);
        Assert.Equal(10.8, Body("Tom").velocity.y, 3);
        Assert.Equal(0, Body("Tom").gravityScale);
    }

    [Fact]
    public void TheTreeGrowsBelowAndGoesAtTheTop()
    {
        StartGame();
        var first = Tree();
        Play("touch SpawnTree Tree(Clone)");
        var next = PlayerLoop.objects.Last(o => o.name == "Tree(Clone)");
        Assert.Equal(first.transform.position.y - 10, next.transform.position.y);
        Assert.True(first.GetComponent<SpriteRenderer>().sprite);
        Assert.Contains(new[] { "galazLewa", "galazPrawa", "uszkGalazLewa", "uszkGalazPrawa" }, b => On(first, b));
        Play("touch Tree(Clone) TreeDestroyer");
        Assert.DoesNotContain(first.gameObject, PlayerLoop.objects);
        // Each pass takes the oldest active tree, then grows one and destroys the oldest, so after
        // the last pass sixth holds the game's sixth tree, which is expected to carry a coin on
        // one side.
        Tree1 sixth = null;
        for (int i = 2; i <= 6; i++)
        {
            sixth = Tree();
            Play("touch SpawnTree Tree(Clone)", "touch Tree(Clone) TreeDestroyer");
        }
        Assert.True(On(sixth, "monetaLewa") || On(sixth, "monetaPrawa"));
        Play("touch treeStart BackgroundDestroyer");
        Assert.Null(Find("treeStart"));
    }

    [Fact]
    public void ScoreAddsCoinsAndPeanuts()
    {
        StartGame();
        // ScoreAdd gives 1 point; a coin then gives 5 points and one coin, making 6; a peanut
        // gives 100, making 106, and raises the speed from 600 to 660.
        Play("touch Tom ScoreAdd");
        Assert.Equal("1", Text("scoreMain"));
        var tree = Tree();
        tree.DodajGalaz(4, 0);
        tree.DodajMonete();
        // Printed is called here to drop earlier output, so the Coin check below sees only the
        // touch.
        Printed();
        Play("touch Tom monetaPrawa");
        Assert.Equal("6", Text("scoreMain"));
        Assert.Equal("1", Text("coinsMain"));
        Assert.Contains("sound: Coin", Printed());
        Assert.False(On(tree, "monetaPrawa"));
        tree.transform.Find("Peanut").gameObject.SetActive(true);
        Play("touch Tom Peanut");
        Assert.Equal("106", Text("scoreMain"));
        Assert.Equal(660, Find("SpawnTree").GetComponent<SpawnTree>().speed);
        Assert.True(Active("Explosion"));
        Assert.Contains("sound: Peanut", Printed());
        Play("touch Explosion galazLewa");
        Assert.True(On(tree, "zlamanaGalazLewa"));
        Assert.False(On(tree, "galazLewa"));
    }

    [Fact]
    public void HitsCostLivesAndTheLastEndsTheGame()
    {
        // From 10 coins and high score 3: hit one greys Serce3 and shows guz, the broken branch
        // costs no life, hit two swaps Oko for podbiteOko, a coin makes score 5 and coins 11, and
        // hit three ends the game, lifting the high score to 5.
        PlayerPrefs.SetInt("Coins", 10);
        PlayerPrefs.SetInt("HighScore", 3);
        StartGame();
        Hit();
        Assert.True(On(Tree(), "zlamanaGalazLewa"));
        Assert.True(Active("guz"));
        Assert.Null(Active("podbiteOko"));
        Assert.Equal("serceSzare", Sprite("Serce3"));
        Assert.Contains("sound: Branch", Printed());
        Assert.True(Find("Feathers(Clone)"));
        Play("touch Tom zlamanaGalazLewa");
        Assert.Equal(1, Find("GameManager").GetComponent<GameManager>().ReturnGameOver());
        Hit();
        Assert.True(Active("podbiteOko"));
        Assert.Null(Active("Oko"));
        Tree().DodajMonete();
        Play("touch Tom monetaPrawa");
        Hit();
        Assert.Equal(11, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("Score"));
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
        Assert.True(Active("GameOverEgg"));
        Assert.Equal(new[] { "5", "5", "11 $" }, new[] { "scoreEnd", "HighScoreEnd", "CoinsEnd" }.Select(Text));
        Assert.Contains("sound: GameOver", Printed());
        Assert.Null(Active("SecurityPanel"));
        Assert.Equal(3, Body("Tom").gravityScale);
    }

    [Fact]
    public void RestartBuildsTheSceneAnewAndKeepsCoinsAndHighScore()
    {
        PlayerPrefs.SetInt("Coins", 7);
        PlayerPrefs.SetInt("HighScore", 40);
        StartGame();
        Hit();
        Hit();
        Hit();
        // Three hits end a three-life game; ResetGame then builds Scene1 again within 0.6 s, so no
        // tree clone remains.
        Play("click GameManager ResetGame", "wait 0.6");
        Assert.Contains("scene: Scene1", Printed());
        Assert.Null(Find("Tree(Clone)"));
        Assert.True(Active("StartPanel"));
        Assert.Equal("7 $", Text("Coins"));
        Assert.Equal(40, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeCountsDown()
    {
        StartGame();
        Play("click UIManager GamePause", "wait 5");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("GamePausePanel"));
        Assert.Null(Active("GamePanel"));
        Assert.DoesNotContain("TapPanelHide", Printed());
        // Resuming counts 4, 3, 2, 1, one a second, and only after the fourth second does time run
        // again with the game panel back.
        Play("click UIManager GameContinue");
        Assert.Equal("4", Text("TimeCounter"));
        foreach (var count in new[] { "3", "2", "1" })
        {
            Play("wait 1");
            Assert.Equal(count, Text("TimeCounter"));
        }
        Play("wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Active("TimeCounterPanel"));
        Assert.True(Active("GamePanel"));
        Assert.True(Active("SecurityPanel"));
    }

    [Fact]
    public void BackKeyClosesPausesResumesRestartsAndQuits()
    {
        // Escape goes back one step a press: it closes the skins panel, reloads from the ad panel,
        // pauses a game, starts the countdown from pause, reloads after game over and quits from
        // the start panel.
        Load("Scene1", "wait 0.5", "click UIManager SkinsChange", "key Escape", "wait 0.3");
        Assert.Null(Active("SkinsChanger"));
        Assert.Contains("sound: Switch", Printed());
        Play("click UIManager WatchAd", "key Escape", "wait 0.6");
        Assert.Contains("scene: Scene1", Printed());
        Play("wait 0.5", "click GameManager ThreeLives", "key Escape");
        Assert.True(Active("GamePausePanel"));
        Play("key Escape");
        Assert.True(Active("TimeCounterPanel"));
        Play("wait 4", "key Escape");
        Assert.True(Active("GamePausePanel"));
        Play("key Escape", "wait 4");
        Hit();
        Hit();
        Hit();
        Play("key Escape", "wait 0.6");
        Assert.Contains("scene: Scene1", Printed());
        Play("wait 0.5", "key Escape");
        Assert.Contains("Application.Quit", Printed());
    }

    [Fact]
    public void SoundSwitchesOffAndOn()
    {
        StartGame();
        // Switching sets Voice and the listener volume to 0 and silences the tap's wing sound; a
        // second switch restores Voice 1.
        Play("click VoiceManager AudioSwitch", "tap");
        Assert.Equal(0, PlayerPrefs.GetInt("Voice"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(new[] { "voiceOFF", "voiceOFF" }, new[] { "voiceButton", "voiceButton2" }.Select(Sprite));
        var printed = Printed();
        Assert.Contains("sound: Forest stop", printed);
        Assert.DoesNotContain("sound: Wings", printed);
        Play("click VoiceManager AudioSwitch");
        Assert.Equal(1, PlayerPrefs.GetInt("Voice"));
        Assert.Equal(new[] { "voiceON", "voiceON" }, new[] { "voiceButton", "voiceButton2" }.Select(Sprite));
        Assert.Contains("sound: Forest play", Printed());
    }

    [Fact]
    public void SkinsAreBoughtAndSelected()
    {
        PlayerPrefs.SetInt("Coins", 200);
        // From 200 coins, Zoe at 150 is bought with the first WhichOne, leaving 50, and selected
        // with the second; Johnny at 300 then can't be bought and the coins stay 50.
        Load("Scene1", "wait 0.5", "click UIManager SkinsChange", "click SkinsManager IncreaseIndeks");
        Assert.Equal(new[] { "Zoe", "150 $", "BUY" }, new[] { "Name", "Price", "BuyText" }.Select(Text));
        Assert.Equal("ZoeTwarz", Sprite("Twarz"));
        Play("click SkinsManager WhichOne");
        Assert.Equal("50 $", Text("Coins"));
        Assert.Equal("SELECT", Text("BuyText"));
        Play("click SkinsManager WhichOne");
        Assert.True(Active("Zoe"));
        Assert.Null(Active("Tom"));
        // Feathers is a prefab, which Build takes out of PlayerLoop.objects, so it is reached
        // through the field Build pointed at it.
        Assert.Equal("ZoePioro", Find("SkinsManager").GetComponent<SkinsManag>().Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.sprites[0].name);
        Play("click SkinsManager IncreaseIndeks", "click SkinsManager WhichOne");
        Assert.Equal("Not enough money", Text("Price"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Play("click UIManager SkinsHide", "wait 0.3", "click GameManager ResetGame", "wait 0.7");
        Assert.True(Active("Zoe"));
    }

    [Fact]
    public void SkyTilesFollowEachOther()
    {
        // Each sky tile that meets BackgroundReplacer puts the next one 9.9 lower: niebo2 at -9.9
        // after Niebo, Niebo1 at -19.8 after niebo2.
        Load("Scene1", "wait 0.1");
        Assert.Equal(1.5, Body("Niebo").velocity.y, 3);
        Play("touch Niebo BackgroundReplacer");
        Assert.Equal(-9.9, Find("niebo2(Clone)").transform.position.y, 3);
        Play("touch niebo2(Clone) BackgroundReplacer");
        Assert.Equal(-19.8, Find("Niebo1(Clone)").transform.position.y, 3);
        Play("touch Niebo BackgroundDestroyer", "touch niebo2(Clone) BackgroundDestroyer");
        Assert.Null(Find("Niebo"));
        Assert.Null(Find("niebo2(Clone)"));
    }

    [Fact]
    public void FpsCounterShowsTheFrameRate()
    {
        Load("Scene1", "wait 1.1", "show");
        Assert.Contains("label: FPS: 60", Printed());
    }

    [Fact]
    public void RankShowsTheBestScoreReported()
    {
        ((System.Collections.IDictionary)typeof(Social).GetField("boards", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        Load("Scene1", "wait 0.5", "click GameManager ShowRank");
        Assert.Contains("rank: no score reported", Printed());
        Play("click GameManager ThreeLives", "touch Tom ScoreAdd");
        Hit();
        Hit();
        Hit();
        Play("click GameManager ShowRank");
        Assert.Contains("rank: HighScore 1", Printed());
        // The second game scores 0, and ReportScore keeps only a higher score, so the board still
        // holds 1.
        Play("click GameManager ResetGame", "wait 1", "click GameManager ThreeLives");
        Hit();
        Hit();
        Hit();
        Play("click GameManager ShowRank");
        Assert.Contains("rank: HighScore 1", Printed());
    }
}
