/*
 * Checks the number format on its own, then plays a brand-new game from the title through party
 * forming to its first floor-1 kill of 21 gold.
 */
using System.Numerics;
using Xunit;

public class StartTests
{
    [Fact]
    public void StringFormatGroupsLargeNumbersWithUnits()
    {
        Game.UseDataFolderInProcess();
        // 0 prints as 0, and 12345 splits into 1 before the 万 unit and 2345 after it.
        Assert.Equal("0", General.StringFormat(new BigInteger("0")));
        Assert.Equal("1万2345", General.StringFormat(new BigInteger("12345")));
    }

    [Fact]
    public void NewGameFormsThePartyAndFightsOnFloorOne()
    {
        using (var g = new Game())
        {
            g.Play("wait 1", "tap bg", "wait 2", "scene", "find Canvas/ScrollView/content/0/Heros/1",
                "click MenuIcons/Home", "wait 1", "repeat 7 tap Canvas/MsgWindow", "wait 3",
                "repeat 45 tap Train/bg3", "wait 5", "text Score/txtGold", "scene");
            Assert.Contains("scene: title", g.Output);
            Assert.Contains("scene is party", g.Output);
            Assert.Equal("found", g.Shown("Canvas/ScrollView/content/0/Heros/1"));
            Assert.Equal("21", g.Shown("Score/txtGold"));
            Assert.Contains("scene is main", g.Output);
        }
    }
}
