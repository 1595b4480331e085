/*
 * Tests of the map screen through the shared GameTest helpers: each test sets Data fields, opens
 * MapView, then checks children found by path or fires clicks and notifications. The first checks
 * the built level list and that selecting a level fills GameManager's enemy fields and opens
 * PrepareView. The second checks item states around Data.MapIndex and reuse after a refresh. The
 * third checks behaviour driven by Data.GuideIndex.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Child order under root/content follows level order, as the name check against MapDatas[2]
    /// relies on.
    /// </summary>
    static Transform Item(MapView map, int index) => map.transform.Find("root/content").GetChild(index);

    [Fact]
    public void OpeningBuildsTheLevelsAndTheCurrentOneStartsItsBattle()
    {
        MapView map = Open<MapView>(UI_Type_Enum.E_Map);
        Assert.Equal(150, map.transform.Find("root/content").childCount);
        Assert.Equal(new Vector3(-200, -36250), Item(map, 2).localPosition);
        Assert.Equal(Data.MapDatas[2].Name, Get<Text>(Item(map, 2), "name").text);
        PlayerLoop.RunFrame();
        // The third argument compares to three decimal places.
        Assert.Equal(-37.6f, Get<Image>(map, "bg").material.GetFloat("_Y"), 3);

        Click(Item(map, 0), "selectbtn");
        GameManager game = SingletonMonoBehaviour<GameManager>.Get();
        // Four fields in one tuple: name and card come from level 0's data, with expected power
        // 100 and reward 50.
        Assert.Equal((Data.MapDatas[0].Name, Data.MapDatas[0].CardId, 100, 50), (game.EnemyName, game.EnemyCardId, game.EnemyPower, game.EnemyReward));
        Assert.True(IsOpen("PrepareView") && !map.gameObject.activeSelf);
    }

    [Fact]
    public void ItemsShowTheirStateAroundMapIndexAndRefreshAfterAClearedLevel()
    {
        Data.MapIndex = 144;
        MapView map = Open<MapView>(UI_Type_Enum.E_Map);
        Transform[] items = { Item(map, 143), Item(map, 144), Item(map, 145) };
        string[] parts = { "pass", "select", "lock" };
        // Single fails the test if an item shows none or several of the three parts.
        Assert.Equal(parts, items.Select(item => parts.Single(part => Shows(item, part))));
        Assert.Equal(new[] { UIConstants.Color_Map_Pass, UIConstants.Color_Map_Current, UIConstants.Color_Map_Lock }, items.Select(item => Get<Text>(item, "num").color));
        Assert.Equal(new[] { false, true, false }, items.Select(item => Get<Button>(item, "selectbtn").interactable));
        Assert.Same(Singleton<UIManager>.Get().UIData.Mat_UI_DisableState, Get<Image>(items[2], "selectbtn").material);
        Assert.Equal("S卡", Get<Text>(Item(map, 139), "reward/quality").text);

        map.Destroy(true, true);
        Data.MapIndex = 145;
        Data.RefreshMapView = true;
        Open<MapView>(UI_Type_Enum.E_Map);
        // Assert.Same expects the refreshed screen to reuse item objects rather than rebuild them.
        Assert.Same(items[0], Item(map, 143));
        Assert.True(Shows(items[1], "pass") && Get<Button>(items[2], "selectbtn").interactable);
        Assert.Equal(-34912, Get<RectTransform>(map, "root/content").anchoredPosition.y);
    }

    [Fact]
    public void GuideStepsAndTheCloseButton()
    {
        // guideClosed collects CloseGuide notifications, so Count shows how many were sent.
        var guideClosed = Sent(UIEvent.CloseGuide);
        Data.GuideIndex = 20;
        MapView map = Open<MapView>(UI_Type_Enum.E_Map);
        Click(map, "closebtn");
        Assert.Equal((1, false), (guideClosed.Count, Get<ScrollRect>(map, "root").enabled));

        Data.GuideIndex = 15;
        Open<MapView>(UI_Type_Enum.E_Map);
        Singleton<UINotify>.Get().SendNotification(UIEvent.GuideNotifycation);
        Assert.True(IsOpen("PrepareView") && !map.gameObject.activeSelf);

        // At step 19 only the map's hiding is checked.
        Data.GuideIndex = 19;
        Open<MapView>(UI_Type_Enum.E_Map);
        Singleton<UINotify>.Get().SendNotification(UIEvent.GuideNotifycation);
        Assert.False(map.gameObject.activeSelf);
    }
}
