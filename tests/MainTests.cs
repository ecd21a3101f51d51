/*
 * Starts each test from a game in the main scene and drives battles by tapping the training
 * background 45 times, then checks gold, exp, floors, items, prefs and medals. Each test edits
 * Hero, item or enemyMasterN rows or prefs before its script, so that one change can be read
 * against the plain run in the first test. Several tests play twice on one game, and the second
 * run sees what the first one saved.
 */
using System;
using Xunit;

/// <summary>The main screen's jobs, each from a new game played to the battle.</summary>
public class MainTests
{
    /// <summary>
    /// Row 0 of the battle scroll, where the current floor's enemy and the party totals are shown.
    /// </summary>
    const string B = "BattleCanvas/BattleScroll/content/0";

    [Fact]
    public void KillGivesGoldAndExpAndIsSavedOnItsFloor()
    {
        using (var g = Game.InMain())
        {
            // With the untouched save, one kill on floor 1 pays 21 gold and 50 exp and sets that
            // floor's DOWN count to 1. Other tests compare their gold with this 21.
            g.PlayFromTitle("repeat 45 tap Train/bg3", "wait 5", "text Score/txtGold", "text Score/txtExp");
            Assert.Equal("21", g.Shown("Score/txtGold"));
            Assert.Equal("50", g.Shown("Score/txtExp"));
            Assert.Equal(1, g.Int("select DOWN from enemyMasterN where id=1"));
        }
    }

    [Fact]
    public void RareEnemyPaysThreeTimesAndEachDimensionAddsFivePercent()
    {
        using (var g = Game.InMain())
        {
            g.Sql("update Hero set Sch=1000 where id=1");
            g.SetPref("Dimengeion", "2");
            // With two dimensions the first kill pays 23, which is 21 raised by ten percent and
            // cut to a whole number. The raised Sch on hero 1 goes with the rare enemy appearing,
            // and its HP is read before the second batch of taps.
            g.PlayFromTitle("repeat 45 tap Train/bg3", "wait 5", "text Score/txtGold", "find " + B + "/Enemy/rare", "text " + B + "/enemyHP",
                "repeat 45 tap Train/bg3", "wait 15", "text Score/txtGold");
            Assert.Contains("Score/txtGold: 23", g.Output);
            Assert.Equal("found", g.Shown(B + "/Enemy/rare"));
            Assert.Equal("HP:3150", g.Shown(B + "/enemyHP"));
            Assert.Equal("95", g.Shown("Score/txtGold"));
        }
    }

    [Fact]
    public void PartyTotalsCountOnlyTheEquipmentWorn()
    {
        using (var g = Game.InMain())
        {
            // Item 2 is in the bag but nobody wears it, so only weapon item 1 and helm item 3 feed
            // the attack and HP totals.
            g.Sql("insert into item values(1,7,9,1,0,0,0,1),(2,1,1,1,0,0,0,0),(3,1,4,1,0,0,0,1); update Hero set Weapon=1, Helm=3 where id=1");
            g.PlayFromTitle("text " + B + "/HeroAtk", "text " + B + "/HeroDef");
            Assert.Equal("攻击:690", g.Shown(B + "/HeroAtk"));
            Assert.Equal("HP:970", g.Shown(B + "/HeroDef"));
        }
    }

    [Fact]
    public void EveryTenthFloorIsABossThatKillsThePartyWhichComesBackAfterTenSeconds()
    {
        using (var g = Game.InMain())
        {
            g.Sql("update enemyMasterN set OPEN=1 where id<=11");
            g.SetPref("NowDungeon", "11");
            // With NowDungeon at 11 the row shows a boss with 85250 HP. Its win shows the counter,
            // which is gone ten seconds later. A second run with hero 1's Atk raised meets the
            // boss again, and its HP still reads 85250 after the taps.
            g.PlayFromTitle("text " + B + "/BOSS", "text " + B + "/enemyHP", "repeat 45 tap Train/bg3", "wait 2",
                "find " + B + "/counter", "wait 10", "find " + B + "/counter");
            Assert.Equal("BOSS", g.Shown(B + "/BOSS"));
            Assert.Equal("HP:85250", g.Shown(B + "/enemyHP"));
            Assert.Contains(B + "/counter: found", g.Output);
            Assert.Equal("missing", g.Shown(B + "/counter"));
            g.Sql("update Hero set Atk=100000 where id=1");
            g.PlayFromTitle("repeat 45 tap Train/bg3", "wait 2", "text " + B + "/enemyHP");
            Assert.Equal("HP:85250", g.Shown(B + "/enemyHP"));
        }
    }

