/*
 * Builds views from prefabs and reuses them. Each view is built once, bound and hidden, then kept
 * in a list for its type. Opening a type reactivates the first hidden view in that list, and
 * builds a new one only when none is hidden. BaseView.Destroy with recycle only hides a view, so
 * it stays in the list and is opened again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager
{
    /// <summary>
    /// Every view made, per type; the inactive ones are closed and free to open again.
    /// </summary>
    private readonly Dictionary<UI_Type_Enum, List<BaseView>> views = new Dictionary<UI_Type_Enum, List<BaseView>>();
    private UIData uiData;

    public UIData UIData => uiData ??= new UIData();

    public BaseView PreCreateView(UI_Type_Enum type)
    {
        // Substring(2) drops the E_ prefix, so E_Lottery loads UI/LotteryView; the enum value is
        // passed as the loader id.
        BaseView view = Object.Instantiate(Resources.Load<GameObject>("UI/" + type.ToString().Substring(2) + "View")).GetComponent<BaseView>();
        view.OnPreCreateView((int)type);
        if (!views.ContainsKey(type))
            views[type] = new List<BaseView>();
        views[type].Add(view);
        return view;
    }

    public BaseView CreateView(UI_Type_Enum type)
    {
        BaseView view = views.GetValueOrDefault(type)?.Find(closed => !closed.gameObject.activeSelf) ?? PreCreateView(type);
        view.Open();
        return view;
    }

    public T CreateView<T>(UI_Type_Enum type) where T : BaseView
    {
        return (T)CreateView(type);
    }
}
