// The scenes and prefabs, built as the scripts look them up: each object gets only the
// components and fields that a script reads, and each button the script method it is wired to.
// Objects a player taps get a 2D collider at a place of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Objects built so far, keyed by slash path from the current root, e.g. "/Canvas/View"; Make
    /// reads and fills it, and each scene or prefab build clears it first.
    /// </summary>
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
    /// <summary>
    /// Root of the prefab being built, or null while a scene builds; Make starts its walk here, so
    /// in a scene the first path part is made with no parent.
    /// </summary>
    static GameObject prefabRoot;

    /// <summary>
    /// Only stores the builder; whenever the stored action runs it clears made, adds a camera and
    /// an EventSystem, then runs build, so every scene gets both.
    /// </summary>
    static void Scene(string name, Action build)
    {
        Engine.RegisterScene(name, () =>
        {
            // Clearing first keeps paths from an earlier build from resolving to objects of
            // another scene or prefab.
            made.Clear();
            Make("Main Camera", typeof(Camera));
            Make("EventSystem", typeof(EventSystem));
            build();
        });
    }

    static GameObject Prefab(string path, Action build)
    {
        // Returns the GameObject RegisterPrefab gives back, which scenes hand on as row templates
        // through its transform.
        return Engine.RegisterPrefab(path, root =>
        {
            // prefabRoot is set only while build runs, so "." and relative paths resolve under
            // this root, and reset after so scene builds start with no parent.
            prefabRoot = root;
            made.Clear();
            build();
            prefabRoot = null;
        });
    }

    /// <summary>Finds or makes the object at path ("." is the prefab's root) with the components.</summary>
    static GameObject Make(string path, params Type[] components)
    {
        GameObject go = prefabRoot;
        if (path != ".")
        {
            string key = "";
            // Walks the path one name at a time, growing the key: "Canvas/View/content" checks
            // /Canvas, /Canvas/View, /Canvas/View/content, reusing each one found and making the
            // rest, so a deeper path later attaches to the same objects.
            foreach (var part in path.Split('/'))
            {
                key += "/" + part;
                if (!made.TryGetValue(key, out var next))
                {
                    next = new GameObject(part);
                    // New objects are parented without keeping world position; at a scene's top
                    // level go is null and the object stays a root.
                    if (go != null) next.transform.SetParent(go.transform, false);
                    made[key] = next;
                }
                go = next;
            }
        }
        // A component is added only when the object lacks one of that type, so repeating Make or
        // Add on a path keeps the existing component.
        foreach (var t in components)
            if (go.GetComponent(t) == null) go.AddComponent(t);
        return go;
    }

    static T Add<T>(string path) where T : Component
    {
        // Returns the component of type T on the object, existing or just added.
        return Make(path, typeof(T)).GetComponent<T>();
    }

    static Text Label(string path, string text = "")
    {
        var t = Add<Text>(path);
        // Every label starts with the given text, empty unless the caller passes one.
        t.text = text;
        return t;
    }

    static GameObject At(string path, float x, float y, params Type[] components)
    {
        var go = Make(path, components);
        // The position is local, relative to the parent Make chose.
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>An object the player taps: a collider of the given size at a local position.</summary>
    static GameObject Hit(string path, float x, float y, float size = 40)
    {
        var go = At(path, x, y);
        // The collider is square, size by size: the default 40 gives 40 by 40, and the title
        // background asks for 400.
        Add<BoxCollider2D>(path).size = new Vector2(size, size);
        return go;
    }

    static Button Wire(string path, Component target, string method, object argument = null)
    {
        // Each call appends one more persistent listener, so wiring a path twice makes its click
        // call two methods; the Button is returned so Field can store it.
        var b = Add<Button>(path);
        b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    /// <summary>
    /// The object stays in made, so children can still be added under it after it is hidden.
    /// </summary>
    static void Inactive(string path) { Make(path).SetActive(false); }

    static Sprite Art(string path) { return Resources.Load<Sprite>(path); }

    /// <summary>A one-shot effect animation of a few blank frames.</summary>
    static void Effect(string path, int frames, float interval, bool loop)
    {
        var anim = Add<SpriteAnimation>(path);
        // Asks Resources for one sprite per index 0 to frames-1 under sprite/effect/, named by
        // path and index; a sprite that isn't found leaves a null in the list.
        anim.clips = Enumerable.Range(0, frames).Select(i => Art("sprite/effect/" + path + "_" + i)).ToList();
        anim.interval = interval;
        anim.isLoop = loop;
    }

    static void Field(Component c, string name, object value)
    {
        // Looks up an instance field, public or not; properties and private fields of base types
        // aren't found, and a missing name leaves f null so SetValue throws
        // NullReferenceException.
        var f = c.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        f.SetValue(c, value);
    }

    public static void Register()
    {
        // Prefabs register first, then the scenes: Loading, title, main, party, then the menu
        // scenes.
        Prefabs();
        Scene("Loading", () =>
        {
            Make("FadeManager", typeof(FadeManager));
            Make("AudioManager", typeof(AudioManager));
            Label("Canvas/Text");
            Make("Loading", typeof(Loading));
        });
        Scene("title", () =>
        {
            Label("Canvas/textVersion");
            Hit("bg", 0, 0, 400);
            Make("title", typeof(title));
        });
        MainScene();
        PartyScene();
        MoreScenes();
    }

    /// <summary>
    /// Its body is in the menu scenes' part of this class; without a body the call in Register
    /// would be removed.
    /// </summary>
    static partial void MoreScenes();

    static void Prefabs()
    {
        Prefab("Prefab/MoveHeros", () => Make(".", typeof(HeroMoving)));
        Prefab("Prefab/MoveHero", () => Make(".", typeof(Heros), typeof(MoveHero), typeof(SpriteAnimation)));
        // The three attack effects are five-frame, non-looping animations at 0.1 seconds a frame.
        Prefab("Prefab/HeroAttack_Normal", () => Effect(".", 5, 0.1f, false));
        Prefab("Prefab/HeroAttack_SP", () => Effect(".", 5, 0.1f, false));
        Prefab("Prefab/EnemyAttack", () => Effect(".", 5, 0.1f, false));
        Prefab("Prefab/getText", () => Make(".", typeof(Text), typeof(GetExpText)));
        Prefab("Prefab/DeadText", () => Make(".", typeof(Text)));
        // Rare gets a looping two-frame animation plus RareKira on the same root.
        Prefab("Prefab/Rare", () => { Effect(".", 2, 0.1f, true); Make(".", typeof(RareKira)); });
        Prefab("Prefab/chest", () =>
        {
            Make(".", typeof(chest), typeof(SpriteRenderer), typeof(TweenAlphaSpriteSP));
            // The item child fades from alpha 0 to 1 over 0.3 seconds with its own tween, apart
            // from the root's.
            var fadeIn = Add<TweenAlphaSpriteSP>("item");
            fadeIn.fromAlpha = 0;
            fadeIn.toAlpha = 1;
            fadeIn.duration = 0.3f;
            Add<SpriteRenderer>("item");
        });
        Prefab("Prefab/CutIn", () =>
        {
            Make(".", typeof(CutIn));
            Add<SpriteRenderer>("bg1").sprite = Art("sprite/game/cutin_bg");
            Add<SpriteRenderer>("bg2").sprite = Art("sprite/game/cutin_bg");
            Make("CutInHero", typeof(Heros), typeof(SpriteAnimation));
            Make("TCanvas/Text", typeof(Text), typeof(fade));
        });
        Prefab("Prefab/Lock", () =>
        {
            Make(".", typeof(NewFloor), typeof(Image), typeof(TweenAlphaSprite));
            // Lock's collider is 100 by 100 on its root.
            Add<BoxCollider2D>(".").size = new Vector2(100, 100);
            Label("TextFloor");
            Label("TextGold");
            Label("Gold");
        });
        Prefab("Prefab/Event", () => { Make(".", typeof(Event)); Make("Enemy", typeof(Image)); });
        Prefab("Prefab/MsgWindow", () => { Add<BoxCollider2D>(".").size = new Vector2(100, 100); Label("Text"); });
        Prefab("Prefab/MsgPanel", () => { Make(".", typeof(PartyMsgPanel)); Label("Text"); });
        Prefab("Prefab/msgCanvas", () =>
        {
            Make(".", typeof(Canvas), typeof(achievement));
            Make("MsgPanel", typeof(PartyMsgPanel));
            Label("MsgPanel/Text");
        });
        Prefab("Prefab/ExpText", () => Make(".", typeof(Text), typeof(AddExpText)));
        Prefab("Prefab/sword", () => Make(".", typeof(SpriteRenderer), typeof(TrainSword)));
        Prefab("Prefab/emote", () => Make(".", typeof(SpriteRenderer)));
        Prefab("Prefab/effect_up", () => Make(".", typeof(SpriteRenderer)));
        // Seven tutorial images, tutorial_1 to tutorial_7.
        for (int i = 1; i <= 7; i++) Prefab("Prefab/tutorial/tutorial_" + i, () => Make(".", typeof(Image)));
        Prefab("Prefab/PAnimHero", () =>
        {
            Make(".", typeof(SpriteAnimation), typeof(PartyHeroOut));
            // PAnimHero's collider is half a unit square, far smaller than Hit's default of 40.
            Add<BoxCollider2D>(".").size = new Vector2(0.5f, 0.5f);
            // Pup gets the effect_up template's transform, read through Effect_up while this
            // prefab builds.
            Add<PartyHeroOut>(".").Pup = Effect_up;
        });
    }

    /// <summary>
    /// Loads Prefab/effect_up anew on each read; a null load makes .transform throw, and a
    /// transform that isn't a RectTransform makes the cast throw.
    /// </summary>
    static RectTransform Effect_up { get { return (RectTransform)((GameObject)Resources.Load("Prefab/effect_up")).transform; } }

    static void Icons(string path = "MenuIcons")
    {
        // MenuIcons goes on path, MenuIcons by default, and its six children each call the
        // matching Menu_ method, Home through Etc.
        var icons = Add<MenuIcons>(path);
        Wire(path + "/Home", icons, "Menu_Home");
        Wire(path + "/Quest", icons, "Menu_Quest");
        Wire(path + "/Hero", icons, "Menu_Hero");
        Wire(path + "/Party", icons, "Menu_Party");
        Wire(path + "/Skill", icons, "Menu_Skill");
        Wire(path + "/Etc", icons, "Menu_Etc");
    }

    static void Dialog()
    {
        var dialog = Add<DialogManager>("DialogManager");
        Label("DialogManager/Dialog/Message");
        for (int i = 1; i <= 3; i++)
        {
            Label("DialogManager/Dialog/Button" + i + "/Text");
            // Each button passes its number to OnButton, e.g. Button2 calls OnButton with 2.
            Wire("DialogManager/Dialog/Button" + i, dialog, "OnButton", i);
        }
        // The dialog panel starts inactive, with its message and buttons already made under it.
        Inactive("DialogManager/Dialog");
    }

    static void MainScene()
    {
        Scene("main", () =>
        {
            // Canvas sits at x 2000 and Train at x 4000, apart from BattleCanvas's tap targets at
            // x ±152.
            Make("Canvas", typeof(Canvas)).transform.position = new Vector3(2000, 0);
            Label("Canvas/Text");
            const string battle = "BattleCanvas/BattleScroll/content/0";
            Make("BattleCanvas", typeof(Canvas));
            Make(battle, typeof(Image), typeof(battle));
            foreach (var t in new[] { "Text", "enemyHP", "enemyAtk", "HeroAtk", "HeroDef", "HeroSch", "BOSS", "TapPower" })
                Label(battle + "/" + t);
            // The battle slider gets a maximum of 100; the two bar sliders keep their defaults.
            Add<Slider>(battle + "/Slider").maxValue = 100;
            Add<Slider>(battle + "/hp_bar_h");
            Add<Slider>(battle + "/hp_bar_e");
            At(battle + "/Enemy", 0, 0, typeof(Image), typeof(SpriteRenderer), typeof(TweenAlphaSprite), typeof(enemy));
            // Each dungeon button is a 40-square tap target with its own dungeonChange, UP calling
            // DungeonUP and DOWN calling DungeonDOWN.
            var up = Hit("BattleCanvas/DungeonChangeUP", 152, 172.6f).AddComponent<dungeonChange>();
            Wire("BattleCanvas/DungeonChangeUP", up, "DungeonUP");
            var down = Hit("BattleCanvas/DungeonChangeDOWN", -152, 172.6f).AddComponent<dungeonChange>();
            Wire("BattleCanvas/DungeonChangeDOWN", down, "DungeonDOWN");
            var slider = Add<Slider>("Canvas/Slider_dungeon");
            slider.minValue = 1;
            slider.maxValue = 561;
            slider.value = 1;
            // The value is set to 1 before the listener is attached, so setup never calls
            // Slider_Change; later changes go to the UP button's dungeonChange.
            slider.onValueChanged.AddPersistentListener(up, "Slider_Change");

            Make("Score", typeof(Score));
            Label("Score/txtGold");
            Label("Score/txtExp");
            Make("powerguage", typeof(powerguage));
            At("Train", 4000, 0);
            At("Train/TrainHero", -25, -65, typeof(Heros), typeof(SpriteAnimation));
            At("Train/dummy", 25, -65, typeof(SpriteRenderer));
            // Train's tap target is a 100-square collider at local (0, 100), which under the root
            // Train is world (4000, 100).
            Hit("Train/bg3", 0, 100, 100);
            Make("Train", typeof(Train));
            var change = Add<TrainChange>("TrainChange");
            Wire("TrainChange/Left", change, "ChangeTrainHeroL");
            Wire("TrainChange/Right", change, "ChangeTrainHeroR");
            Icons();
            Make("destroy", typeof(destroy));
            // Main also gets the shared three-button dialog.
            Dialog();
            var ads = Add<UnityAdsScript>("Ads");
            Wire("Ads", ads, "ShowAds");
            Make("tutorial_main", typeof(tutorialButtonShowHide));
            Wire("tutorial_main/Button", Add<test>("tutorial_main/Button"), "tutorial");
            TestPanel();
            Make("Main", typeof(Main));
        });
    }

    /// <summary>The debug panel: a button for each of test's handlers, and its auto-exp toggle.</summary>
    static void TestPanel()
    {
        var test = Add<test>("test");
        foreach (var m in new[] { "EventTest", "EventEnd", "LenTest", "PartyMsgTest", "deleteParty", "deleteDataBase", "toLoading",
            "EnemyHpMinus", "EnemyHPZero", "NewEnemy", "actest", "ac1test", "spatktest", "testTime", "HeroAchivTest" })
            Wire("test/" + m, test, m);
        // The auto-exp toggle carries a second test component of its own, and its value changes
        // call AutoE on that one, not on the panel's.
        var toggle = Make("test/AutoE", typeof(Toggle), typeof(test));
        toggle.GetComponent<Toggle>().onValueChanged.AddPersistentListener(toggle.GetComponent<test>(), "AutoE");
    }

    static void PartyScene()
    {
        var frame = Prefab("party/frame", () =>
        {
            // Heros sits 100 below the frame root.
            At("Heros", 0, -100);
            Label("MSG");
            Label("PartyName");
            Label("PartyStyle");
            var rename = Add<PartyNameChange>("Button");
            Wire("Button", rename, "BeginPartyNameChange");
            // Ending an edit calls EndPartyNameChange on the same PartyNameChange whose
            // BeginPartyNameChange the Button calls; the field starts hidden.
            Add<InputField>("InputField").onEndEdit.AddPersistentListener(rename, "EndPartyNameChange");
            Inactive("InputField");
        });
        var row = Prefab("party/hero", () =>
        {
            Label("Lv");
            Make("ButtonHero", typeof(Image));
            // Each party hero row carries PartyHero on ButtonHero with the effect_up template.
            Add<PartyHero>("ButtonHero").Pup = Effect_up;
            Label("Pt");
        });
        Scene("party", () =>
        {
            // Two canvases: Canvas holds the party frames and Canvas 1 the hero rows, each
            // controller getting its template by reflection.
            Field(Add<PartyFrameController>("Canvas/ScrollView/content"), "prefab", frame.transform);
            Field(Add<PartyScrollController>("Canvas 1/ScrollView/Content"), "prefab", row.transform);
            Make("Canvas 1/HeroDesc", typeof(Image));
            Label("Canvas 1/HeroDesc/Text");
            // The object is named PartyCndButton while its button child is condition.
            var cond = Add<PartyCondButton>("PartyCndButton");
            Wire("PartyCndButton/condition", cond, "condition");
            Make("tutorial_main/PartyDescription");
            Make("tutorial_main", typeof(tutorialButtonShowHide));
            Make("PanelCanvas", typeof(Canvas));
            Icons();
            var move = Add<PartyFrameMove>("Party");
            Wire("Party/Left", move, "PartyFrameMoveL");
            Wire("Party/Right", move, "PartyFrameMoveR");
            // Party holds both PartyFrameMove, whose Left and Right buttons call PartyFrameMoveL
            // and PartyFrameMoveR, and Party with the effect_up template.
            Add<Party>("Party").Pup = Effect_up;
        });
    }
}
