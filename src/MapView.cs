/*
 * Hosts the scrolling level map. The first OnInit after OnPreCreateView builds one MapItemView per
 * MapDatas entry inside the scroll content. Later opens refresh only the previous and current
 * nodes, and only when DataManager.RefreshMapView is set. Every open scrolls to the current level,
 * and Update moves the background material's _Y with the content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapView : BaseView
{
    private ScrollRect scroll;
    private Button closebtn;
    private Material bg;

    private List<MapItemView> mapItemViews = new List<MapItemView>();

    private bool requireRefreshUI;

    private void Awake()
    {
        scroll = this.GetChildComponent<ScrollRect>("root", true);

        closebtn = this.GetChildComponent<Button>("closebtn", true);
        closebtn.onClick.AddListener(() =>
        {
            Destroy(true, true);
            Singleton<UINotify>.Get().SendNotification(UIEvent.UpdateRedPoint);
        });

        bg = this.GetChildComponent<Image>("bg", true).material;
    }

    private void Update()
    {
        // The background moves with the content at 1/1000 of its scroll offset, with the sign
        // flipped.
        bg.SetFloat("_Y", -scroll.content.anchoredPosition.y / 1000);
    }

    protected override void ViewBind()
    {
        base.ViewBind();

        RegisterAction(typeof(MapViewAction).Name);
    }

    public override void OnPreCreateView(int loaderId)
    {
        // 需要刷新整个视图
        requireRefreshUI = true;

        base.OnPreCreateView(loaderId);
    }

    protected override void OnInit()
    {
        // Nodes are rebuilt only once per pre-creation, so later opens reuse the same list.
        if (requireRefreshUI)
        {
            requireRefreshUI = false;

            for (int i = 0; i < Singleton<DataManager>.Get().MapDatas.Length; i++)
            {
                MapItemView mapItemView = Singleton<UIManager>.Get().CreateView<MapItemView>(UI_Type_Enum.E_MapItem);

                MyTools.AddChild_ClearAll(mapItemView.transform, scroll.content, true);

                mapItemView.InitUI(i);

                mapItemViews.Add(mapItemView);
            }
        }

        if (Singleton<DataManager>.Get().RefreshMapView)
        {
            Singleton<DataManager>.Get().RefreshMapView = false;

            // The node just passed and the new current node change state, so MapIndex must be at
            // least 1 when this flag is set.
            mapItemViews[Singleton<DataManager>.Get().MapIndex - 1].UpdateUI();
            mapItemViews[Singleton<DataManager>.Get().MapIndex].UpdateUI();
        }

        // For example, MapIndex 10 gives 37600 - 5000 = 32600; from 145 on, the offset is fixed at
        // -34912.
        scroll.content.anchoredPosition = Singleton<DataManager>.Get().MapIndex >= 145 ? Vector3.up * -34912 : Vector3.up * (37600 - Singleton<DataManager>.Get().MapIndex * 500);

        // Scrolling is enabled while the view is open; OnClose disables it again.
        scroll.enabled = true;


        if (Singleton<DataManager>.Get().GuideIndex == 20)
        {
            Singleton<UINotify>.Get().SendNotification(UIEvent.CloseGuide);
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        scroll.enabled = false;
    }

    public void OnGuideNotifycation()
    {
        // Guide step 15 presses the first node, and step 19 closes this view.
        switch (Singleton<DataManager>.Get().GuideIndex)
        {
            case 15:
                mapItemViews[0].Select();
                break;
            case 19:
                Destroy(true, true);
                break;
        }
    }
}
