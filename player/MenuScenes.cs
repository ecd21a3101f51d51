// The scenes reached through the menu icons, built as their scripts look them up.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    static partial void MoreScenes()
    {
        QuestScenes();
    }

    static void QuestScenes()
    {
        Prefab("Prefab/QuestMoveHero", () => Make(".", typeof(Image), typeof(QuestCharAmination)));
        Prefab("Prefab/AnimHero", () => Make(".", typeof(SpriteAnimation)));
        var questRow = Prefab("quest/row", () =>
        {
            foreach (var t in new[] { "QuestNum", "QuestTitle", "QuestTime", "RetuenDate", "QuestRANK", "QuestAction" }) Label(t);
            Make("HeroArray");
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
            foreach (var t in new[] { "Atk", "Def", "Sch" }) Label("QuestConfirm/" + t);
            Wire("Canvas/Go", Add<test>("Canvas/Go"), "questTest");
            Icons();
        });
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
            Add<QuestComplete>("QuestComplete").compText = (RectTransform)letter.transform;
            Add<QuestGetItemContoller>("Canvas/Panel/Panel/Scroll Content").p = (RectTransform)itemRow.transform;
            Wire("Canvas/Return", Add<QuestCompleteReturnButton>("Canvas/Return"), "ReturnQuest");
            Icons();
        });
    }
}
