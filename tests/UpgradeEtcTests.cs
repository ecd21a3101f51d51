/*
 * Drives the upgrade screen's hero, skill, dimension and item level-ups, the ETC screens for
 * reset, achievements, help, library and options, and the menu icons, on a game whose Money and
 * Exp prefs Rich sets first. Costs are checked through the prices shown and the gold or exp left
 * afterwards. Saved effects are read from Hero, hero_skill, item, achievement and enemyMasterN
 * rows and from prefs.
 */
using System.Linq;
using Xunit;

/// <summary>The upgrade and ETC screens' jobs, and the menus between screens.</summary>
public class UpgradeEtcTests
{
    /// <summary>
    /// Path prefixes: K for skill rows, H for hero rows, P for the item level-up panel, and D for
    /// the dimension dialog.
    /// </summary>
    const string K = "Canvas/View/content/Menu/Skills/";
    const string H = "Canvas/View/content/Menu/Heroes/";
    const string P = "Canvas/View/content/LvUpContents/";
    const string D = "Canvas/DimengeonDialog(Clone)/Panel/";

    static Game Rich(string money, string exp = "0")
    {
        var g = Game.InMain();
        g.SetPref("Money", money);
        g.SetPref("Exp", exp);
        return g;
    }

    [Fact]
    public void HeroLevelsUpOnceOrTenTimesForExp()
    {
        using (var g = Rich("0", "1000"))
        {
            // Lv 1 to 2 costs the 10 shown. Ten more levels bring hero 1 to Lv 12 with 717 of 1000
            // exp left, so the eleven levels cost 283, and medal 37 is won.
            g.PlayFromTitle("click MenuIcons/Skill", "wait 1", "text " + H + "1/Exp", "click " + H + "1/btnLvUp", "text " + H + "1/Text",
                "click " + H + "1/btnLvUp10", "text " + H + "1/Text", "click MenuIcons/Home", "wait 1", "text Score/txtExp");
            Assert.Equal("10", g.Shown(H + "1/Exp"));
            Assert.Contains(H + "1/Text: 等级:2", g.Output);
            Assert.Equal("等级:12", g.Shown(H + "1/Text"));
            Assert.Equal(12, g.Int("select Lv from Hero where id=1"));
            Assert.Equal(1, g.Int("select get from achievement where id=37"));
            Assert.Equal("717", g.Shown("Score/txtExp"));
            // Nine heroes at Lv99: hero 1 reaching it makes ten, medal 40.
            g.Sql("update Hero set Lv=99 where id between 2 and 10; update Hero set Lv=98 where id=1");
            g.SetPref("Exp", "1000000000000");
            g.PlayFromTitle("click MenuIcons/Skill", "wait 1", "click " + H + "1/btnLvUp");
            Assert.Equal(1, g.Int("select get from achievement where id=40"));
        }
    }

    [Fact]
    public void SkillLevelsCostMoreEachTimeAndTheButtonsGoAtTheMax()
    {
        using (var g = Rich("10000"))
        {
            // After one Training press the next price reads 120, and ten more presses reach Lv 11.
            // Row 2's skill, sid 51, tops out at Lv 1, so both its buttons go after one press. In
            // all 10000 − 5810 = 4190 gold is spent, and medal 46 is won.
            g.PlayFromTitle("click MenuIcons/Skill", "wait 1", "click " + K + "0/btnLvUP", "text " + K + "0/LvlGold", "click " + K + "0/btnLvUP10",
                "text " + K + "0/TextName", "click " + K + "2/btnLvUP", "find " + K + "2/btnLvUP", "find " + K + "2/btnLvUP10",
                "click MenuIcons/Home", "wait 1", "text Score/txtGold");
            Assert.Equal("Gold:120", g.Shown(K + "0/LvlGold"));
            Assert.Equal("Training Lv:11", g.Shown(K + "0/TextName"));
            Assert.Equal("missing", g.Shown(K + "2/btnLvUP10"));
            Assert.Equal("11,1", g.Sql("select (select lv from hero_skill where sid=49)||','||(select lv from hero_skill where sid=51)"));
            Assert.Equal(1, g.Int("select get from achievement where id=46"));
            Assert.Equal("5810", g.Shown("Score/txtGold"));
            // +10 stops at the skill's max: hero 1's Skill 1 (row 4, max 50) from Lv45; skill 50's text names what turns it on.
            g.SetPref("Money", "10000000");
            g.Sql("update hero_skill set lv=45 where hid=1 and sid=(select Skill1id from Hero where id=1)");
            g.PlayFromTitle("click MenuIcons/Skill", "wait 1", "click " + K + "4/btnLvUP10", "text " + K + "4/TextName", "text " + K + "1/TextDesc");
            Assert.Equal("Skill 1 Lv:50", g.Shown(K + "4/TextName"));
            Assert.Equal(50, g.Int("select lv from hero_skill where hid=1 and sid=(select Skill1id from Hero where id=1)"));
            Assert.EndsWith("once Training is Lv1", g.Shown(K + "1/TextDesc"));
        }
    }