    [Fact]
    public void SpecialAttackShowsItsNameAndDealsFiveTimesTheDamage()
    {
        using (var g = Game.InMain())
        {
            g.Sql("update Hero set Skill1Lv=60 where id=1");
            // The first run plays the cut-in with the skill's name and ends on 63 gold. With
            // SPAttack_Skip set, the cut-in is already missing half a second in, and the gold
            // still grows, to 107.
            g.PlayFromTitle("repeat 45 tap Train/bg3", "wait 1.5", "text CutIn/TCanvas/Text", "wait 3", "text Score/txtGold");
            Assert.Equal("卫兵的荣耀", g.Shown("CutIn/TCanvas/Text"));
            Assert.Equal("63", g.Shown("Score/txtGold"));
            g.SetPref("SPAttack_Skip", "1");
            g.PlayFromTitle("repeat 45 tap Train/bg3", "wait 0.5", "find CutIn", "wait 3", "text Score/txtGold");
            Assert.Equal("missing", g.Shown("CutIn"));
            Assert.Equal("107", g.Shown("Score/txtGold"));
        }
    }

    [Fact]
    public void ChestAddsAnItem()
    {
        using (var g = Game.InMain())
        {
            g.Sql("update Hero set Sch=100 where id=1");
            // The raised Sch brings a chest whose message names the item got, and the chest is
            // removed two seconds later. The second run, with every floor open and NowDungeon at
            // 561, adds a second item on the last floor.
            g.PlayFromTitle("repeat 45 tap Train/bg3", "wait 4", "text Canvas/MsgPanel/Text", "wait 2", "find chest(Clone)");
            Assert.EndsWith("Lv1 把 得到手了！", g.Shown("Canvas/MsgPanel/Text"));
            Assert.Equal("missing", g.Shown("chest(Clone)"));
            Assert.Equal(1, g.Int("select count(*) from item"));
            g.Sql("update enemyMasterN set OPEN=1; update Hero set Atk=1000000 where id=1");
            g.SetPref("NowDungeon", "561");
            g.PlayFromTitle("repeat 45 tap Train/bg3", "wait 4");
            Assert.Equal(2, g.Int("select count(*) from item"));
        }
    }

    [Fact]
    public void OfflineEarningsPayEachWholeMinuteAway()
    {
        using (var g = Game.InMain())
        {
            // The pref holds a DateTime in ToBinary form as a decimal string. 61 whole minutes
            // away at 20 gold a minute gives the 1220 shown.
            g.SetPref("finishDate", DateTime.Now.AddMinutes(-61).ToBinary().ToString());
            g.PlayFromTitle("text Canvas/MsgPanel/Text", "text Score/txtGold");
            Assert.Equal("1220Gold 得到了！", g.Shown("Canvas/MsgPanel/Text"));
            Assert.Equal("1220", g.Shown("Score/txtGold"));
        }
    }

    [Fact]
    public void EscapeAsksAndYesSavesTheLeaveTimeAndQuits()
    {
        using (var g = Game.InMain())
        {
            g.SetPref("finishSW", "0");
            // Button2 closes the dialog without leaving. Button1 quits, so the final scene command
            // prints nothing, and finishSW and a finishDate within the last minute are saved. The
            // second run shows that a pause saves finishSW the same way and logs a finish line.
            g.PlayFromTitle("key Escape", "click DialogManager/Dialog/Button2", "find DialogManager/Dialog",
                "key Escape", "click DialogManager/Dialog/Button1", "scene");
            Assert.Equal("missing", g.Shown("DialogManager/Dialog"));
            Assert.DoesNotContain("scene is", g.Output);
            Assert.Equal("1", g.Pref("finishSW"));
            Assert.True(DateTime.Now - DateTime.FromBinary(long.Parse(g.Pref("finishDate"))) < TimeSpan.FromMinutes(1));
            g.SetPref("finishSW", "0");
            g.PlayFromTitle("scene", "pause", "scene");
            Assert.Contains("scene is main", g.Output);
            Assert.StartsWith("log: finish/", g.LastLine);
            Assert.Equal("1", g.Pref("finishSW"));
        }
    }

    [Fact]
    public void ClosedFloorIsBoughtWithGoldAndFloorTenGivesItsMedal()
    {
        using (var g = Game.InMain())
        {
            g.Sql("update enemyMasterN set OPEN=1 where id<=9");
            g.SetPref("NowDungeon", "9");
            // The locked floor stays locked after a tap until LenTest supplies gold. Buying it
            // opens floor 10 and wins medal 28. The slider then moves to floor 3, and the drag on
            // the up arrow moves to floor 2.
            g.PlayFromTitle("click BattleCanvas/DungeonChangeDOWN", "tap BattleCanvas/BattleScroll/Lock", "find BattleCanvas/BattleScroll/Lock",
                "click test/LenTest", "tap BattleCanvas/BattleScroll/Lock", "wait 2", "find BattleCanvas/BattleScroll/Lock",
                "text " + B + "/Text", "slider Canvas/Slider_dungeon 3", "text " + B + "/Text", "drag BattleCanvas/DungeonChangeUP 100",
                "text " + B + "/Text");
            Assert.Contains("BattleCanvas/BattleScroll/Lock: found", g.Output);
            Assert.Equal("missing", g.Shown("BattleCanvas/BattleScroll/Lock"));
            Assert.Contains(B + "/Text: 场景 10", g.Output);
            Assert.Contains(B + "/Text: 场景 3", g.Output);
            Assert.Equal("场景 2", g.Shown(B + "/Text"));
            Assert.Equal(1, g.Int("select OPEN from enemyMasterN where id=10"));
            Assert.Equal(1, g.Int("select get from achievement where id=28"));
        }
    }

