/*
 * Drives the hero list, hero status panel, equipment pick list and item list with scripted clicks,
 * waits and reads, then compares what the screens showed with Hero and item rows. Every test
 * starts from the save WithItems builds, plays one or more scripts from the title on that same
 * game, and disposes it at the end of its using block. A text read twice in one script is matched
 * in Output, because Shown returns a single value per path.
 */
using System.Linq;
using Xunit;

/// <summary>The hero and item screens' jobs.</summary>
public class HeroItemTests
{
    const string S = "Canvas/View/content/StatusContents";
    /// <summary>
    /// Row prefix of the scrolled list, with rows numbered from 0; both the equipment pick list and
    /// the item list screen use it.
    /// </summary>
    const string L = "Canvas/Panel/Panel/Scroll Content";

    /// <summary>Heroes 1 to 3 recruited, two weapons and a helm in the bag, weapon item 2 worn by hero 2.</summary>
    static Game WithItems()
    {
        var g = Game.InMain();
        // The last value of an item row is the hero wearing it, so item 2 and hero 2's Weapon
        // point at each other; the tests expect both sides to change together.
        g.Sql("update Hero set Lv=1 where id<=3; insert into item values(1,7,5,1,2,0,0,0),(2,7,9,1,0,0,0,2),(3,1,4,1,0,0,0,0);" +
              "update Hero set Weapon=2 where id=2");
        return g;
    }

    [Fact]
    public void StatusShowsStatsWithEquipmentSkillsAndGuildAndCloses()
    {
        using (var g = WithItems())
        {
            // Row 2 of the list is hero 2, so the weapon slot names item 2 with its level. After
            // Return the panel path itself reads missing. The second script opens the panel from
            // the menu instead, and its final scene line shows that Return leads back to the hero
            // screen.
            g.PlayFromTitle("click MenuIcons/Hero", "wait 1", "click Canvas/View/content/Main/List/2/ButtonHero", "wait 0.5",
                "text " + S + "/Attack", "text " + S + "/Equip/Weapon/itenName", "text " + S + "/Guild", "text " + S + "/Skills/SkillName1",
                "click " + S + "/Return", "wait 0.5", "find " + S);
            Assert.Equal("攻击力:13.30", g.Shown(S + "/Attack"));
            Assert.Equal("Weapon 9Lv:1", g.Shown(S + "/Equip/Weapon/itenName"));
            Assert.Equal("Guild 2", g.Shown(S + "/Guild"));
            Assert.Equal("Skill 2 Lv0", g.Shown(S + "/Skills/SkillName1"));
            Assert.Equal("missing", g.Shown(S));
            g.PlayFromTitle("click MenuIcons/Hero", "wait 1", "click Canvas/View/content/Menu/Status", "wait 1", "text " + S + "/Level",
                "click " + S + "/Return", "wait 1", "scene");
            Assert.Contains("scene: HeroStatus", g.Output);
            Assert.Equal("Lv:1", g.Shown(S + "/Level"));
            Assert.Contains("scene is hero", g.Output);
        }
    }

    [Fact]
    public void RenamedHeroIsShownAndSaved()
    {
        using (var g = WithItems())
        {
            g.PlayFromTitle("click MenuIcons/Hero", "wait 1", "click Canvas/View/content/Main/List/1/ButtonHero", "wait 0.5",
                "click " + S + "/NameChange", "type " + S + "/InputField Al's", "text " + S + "/HeroName");
            Assert.Equal("Al's", g.Shown(S + "/HeroName"));
            Assert.Equal("Al's", g.Sql("select heroName from Hero where id=1"));
        }
    }

