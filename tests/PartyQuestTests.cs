/*
 * Drives the party and quest screens on a game in the main scene with the first heroes recruited
 * at Lv 1, and checks party slots, guild effects, quest times and rewards against the Party, Quest
 * and item rows. Rows points at the hero list and Frames at the party pages. The quest-result
 * tests preset Party and Quest rows so that a party is already out and overdue.
 */
using System;
using Xunit;

/// <summary>The party and quest screens' jobs.</summary>
public class PartyQuestTests
{
    const string Rows = "Canvas 1/ScrollView/Content/";
    const string Frames = "Canvas/ScrollView/content/";

    static Game Recruited(int heroes)
    {
        var g = Game.InMain();
        // Sets Lv 1 on heroes 1 to the given count, which the screens take as recruited.
        g.Sql("update Hero set Lv=1 where id<=" + heroes);
        return g;
    }

    [Fact]
    public void TapsPutHeroesInAndOutOfThePartyAndGuildMatesShowTheirGuild()
    {
        using (var g = Recruited(19))
        {
            // Heroes 1, 10 and 19 are guild 1: 19 out leaves two, who keep the effect. A hold shorter than the
            // long press is a tap.
            g.PlayFromTitle("click MenuIcons/Party", "wait 1", "click " + Rows + "10/ButtonHero", "wait 0.1",
                "text PanelCanvas/MsgPanel/Text", "click " + Rows + "19/ButtonHero", "click " + Rows + "19/ButtonHero", "wait 0.1",
                "find " + Frames + "0/Heros/1/effect_up", "hold " + Rows + "10/ButtonHero 6",
                "text Canvas 1/HeroDesc/Text", "hold " + Rows + "10/ButtonHero 1", "text " + Rows + "10/Pt",
                "repeat 5 click " + Rows + "2/ButtonHero", "click " + Rows + "3/ButtonHero", "click " + Rows + "4/ButtonHero",
                "click " + Rows + "5/ButtonHero", "click " + Rows + "6/ButtonHero", "text " + Rows + "6/Pt");
            Assert.Equal("Guild 1", g.Shown("PanelCanvas/MsgPanel/Text"));
            Assert.Equal("found", g.Shown(Frames + "0/Heros/1/effect_up"));
            Assert.Equal("所属行会 [Guild 1]", g.Shown("Canvas 1/HeroDesc/Text"));
            Assert.Equal("", g.Shown(Rows + "10/Pt"));
            Assert.Equal("", g.Shown(Rows + "6/Pt"));
            Assert.Equal("1,2,3,4,5", g.Sql("select p1||','||p2||','||p3||','||p4||','||p5 from Party where id=0"));
        }
    }

    [Fact]
    public void PagesChangeByArrowAndSwipeAndAPartyIsRenamed()
    {
        using (var g = Recruited(4))
        {
            // The drag moves to page 1, where hero 3 fills p1 and the party is renamed. Left goes
            // back to page 0, where hero 4 is added and then tapped off its frame, which leaves p2
            // empty.
            g.PlayFromTitle("click MenuIcons/Party", "wait 1", "drag " + Frames.TrimEnd('/') + " -100", "wait 1",
                "click " + Rows + "3/ButtonHero", "click " + Frames + "1/Button", "type " + Frames + "1/InputField Team A",
                "click Party/Left", "click " + Rows + "4/ButtonHero", "tap " + Frames + "0/Heros/4", "wait 0.1",
                "find " + Frames + "0/Heros/4");
            Assert.Equal("missing", g.Shown(Frames + "0/Heros/4"));
            Assert.Equal("Team A", g.Sql("select name from Party where id=1"));
            Assert.Equal(3, g.Int("select p1 from Party where id=1"));
            Assert.Equal(0, g.Int("select p2 from Party where id=0"));
        }
    }

