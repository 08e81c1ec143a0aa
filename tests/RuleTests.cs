/*
 * Checks single rules that the jobs rely on by calling the scripts' methods directly on a started
 * game and reading back speeds, branches, hearts and skin texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Game
{
    [Fact]
    public void SpeedRisesBy60To900ThenBy40UpTo1400()
    {
        StartGame();
        var spawn = Find("SpawnTree").GetComponent<SpawnTree>();
        var scoring = Find("ScoreManager").GetComponent<ScoreManag>();
        // RaiseFrom scores until the speed first changes, at most 500 times, and returns the new
        // speed: below 900 a step adds 60 if that stays within 900, else 40, so 840 gives 900 but
        // 850 gives 890; from 900 it adds 40, capped at 1400.
        float RaiseFrom(float speed)
        {
            spawn.speed = speed;
            for (int i = 0; i < 500 && spawn.speed == speed; i++)
                scoring.IncrementScore();
            return spawn.speed;
        }
        Assert.Equal(660, RaiseFrom(600));
        Assert.Equal(900, RaiseFrom(840));
        Assert.Equal(890, RaiseFrom(850));
        Assert.Equal(910, RaiseFrom(870));
        Assert.Equal(940, RaiseFrom(900));
        Assert.Equal(1400, RaiseFrom(1380));
        Assert.Equal(1400, RaiseFrom(1400));
    }

    [Theory]
    [InlineData(1, 0, null, 1)]
    [InlineData(1, 1, "galazLewa", 0)]
    [InlineData(2, 0, "uszkGalazLewa", 2)]
    [InlineData(3, 0, "uszkGalazPrawa", 3)]
    [InlineData(6, 0, "galazLewa", 6)]
    [InlineData(7, 0, "galazPrawa", 7)]
    public void BranchIsChosenByTheDraw(int random, int last, string branch, int returned)
    {
        StartGame();
        var tree = Tree();
        Assert.Equal(returned, tree.DodajGalaz(random, last));
        var branches = new[] { "galazLewa", "galazPrawa", "uszkGalazLewa", "uszkGalazPrawa" };
        Assert.Equal(branches.Where(b => b == branch), branches.Where(b => On(tree, b)));
    }

    [Theory]
    [InlineData("galazPrawa", 1, "zlamanaGalazPrawa")]
    [InlineData("uszkGalazLewa", 2, "zlamanaGalazLewa")]
    [InlineData(null, 0, null)]
    public void BranchBreaksWithItsAnswer(string branch, int answer, string broken)
    {
        StartGame();
        var tree = Tree();
        if (branch != null)
            tree.transform.Find(branch).gameObject.SetActive(true);
        // A right branch answers 1 and a left damaged one 2, each turning its side's broken branch
        // on and itself off; with none on, 0 and nothing changes.
        Assert.Equal(answer, tree.ulamanaGalaz());
        Assert.Equal(new[] { "zlamanaGalazLewa", "zlamanaGalazPrawa" }.Where(b => b == broken), new[] { "zlamanaGalazLewa", "zlamanaGalazPrawa" }.Where(b => On(tree, b)));
        Assert.False(branch != null && On(tree, branch));
    }

    [Theory]
    [InlineData("ThreeLives", 3)]
    [InlineData("FourLives", 4)]
    public void HeartsGreyOneAHit(string start, int lives)
    {
        StartGame(start);
        // After hit h, hearts 1 to lives minus h keep serce: with four lives the first hit greys
        // only Serce4, and the last hit greys all four.
        for (int hit = 1; hit < lives; hit++)
        {
            Hit();
            for (int heart = 1; heart <= 4; heart++)
                Assert.Equal(heart <= lives - hit ? "serce" : "serceSzare", Sprite("Serce" + heart));
        }
        Hit();
        Assert.Equal(Enumerable.Repeat("serceSzare", 4), Enumerable.Range(1, 4).Select(heart => Sprite("Serce" + heart)));
    }

    [Fact]
    public void SkinsWrapBothWaysWithTheirPrices()
    {
        Load("Scene1", "wait 0.5", "click UIManager SkinsChange", "click SkinsManager DecreaseIndeks");
        Assert.Equal(new[] { "Jack", "4000 $" }, new[] { "Name", "Price" }.Select(Text));
        // Tom has no price, hence the two spaces; six steps up from Jack come back to Jack.
        foreach (var skin in new[] { "Tom  ", "Zoe 150 $", "Johnny 300 $", "Laura 600 $", "Pinguin 2000 $", "Jack 4000 $" })
        {
            Play("click SkinsManager IncreaseIndeks");
            Assert.Equal(skin, Text("Name") + " " + Text("Price"));
        }
    }
}