    [Fact]
    public void SlotOpensTheListWhereAPickPastTheFirstRowsIsEquippedInPlaceOfTheOldOne()
    {
        using (var g = WithItems())
        {
            // 31 stronger weapons list first, so the two lv 1 weapons are rows 31 and 32.
            g.Sql("with recursive n(i) as (select 4 union all select i+1 from n where i<34) insert into item select i,7,3,2,0,0,0,0 from n");
            // Row 31 reads missing until the list is scrolled. Row 32 holds item 2, which hero 2
            // already wears, so it has no button. Picking row 31 swaps item 1 in: Weapon becomes
            // 1, item 1's wearer becomes 2, and item 2's drops to 0.
            g.PlayFromTitle("click MenuIcons/Hero", "wait 1", "click Canvas/View/content/Main/List/2/ButtonHero", "wait 0.5",
                "click " + S + "/Equip/Weapon", "wait 1", "scene", "find " + L + "/31", "scroll Canvas/Panel/Panel 2400",
                "text " + L + "/31/Text", "find " + L + "/32/btn", "click " + L + "/31/btn", "wait 1", "text " + S + "/Equip/Weapon/itenName");
            Assert.Contains("scene is ItemList", g.Output);
            Assert.Contains(L + "/31: missing", g.Output);
            Assert.Equal("Weapon 5 Lv1", g.Shown(L + "/31/Text"));
            Assert.Equal("missing", g.Shown(L + "/32/btn"));
            Assert.Equal("Weapon 5Lv:1", g.Shown(S + "/Equip/Weapon/itenName"));
            Assert.Equal(1, g.Int("select Weapon from Hero where id=2"));
            Assert.Equal("2,0", g.Sql("select (select equip from item where id=1)||','||(select equip from item where id=2)"));
        }
    }

    [Fact]
    public void EquipAllPutsOnTheStrongestFreeItemsAndTakesThemOff()
    {
        using (var g = WithItems())
        {
            // Frees every item, item 2 included, so all three items are candidates for hero 1.
            g.Sql("update Hero set Weapon=0 where id=2; update item set equip=0");
            g.PlayFromTitle("click MenuIcons/Hero", "wait 1", "click Canvas/View/content/Main/List/1/ButtonHero", "wait 0.5",
                "click " + S + "/EquipAll/Strongest", "wait 1", "quit");
            // Strongest picked weapon item 2 over item 1, and item 3, the only helm.
            Assert.Equal("2,3", g.Sql("select Weapon||','||Helm from Hero where id=1"));
            g.PlayFromTitle("click MenuIcons/Hero", "wait 1", "click Canvas/View/content/Main/List/1/ButtonHero", "wait 0.5",
                "click " + S + "/EquipAll/Release", "wait 1");
            // Release clears both slots on the hero and the wearer of every item.
            Assert.Equal("0,0", g.Sql("select Weapon||','||Helm from Hero where id=1"));
            Assert.Equal(0, g.Int("select count(*) from item where equip>0"));
        }
    }

    [Fact]
    public void ListShowsEachTypeAndTheSortBoxReordersIt()
    {
        using (var g = WithItems())
        {
            // The first row is read before and after sort choice 5; Output holding both weapon
            // names shows that the order changed. The helm page lists only item 3, with its
            // defence and its 300 sale price.
            g.PlayFromTitle("click MenuIcons/Etc", "wait 1", "click ETCMenu/ETC_ItemList", "wait 1", "text " + L + "/0/Text",
                "pick Canvas/Sort/ComboBox 5", "wait 0.5", "text " + L + "/0/Text", "click Canvas/Panel/page/selectHelm", "wait 0.5",
                "text " + L + "/0/ItemNum", "find " + L + "/1");
            Assert.Contains(L + "/0/Text: Weapon 5 Lv1", g.Output);
            Assert.Contains(L + "/0/Text: Weapon 9 Lv1", g.Output);
            Assert.Equal("防御力:20  售卖额：300", g.Shown(L + "/0/ItemNum"));
            Assert.Equal("missing", g.Shown(L + "/1"));
        }
    }