    [Fact]
    public void StoryAtTheLastFloorEndsInTheNextDimension()
    {
        using (var g = Game.InMain())
        {
            g.Sql("update enemyMasterN set OPEN=1 where id<=560; update Hero set Atk=1000000 where id=1");
            g.SetPref("NowDungeon", "560");
            // From floor 560 the down arrow reaches the locked last floor, which is bought with
            // LenTest's gold. After the story windows and the kill, the game logs scene4 and
            // returns to the title in dimension 1 with medal 34, and only one floor stays open.
            g.PlayFromTitle("click test/LenTest", "click BattleCanvas/DungeonChangeDOWN", "tap BattleCanvas/BattleScroll/Lock", "wait 2",
                "repeat 7 tap Canvas/MsgWindow", "wait 2", "repeat 45 tap Train/bg3", "wait 3",
                "repeat 7 tap Canvas/MsgWindow", "wait 1", "repeat 9 tap Canvas/MsgWindow", "wait 3", "scene");
            Assert.Contains("log: scene4", g.Output);
            Assert.Equal("scene is title", g.LastLine);
            Assert.Equal("1", g.Pref("Dimengeion"));
            Assert.Equal(1, g.Int("select get from achievement where id=34"));
            Assert.Equal(1, g.Int("select count(*) from enemyMasterN where OPEN=1"));
        }
    }

    [Fact]
    public void TrainingTapsGiveExpAndAVisitingFriendPaysGold()
    {
        using (var g = Game.InMain())
        {
            // Sid 49 is the Training skill, here at Lv1. The tap swings the sword and gives 3 exp.
            // The seeded friend appears during the long wait, pays between 16 and 24 gold and
            // leaves, and the right arrow saves TrainHero as 1.
            g.Sql("update hero_skill set lv=1 where sid=49");
            // Seed 55 draws hero 63 as the friend, the last row of the hero sprites; the friend leaves after paying.
            g.PlayFromTitle("tap Train/bg3", "find Train/TrainHero/sword", "wait 4", "text Score/txtExp", "seed 55",
                "wait 297", "find Train/friend", "wait 5.5", "text Canvas/MsgPanel/Text", "wait 3", "find Train/friend", "click TrainChange/Right");
            Assert.Equal("found", g.Shown("Train/TrainHero/sword"));
            Assert.Equal("3", g.Shown("Score/txtExp"));
            Assert.Contains("Train/friend: found", g.Output);
            Assert.Equal("missing", g.Shown("Train/friend"));
            var paid = g.Shown("Canvas/MsgPanel/Text");
            Assert.EndsWith("Gold 得到了！", paid);
            Assert.InRange(int.Parse(paid.Substring(0, paid.IndexOf('G'))), 16, 24);
            Assert.Equal("1", g.Pref("TrainHero"));
        }
    }

    [Fact]
    public void LoadingAgainKeepsTheLastFloorTheLast()
    {
        using (var g = Game.InMain())
        {
            g.Sql("update enemyMasterN set OPEN=1");
            g.SetPref("NowDungeon", "561");
            // After going through the loading screen, the down arrow on floor 561 stays on 561, so
            // no floor past the last one is offered.
            g.PlayFromTitle("click test/toLoading", "wait 1", "tap bg", "wait 2", "click BattleCanvas/DungeonChangeDOWN", "text " + B + "/Text");
            Assert.Equal("场景 561", g.Shown(B + "/Text"));
        }
    }

    [Fact]
    public void AdsAndDebugPanelRunFromMain()
    {
        using (var g = Game.InMain())
        {
            // LenTest sets the gold to the large amount shown. After deleteDataBase reports
            // success, all 14 named tables exist.
            g.PlayFromTitle("click Ads", "click test/LenTest", "text Score/txtGold", "click test/deleteDataBase", "text Canvas/Text");
            Assert.Contains("log: ad shown (stand-in)", g.Output);
            Assert.Equal("100兆0000", g.Shown("Score/txtGold"));
            Assert.Equal("DataBase Check Success", g.Shown("Canvas/Text"));
            Assert.Equal(14, g.Int("select count(*) from sqlite_master where name in ('accesory','armor','globe','helm','Party','Quest'," +
                "'shield','shoes','weapon','Hero','skill','item','guild_Name','guild_hero')"));
        }
    }
}
