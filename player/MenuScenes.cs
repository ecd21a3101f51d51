// The scenes reached through the menu icons, built as their scripts look them up.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Builds the quest, hero, item, other and upgrade scenes in that order; Register in the other
    /// part of this class reaches it after MainScene and PartyScene.
    /// </summary>
    static partial void MoreScenes()
    {
        QuestScenes();
        HeroScenes();
        ItemScenes();
        EtcScenes();
        UpgradeScene();
    }

    static void UpgradeScene()
    {
        Prefab("Prefab/effect_LvUP", () => Make(".", typeof(LvUpAnimation)));
        Prefab("Prefab/DimengeonDialog", () =>
        {
            // The dialog component sits on Panel, and both buttons under it call into that one
            // instance.
            var dialog = Add<dimengeonDialog>("Panel");
            Wire("Panel/OK", dialog, "Dimengeon_OK");
            Wire("Panel/Cancel", dialog, "cancel");
        });
        Prefab("Prefab/ItemLevelUpNode", () =>
        {
            // Each name becomes a child with an empty Text: "LvlGold" gives a child LvlGold whose
            // Text reads "".
            foreach (var t in new[] { "Text", "TextDesc", "TextRank", "LvlGold", "TextGold", "textEquip" }) Label(t);
            Make("Image", typeof(Image));
            Make("EquipHero", typeof(Image));
            // Each level-up button gets its own itemLevelUp on its own object, so the single and
            // tenfold calls go to different instances.
            Wire("btnLvUP", Add<itemLevelUp>("btnLvUP"), "itemUp");
            Wire("btnLvUP10", Add<itemLevelUp>("btnLvUP10"), "itemUp10");
        });
        // The returned root is kept so the upgrade scene below can hand its transform to a scroll
        // controller; the prefab must be registered before that scene's builder refers to it.
        var skillRow = Prefab("upgrade/skill", () =>
        {
            foreach (var t in new[] { "TextName", "TextDesc", "LvlGold" }) Label(t);
            Wire("btnLvUP", Add<SkillLvUp>("btnLvUP"), "SkillUp");
            Wire("btnLvUP10", Add<SkillLvUp>("btnLvUP10"), "SkillUP10");
            // Image and the skill animation share one object; Make adds only the component types
            // the object still lacks.
            Make("Image", typeof(Image), typeof(LvUpSkillAnimation));
        });
        var heroRow = Prefab("upgrade/hero", () =>
        {
            foreach (var t in new[] { "Text", "id", "LExp", "Exp" }) Label(t);
            Make("Image", typeof(Image), typeof(LvUpCharAnimation));
            Wire("btnLvUp", Add<HeroLevelUpButton>("btnLvUp"), "LvUp");
            Wire("btnLvUp10", Add<HeroLevelUpButton>("btnLvUp10"), "LvUp10");
        });
        // The panel root holds UpGradeContent, and the upgrade scene stores this root's transform
        // in UpGradeMenu._prefab.
        var panel = Prefab("upgrade/LvUpContents", () =>
        {
            Make(".", typeof(UpGradeContent));
            Make("ItemUpGrade/Content", typeof(ItemLevelupScrollContoroller));
            var page = Add<itemPageSelectButton>("page");
            // All seven slot buttons sit under page and call the method that shares their name on
            // the one itemPageSelectButton, e.g. page/ListChangeShield calls ListChangeShield.
            foreach (var m in new[] { "ListChangeWeapon", "ListChangeShield", "ListChangeArmor", "ListChangeHelm", "ListChangeGlobe", "ListChangeShoes", "ListChangeAccesory" })
                Wire("page/" + m, page, m);
            // The sort script gets, through its comboBox field, the ComboBox made on its own
            // Sort/ComboBox child.
            Add<ItemUpgradeSort>("Sort").comboBox = Add<ComboBox>("Sort/ComboBox");
            // Return gets an UpGradeMenu of its own, separate from the one the scene puts on
            // Canvas/View/content.
            Wire("Return", Add<UpGradeMenu>("Return"), "PressSkillUpReturnButton");
        });
        Scene("upgrade", () =>
        {
            Make("Canvas", typeof(Canvas));
            Make("tutorial_main", typeof(tutorialButtonShowHide));
            var menu = Add<UpGradeMenu>("Canvas/View/content");
            // The cast throws InvalidCastException unless the panel root's transform is a
            // RectTransform.
            menu._prefab = (RectTransform)panel.transform;
            Wire("Canvas/View/content/Menu/ItemUp", menu, "PressSkillUpButton");
            // Field sets the controller's prefab member by reflection, public or not, so each list
            // gets its row template without a public setter.
            Field(Add<ScrollController>("Canvas/View/content/Menu/Skills"), "prefab", skillRow.transform);
            Field(Add<HeroLevelUpScrollController>("Canvas/View/content/Menu/Heroes"), "prefab", heroRow.transform);
            // Icons adds the six-button menu bar, as most menu scenes here do at the end.
            Icons();
        });
    }

    static void HeroScenes()
    {
        Prefab("Prefab/HeroStatus", () =>
        {
            Make(".", typeof(ViewHeroStatus));
            foreach (var t in new[] { "Level", "Attack", "Defence", "Search", "Hard", "HeroName", "Guild" }) Label(t);
            // Skill labels come in numbered pairs under Skills, SkillName1 with SkillDesc1 up to
            // SkillName3 with SkillDesc3.
            for (int i = 1; i <= 3; i++) { Label("Skills/SkillName" + i); Label("Skills/SkillDesc" + i); }
            Make("1_0", typeof(SpriteAnimation));
            foreach (var slot in new[] { "Weapon", "Head", "Armor", "Shield", "Shoes", "Globe", "Accesory" })
            {
                // Every equipment slot gets its own HeroStatus, and each slot's button calls
                // ChangeWeapon whatever the slot.
                Wire("Equip/" + slot, Add<HeroStatus>("Equip/" + slot), "ChangeWeapon");
                // Each slot also holds a child named 110 with a SpriteRenderer plus the itenName
                // and itemNum labels, names kept exactly as given.
                Make("Equip/" + slot + "/110", typeof(SpriteRenderer));
                Label("Equip/" + slot + "/itenName");
                Label("Equip/" + slot + "/itemNum");
            }
            Wire("Return", Add<HeroStatus>("Return"), "Return");
            var rename = Add<HeroNameChange>("NameChange");
            Wire("NameChange", rename, "btnHeroNameChange_Click");
            // Finishing an edit calls btnHeroNameChange_Finish on the same HeroNameChange whose
            // btnHeroNameChange_Click the NameChange button calls.
            Add<InputField>("InputField").onEndEdit.AddPersistentListener(rename, "btnHeroNameChange_Finish");
            // The input field starts inactive.
            Inactive("InputField");
            var all = Add<equip_all>("EquipAll");
            Wire("EquipAll/Release", all, "PressEquipReleaseButton");
            Wire("EquipAll/Strongest", all, "Equip_Strongest");
        });
        var heroRow = Prefab("hero/row", () =>
        {
            Label("Lv");
            // Wire puts a Button and HeroSelect on ButtonHero, and the next Make only adds an
            // Image beside them, since Make finds the object again by its path in made.
            Wire("ButtonHero", Add<HeroSelect>("ButtonHero"), "_HeroSelect");
            Make("ButtonHero", typeof(Image));
            Label("Pt");
        });
        Scene("hero", () =>
        {
            Make("tutorial_main", typeof(tutorialButtonShowHide));
            Make("Canvas/View/content/Main");
            // The hero list uses hero/row as its template, not the party scene's party/hero row.
            Field(Add<PartyScrollController>("Canvas/View/content/Main/List"), "prefab", heroRow.transform);
            Label("Canvas/View/content/Main/NewHero/Text");
            Wire("Canvas/View/content/Main/NewHero", Add<NewHero>("Canvas/View/content/Main/NewHero"), "addNewHero");
            Wire("Canvas/View/content/Menu/Status", Add<HeroList>("Canvas/View/content/Menu/Status"), "HeroClick");
            // Both scripts go on the content object that already parents Main and Menu.
            Make("Canvas/View/content", typeof(HeroListContent), typeof(HeroListViewSelection));
            Icons();
        });
        Scene("HeroStatus", () =>
        {
            Make("Canvas/View/content");
            Make("HeroStatusScene", typeof(HeroStatusScene));
        });
    }

    static void ItemScenes()
    {
        Prefab("Prefab/Dialog", () =>
        {
            // The dialog component sits on the prefab root itself, since "." resolves to the root
            // during a prefab build.
            var dialog = Add<itemSellDialog>(".");
            Make("Image", typeof(Image));
            foreach (var t in new[] { "sellName", "Text", "itemID", "sellMoney" }) Label(t);
            Wire("OK", dialog, "sellOK");
            Wire("Cancel", dialog, "sellCancel");
        });
        var itemRow = Prefab("item/row", () =>
        {
            var item = Add<Item>(".");
            // Each name is both the child's name and the Item field its Text lands in: "rank"
            // makes child rank and stores its Text in item.rank; a name Item lacks leaves GetField
            // null and SetValue throws.
            foreach (var f in new[] { "ItemNum", "id", "equip", "rank", "sellMoney" }) Field(item, f, Label(f));
            Field(item, "ItemName", Label("Text"));
            // Wire returns the Button, so the field holds the button whose click calls Equip.
            Field(item, "btn", Wire("btn", Add<ItemEquip>("btn"), "Equip"));
            Field(item, "btnSell", Wire("btnSell", Add<ItemEquip>("btnSell"), "ItemSell"));
            Field(item, "uiBackground", Add<Image>("bg"));
            Field(item, "uiIcon", Add<Image>("icon"));
            Field(item, "EquipHero", Add<Image>("EquipHero"));
            Field(item, "tglSell", Add<Toggle>("ToggleSell"));
            // The tag goes on the object that already holds the Toggle stored in tglSell.
            Make("ToggleSell").tag = "ItemListSellToggle";
        });
        Scene("ItemList", () =>
        {
            Make("Canvas", typeof(Canvas));
            Label("Canvas/Debug");
            Label("Canvas/Debug1");
            var page = Add<itemPageSelectButton>("Canvas/Panel/page");
            foreach (var m in new[] { "selectWeapon", "selectShield", "selectArmor", "selectHelm", "selectGlobe", "selectShoes", "selectAccesory" })
                Wire("Canvas/Panel/page/" + m, page, m);
            Wire("Canvas/btnReturn", Add<itemListReturnButton>("Canvas/btnReturn"), "Return");
            Wire("Canvas/Panel/btnSell_All", Add<ItemEquip>("Canvas/Panel/btnSell_All"), "sell_All");
            var scroll = Add<InfiniteScroll>("Canvas/Panel/Panel/Scroll Content");
            // The ScrollRect sits on the parent Panel and scrolls the InfiniteScroll's object; the
            // cast needs that transform to be a RectTransform.
            Add<ScrollRect>("Canvas/Panel/Panel").content = (RectTransform)scroll.transform;
            Field(scroll, "itemPrototype", itemRow.transform);
            // ItemControllerLimited shares Scroll Content with the InfiniteScroll.
            Make("Canvas/Panel/Panel/Scroll Content", typeof(ItemControllerLimited));
            Add<TestComboBox>("Canvas/Sort").comboBox = Add<ComboBox>("Canvas/Sort/ComboBox");
            Make("ItemList", typeof(ItemList));
        });
    }

    static void EtcScenes()
    {
        // The medal root gets an Image and a 40 by 40 box collider.
        Prefab("Prefab/medal", () => { Make(".", typeof(Image)); Add<BoxCollider2D>(".").size = new Vector2(40, 40); });
        Scene("achievement", () =>
        {
            Make("Canvas/List");
            Label("Canvas/TextNum");
            Label("Canvas/Panel/Text");
            Make("achievment_list", typeof(achievment_list));
            Make("MedalDescription", typeof(MedalDescription));
            Make("returnbutton_etc", typeof(returnbutton_etc));
            Icons();
        });
        Scene("help", () =>
        {
            // Twelve help entries, numbered 0 to 11 in their paths, each with a panel 300 wide and
            // 0 high and a button on its own help component calling HelpTest.
            for (int i = 0; i < 12; i++)
            {
                Make("Canvas/Content/" + i, typeof(LayoutElement));
                ((RectTransform)Make("Canvas/Content/" + i + "/Panel").transform).sizeDelta = new Vector2(300, 0);
                Wire("Canvas/Content/" + i + "/Button", Add<help>("Canvas/Content/" + i + "/Button"), "HelpTest");
            }
            Make("returnbutton_etc", typeof(returnbutton_etc));
            Icons();
        });
        Scene("library", () =>
        {
            var library = Add<enemyLibrary>("enemyLibrary");
            var slider = Add<Slider>("Canvas/GameObject/Slider");
            slider.minValue = 1;
            // The monster slider runs from 1 to 561, the same range as the main scene's dungeon
            // slider.
            slider.maxValue = 561;
            Make("Canvas/GameObject/Image", typeof(Image));
            foreach (var t in new[] { "monID", "monHP", "monDOWN", "monGold", "monExp", "monRank" }) Label("Canvas/GameObject/" + t);
            Wire("Canvas/GameObject/Left", library, "monChangeL");
            Wire("Canvas/GameObject/Right", library, "monChangeR");
            Make("returnbutton_etc", typeof(returnbutton_etc));
            Icons();
        });
        Scene("option", () =>
        {
            // Each entry is "ObjectName:Method": "BGM:BGMon" splits into BGM and BGMon, makes
            // Canvas/BGM with a Toggle and its own options, and sends its value changes to BGMon
            // on that options.
            foreach (var t in new[] { "BGM:BGMon", "SE:SEon", "PUSH:PushOn", "SPATTTACK:spOn" })
            {
                var parts = t.Split(':');
                var toggle = Make("Canvas/" + parts[0], typeof(Toggle), typeof(options));
                toggle.GetComponent<Toggle>().onValueChanged.AddPersistentListener(toggle.GetComponent<options>(), parts[1]);
            }
            Label("startdate");
            Make("option", typeof(option));
            Make("returnbutton_etc", typeof(returnbutton_etc));
            Icons();
        });
        Scene("ETC", () =>
        {
            var menu = Add<ETCMenu>("ETCMenu");
            // Each button is named after the ETCMenu method it calls, all on the one ETCMenu
            // object.
            foreach (var m in new[] { "ETC_ItemList", "Achievement", "Help", "Library", "OPTION", "btnReset" })
                Wire("ETCMenu/" + m, menu, m);
            // ETC also gets the shared three-button dialog.
            Dialog();
            Icons();
        });
    }

    static void QuestScenes()
    {
        Prefab("Prefab/QuestMoveHero", () => Make(".", typeof(Image), typeof(QuestCharAmination)));
        Prefab("Prefab/AnimHero", () => Make(".", typeof(SpriteAnimation)));
        var questRow = Prefab("quest/row", () =>
        {
            foreach (var t in new[] { "QuestNum", "QuestTitle", "QuestTime", "RetuenDate", "QuestRANK", "QuestAction" }) Label(t);
            // HeroArray is an empty child with no components.
            Make("HeroArray");
            // The whole row is the button: "." is the row root, which gets both QuestMenu and the
            // Button calling QuestMenu1.
            Wire(".", Add<QuestMenu>("."), "QuestMenu1");
        });
        Scene("quest", () =>
        {
            Make("QuestMenuBase", typeof(QuestMenuBase));
            Label("Canvas/Text");
            Field(Add<QuestScrollController>("Canvas/ScrollView/Content"), "prefab", questRow.transform);
            Icons();
        });
        Scene("QuestConfirm", () =>
        {
            Make("Canvas/PartyFrame/Heros");
            Label("Canvas/returnSec");
            Label("Canvas/Time");
            Make("QuestConfirm", typeof(QuestConfirm));
            // These labels sit under the QuestConfirm object made just above, not under Canvas.
            foreach (var t in new[] { "Atk", "Def", "Sch" }) Label("QuestConfirm/" + t);
            // The Go button carries a test component and calls its questTest.
            Wire("Canvas/Go", Add<test>("Canvas/Go"), "questTest");
            Icons();
        });
        // The letter template is a root holding just a Text.
        var letter = Prefab("quest/letter", () => Label("."));
        var itemRow = Prefab("quest/item", () =>
        {
            var got = Add<QuestGetItem>(".");
            Field(got, "ItemName", Label("ItemName"));
            Field(got, "ItemNum", Label("ItemNum"));
            Field(got, "id", Label("id"));
            Field(got, "uiIcon", Add<Image>("Icon"));
        });
        Scene("QuestComplite", () =>
        {
            foreach (var t in new[] { "Gold", "Exp", "item" }) Label("Canvas/Panel/" + t);
            Make("Canvas/QuestMes");
            Make("Canvas/failure");
            Make("Canvas/Heros");
            // QuestComplete gets the letter template and QuestGetItemContoller the item row, both
            // through RectTransform casts that throw if the roots have plain Transforms.
            Add<QuestComplete>("QuestComplete").compText = (RectTransform)letter.transform;
            Add<QuestGetItemContoller>("Canvas/Panel/Panel/Scroll Content").p = (RectTransform)itemRow.transform;
            Wire("Canvas/Return", Add<QuestCompleteReturnButton>("Canvas/Return"), "ReturnQuest");
            Icons();
        });
    }
}