    [Fact]
    public void ItemsSellOneByOneOrTickedButNotWhenWorn()
    {
        using (var g = WithItems())
        {
            // Nine more weapons: 11 outrun the list's 9 rows; scrolled by two rows, rows 2 to 10 show items 4 to 12,
            // row 10 in the row that showed the worn item 2.
            g.Sql("with recursive n(i) as (select 4 union all select i+1 from n where i<12) insert into item select i,7,5,1,0,0,0,0 from n");
            // The worn item's row has no sell button. Sell-all with nothing ticked opens no
            // dialog, and Cancel closes the single-item dialog; these are the two missing reads.
            // The ticked rows are items 4, 11 and 12 at 300 each, 900 in all. With the helm's 300
            // the gold comes to 1200, and ids 3, 4, 11 and 12 are gone.
            g.PlayFromTitle("click MenuIcons/Etc", "wait 1", "click ETCMenu/ETC_ItemList", "wait 1", "find " + L + "/1/btnSell",
                "click Canvas/Panel/btnSell_All", "find Canvas/sellDialog",
                "click " + L + "/0/btnSell", "text Canvas/sellDialog/Text", "click Canvas/sellDialog/Cancel", "wait 0.1", "find Canvas/sellDialog",
                "scroll Canvas/Panel/Panel 200", "toggle " + L + "/2/ToggleSell on", "toggle " + L + "/9/ToggleSell on", "toggle " + L + "/10/ToggleSell on",
                "click Canvas/Panel/btnSell_All", "text Canvas/sellDialog/sellName", "text Canvas/sellDialog/Text", "click Canvas/sellDialog/OK",
                "wait 0.5", "click Canvas/Panel/page/selectHelm", "wait 0.5", "click " + L + "/0/btnSell", "click Canvas/sellDialog/OK", "wait 0.5",
                "click Canvas/btnReturn", "wait 0.5", "click Canvas/btnReturn", "wait 0.5", "click Canvas/btnReturn", "wait 0.5",
                "click Canvas/btnReturn", "wait 0.5", "scene", "click MenuIcons/Home", "wait 1", "text Score/txtGold");
            Assert.Contains("scene is ETC", g.Output);
            Assert.Equal("missing", g.Shown(L + "/1/btnSell"));
            Assert.Equal(2, g.Output.Split('\n').Count(l => l.TrimEnd('\r') == "Canvas/sellDialog: missing"));
            Assert.Contains("Canvas/sellDialog/Text: 300G\\n确定要卖掉吗？", g.Output);
            Assert.Equal("3 个物品选择", g.Shown("Canvas/sellDialog/sellName"));
            Assert.Equal("合计900G\\n确定要卖掉吗？", g.Shown("Canvas/sellDialog/Text"));
            Assert.Equal("1,2,5,6,7,8,9,10", string.Join(",", g.Sql("select group_concat(id) from item")));
            Assert.Equal("1200", g.Shown("Score/txtGold"));
        }
    }

    [Fact]
    public void NextHeroIsRecruitedForItsPriceOnlyWithEnoughGold()
    {
        using (var g = WithItems())
        {
            g.SetPref("Money", "1000");
            // The first price is 512, so with 1000 gold hero 4 joins at Lv 1 and 488 is left. The
            // price then reads 819, more than 488, so the second click leaves hero 5 at Lv 0.
            g.PlayFromTitle("click MenuIcons/Hero", "wait 1", "text Canvas/View/content/Main/NewHero/Text", "click Canvas/View/content/Main/NewHero",
                "wait 1", "find Canvas/View/content/Main/List/4", "text Canvas/View/content/Main/NewHero/Text", "click Canvas/View/content/Main/NewHero",
                "wait 1", "click MenuIcons/Home", "wait 1", "text Score/txtGold");
            Assert.Contains("雇佣新的勇者- 512G", g.Output);
            Assert.Equal("found", g.Shown("Canvas/View/content/Main/List/4"));
            Assert.Equal("雇佣新的勇者- 819G", g.Shown("Canvas/View/content/Main/NewHero/Text"));
            Assert.Equal("1,0", g.Sql("select (select Lv from Hero where id=4)||','||(select Lv from Hero where id=5)"));
            Assert.Equal("488", g.Shown("Score/txtGold"));
        }
    }
}