    [Fact]
    public void APartyChosenFromAQuestIsSentAndComesBackAtTheShownTime()
    {
        using (var g = Recruited(2))
        {
            // Hero 2 alone has attack 7. The quest's return is 27 to 30 minutes ahead, and the
            // shown text equals Quest.Return. Party 1 holds hero 2 only.
            g.PlayFromTitle("click MenuIcons/Quest", "wait 1", "click Canvas/ScrollView/Content/1", "wait 1",
                "click " + Rows + "2/ButtonHero", "click PartyCndButton/condition", "wait 1", "text QuestConfirm/Atk",
                "text Canvas/Time", "click Canvas/Go", "click MenuIcons/Quest", "wait 1", "text Canvas/ScrollView/Content/1/QuestAction",
                "click Canvas/ScrollView/Content/1", "wait 1", "click " + Rows + "1/ButtonHero", "text " + Frames + "1/MSG");
            Assert.Equal("攻击力：7", g.Shown("QuestConfirm/Atk"));
            Assert.Equal("任务进行中", g.Shown("Canvas/ScrollView/Content/1/QuestAction"));
            Assert.Equal("任务出发中", g.Shown(Frames + "1/MSG"));
            var shown = g.Shown("Canvas/Time").Substring("任务完成時間： ".Length);
            Assert.Equal(shown, g.Sql("select Return from Quest where id=1"));
            var back = DateTime.ParseExact(shown, "yyyy/MM/dd HH:mm", null) - DateTime.Now;
            Assert.InRange(back.TotalMinutes, 27, 30);
            Assert.Equal("2,0", g.Sql("select p1||','||p2 from Party where id=1"));
            // A party whose search total passes the int range comes back at once.
            g.Sql("update Hero set Lv=1, Sch=30000000 where id=3");
            // Party/Right moves on to party 2 for hero 3, and its return time falls within the
            // minute before now.
            g.PlayFromTitle("click MenuIcons/Quest", "wait 1", "click Canvas/ScrollView/Content/2", "wait 1", "click Party/Right",
                "click " + Rows + "3/ButtonHero", "click PartyCndButton/condition", "wait 1", "text Canvas/Time");
            back = DateTime.ParseExact(g.Shown("Canvas/Time").Substring("任务完成時間： ".Length), "yyyy/MM/dd HH:mm", null) - DateTime.Now;
            Assert.InRange(back.TotalMinutes, -1, 0);
        }
    }

    [Fact]
    public void AFinishedQuestPaysGoldExpAndItemsAndIsFreeAgain()
    {
        using (var g = Recruited(2))
        {
            g.Sql("insert into Party values(1,'',2,0,0,0,0); update Quest set Go=1, GoParty=1, Return='2000/01/01 00:00' where id=1");
            // The party's return time is long past, so opening quest 1 ends it. Seed 3 fixes the
            // single item won, Go goes back to 0, and Return leads back to the quest scene.
            g.PlayFromTitle("seed 3", "click MenuIcons/Quest", "wait 1", "text Canvas/ScrollView/Content/1/QuestAction",
                "click Canvas/ScrollView/Content/1", "wait 1", "text Canvas/Panel/item", "find Canvas/failure",
                "text Canvas/Panel/Panel/Scroll Content/0/ItemName", "click Canvas/Return", "wait 1");
            Assert.Equal("任务结束！", g.Shown("Canvas/ScrollView/Content/1/QuestAction"));
            Assert.Equal("1个物品　得到了！", g.Shown("Canvas/Panel/item"));
            Assert.Equal("missing", g.Shown("Canvas/failure"));
            Assert.StartsWith("【", g.Shown("Canvas/Panel/Panel/Scroll Content/0/ItemName"));
            Assert.Equal(1, g.Int("select count(*) from item"));
            Assert.Equal(0, g.Int("select Go from Quest where id=1"));
            Assert.Contains("scene: quest", g.Output.Substring(g.Output.IndexOf("scene: QuestComplite")));
        }
    }

    [Fact]
    public void AFailedQuestHidesTheSuccessMessageAndGivesFewerItems()
    {
        using (var g = Recruited(2))
        {
            g.Sql("insert into Party values(1,'',2,0,0,0,0); update Quest set Go=1, GoParty=1, Return='2000/01/01 00:00' where id=15");
            // Quest 15 fails for this party: the failure mark shows, the success message hides,
            // and the item line counts exactly the items saved.
            g.PlayFromTitle("click MenuIcons/Quest", "wait 1", "click Canvas/ScrollView/Content/15", "wait 1",
                "find Canvas/failure", "find Canvas/QuestMes", "text Canvas/Panel/item");
            Assert.Equal("found", g.Shown("Canvas/failure"));
            Assert.Equal("missing", g.Shown("Canvas/QuestMes"));
            Assert.StartsWith(g.Int("select count(*) from item") + "个物品", g.Shown("Canvas/Panel/item"));
        }
    }
}