    [Fact]
    public void DimensionMoveAsksThenStartsOverWithItsMedal()
    {
        using (var g = Rich("5000000"))
        {
            g.Sql("update enemyMasterN set OPEN=1 where id<=5");
            // Cancel removes the dialog without moving. OK returns to the title in dimension 1
            // with Money at 0, medal 34 and only floor 1 open. Once hero 1 is seated again, the
            // next floor is locked.
            g.PlayFromTitle("click MenuIcons/Skill", "wait 1", "click " + K + "3/btnLvUP", "click " + D + "Cancel", "wait 0.1", "find " + D.TrimEnd('/'),
                "click " + K + "3/btnLvUP", "click " + D + "OK", "wait 2", "scene", "tap bg", "wait 2",
                "click Canvas 1/ScrollView/Content/1/ButtonHero", "click MenuIcons/Home", "wait 1",
                "click BattleCanvas/DungeonChangeDOWN", "find BattleCanvas/BattleScroll/Lock");
            Assert.Equal("missing", g.Shown(D.TrimEnd('/')));
            Assert.Contains("scene is title", g.Output);
            Assert.Equal("1", g.Pref("Dimengeion"));
            Assert.Equal("0", g.Pref("Money"));
            Assert.Equal(1, g.Int("select get from achievement where id=34"));
            Assert.Equal(1, g.Int("select count(*) from enemyMasterN where OPEN=1"));
            Assert.Equal("found", g.Shown("BattleCanvas/BattleScroll/Lock"));
        }
    }

    [Fact]
    public void ItemLevelsUpInItsPanelByType()
    {
        using (var g = Rich("100000"))
        {
            g.Sql("insert into item values(1,7,5,1,0,0,0,0),(2,1,7,1,0,0,0,0)");
            // The weapon gains one level, to Lv 2 with attack 52 shown. On the helm page, +10
            // takes the helm from Lv 1 to Lv 11. Return closes the panel. In all 100000 − 86536 =
            // 13464 gold is spent.
            g.PlayFromTitle("click MenuIcons/Skill", "wait 1", "click Canvas/View/content/Menu/ItemUp", "wait 0.5",
                "click " + P + "ItemUpGrade/Content/0/btnLvUP", "text " + P + "ItemUpGrade/Content/0/Text", "text " + P + "ItemUpGrade/Content/0/TextDesc",
                "click " + P + "page/ListChangeHelm", "wait 0.1", "click " + P + "ItemUpGrade/Content/0/btnLvUP10",
                "text " + P + "ItemUpGrade/Content/0/Text", "click " + P + "Return", "wait 0.5", "find " + P.TrimEnd('/'));
            Assert.Equal("攻击力:52", g.Shown(P + "ItemUpGrade/Content/0/TextDesc"));
            Assert.Equal("Helm 7 Lv11", g.Shown(P + "ItemUpGrade/Content/0/Text"));
            Assert.Equal("2,2;11,30", g.Sql("select (select lv||','||plus from item where id=1)||';'||(select lv||','||plus from item where id=2)"));
            Assert.Equal("missing", g.Shown(P.TrimEnd('/')));
            // Lv1 +1 costs 500; Lv1 +10 costs 500, 600, 720 ... 2575, as ten +1 presses do.
            Assert.Equal("86536", g.Pref("Money"));
        }
    }

    [Fact]
    public void ResetAsksAndYesPutsANewGameBack()
    {
        using (var g = Rich("5000"))
        {
            g.Sql("update Hero set Lv=5 where id<=3; insert into item values(1,7,5,1,0,0,0,0); update hero_skill set lv=3");
            // Button2 declines, and the item still existing shows that nothing was reset.
            g.PlayFromTitle("click MenuIcons/Etc", "wait 1", "click ETCMenu/btnReset", "click DialogManager/Dialog/Button2", "quit");
            Assert.Equal(1, g.Int("select count(*) from item"));
            g.Sql("update enemyMasterN set OPEN=1 where id<=5");
            // Button1 resets. Afterwards hero 1 is the only recruited hero and is seated in party
            // 0, the items are gone, skills are back at Lv 0 and money is 0. The opening story
            // window shows again, and the next floor is locked.
            g.PlayFromTitle("click MenuIcons/Etc", "wait 1", "click ETCMenu/btnReset", "click DialogManager/Dialog/Button1", "wait 0.5",
                "click MenuIcons/Home", "wait 1", "click Canvas 1/ScrollView/Content/1/ButtonHero", "click MenuIcons/Home", "wait 1",
                "find Canvas/MsgWindow", "repeat 7 tap Canvas/MsgWindow", "wait 2", "click BattleCanvas/DungeonChangeDOWN",
                "find BattleCanvas/BattleScroll/Lock", "quit");
            Assert.Equal("found", g.Shown("Canvas/MsgWindow"));
            Assert.Equal("found", g.Shown("BattleCanvas/BattleScroll/Lock"));
            Assert.Equal("1,0,0,1", g.Sql("select (select count(*) from Hero where Lv>0)||','||(select count(*) from item)||','||" +
                "(select max(lv) from hero_skill)||','||(select p1 from Party where id=0)"));
            Assert.Equal("0", g.Pref("Money"));
        }
    }

    [Fact]
    public void AchievementsCountWhatIsWonAndAMedalTapShowsItsText()
    {
        using (var g = Rich("0"))
        {
            g.Sql("update achievement set get=1 where id=5");
            // One medal of 48 is won. The fifth tile is medal 5 and shows its won text. Escape
            // goes back to the ETC scene.
            g.PlayFromTitle("click MenuIcons/Etc", "wait 1", "click ETCMenu/Achievement", "wait 1", "text Canvas/TextNum",
                "tap Canvas/List/4", "text Canvas/Panel/Text", "tap Canvas/List/0", "key Escape", "wait 1", "scene");
            Assert.Equal("1/48", g.Shown("Canvas/TextNum"));
            Assert.Contains("Canvas/Panel/Text: Medal 5 won", g.Output);
            Assert.Equal("scene is ETC", g.LastLine);
        }
    }

    [Fact]
    public void HelpOpensAnEntryAndLibraryHidesClosedFloors()
    {
        using (var g = Rich("0"))
        {
            // Help entry 3's panel reaches 300x300 within six seconds. The library shows floor 1's
            // base HP of 1050, and floor 2, which is not open, hides it.
            g.PlayFromTitle("click MenuIcons/Etc", "wait 1", "click ETCMenu/Help", "wait 1", "click Canvas/Content/3/Button", "wait 6",
                "size Canvas/Content/3/Panel", "click MenuIcons/Etc", "wait 1", "click ETCMenu/Library", "wait 1", "text Canvas/GameObject/monHP",
                "click Canvas/GameObject/Right", "text Canvas/GameObject/monID", "text Canvas/GameObject/monHP");
            Assert.Equal("300x300", g.Shown("Canvas/Content/3/Panel"));
            Assert.Contains("Canvas/GameObject/monHP: 基本HP:1050", g.Output);
            Assert.Equal("楼层:2", g.Shown("Canvas/GameObject/monID"));
            Assert.Equal("基本HP:???", g.Shown("Canvas/GameObject/monHP"));
        }
    }

    [Fact]
    public void OptionsShowAndSaveTheSettings()
    {
        using (var g = Rich("0"))
        {
            g.SetPref("BGM", "0");
            // BGM starts at 0 and toggling it on saves 1. Turning SE off saves 0, and the special
            // attack toggle saves SPAttack_Skip as 1. The play time counts from zero, so only the
            // minutes and seconds vary.
            g.PlayFromTitle("click MenuIcons/Etc", "wait 1", "click ETCMenu/OPTION", "wait 1", "toggle Canvas/BGM on", "toggle Canvas/SPATTTACK on",
                "toggle Canvas/SE off", "text startdate");
            Assert.Equal("1,0,1", g.Pref("BGM") + "," + g.Pref("SE") + "," + g.Pref("SPAttack_Skip"));
            Assert.Matches(@"^0日 0时间\d+分 \d+秒$", g.Shown("startdate"));
        }
    }

    [Fact]
    public void MenuIconsReachEveryScreen()
    {
        using (var g = Rich("0"))
        {
            // Each icon's scene is logged as it loads, so the list ends with the six screens in
            // click order, starting and ending at main.
            g.PlayFromTitle("click MenuIcons/Quest", "wait 1", "click MenuIcons/Hero", "wait 1", "click MenuIcons/Party", "wait 1",
                "click MenuIcons/Skill", "wait 1", "click MenuIcons/Etc", "wait 1", "click MenuIcons/Home", "wait 1");
            var scenes = string.Join(",", g.Output.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Substring(7).TrimEnd('\r')));
            Assert.EndsWith("main,quest,hero,party,upgrade,ETC,main", scenes);
        }
    }
}
