/// <summary>
/// MapView's answers to UINotify events, while the view is open.
/// </summary>
public class MapViewAction
{
    public MapViewAction(MapView view)
    {
        Singleton<UINotify>.Get().AddListener(UIEvent.CloseView, args =>
        {
            if (view.gameObject.activeSelf)
                view.Destroy(true, true);
        });
        Singleton<UINotify>.Get().AddListener(UIEvent.GuideNotifycation, args =>
        {
            if (view.gameObject.activeSelf)
                view.OnGuideNotifycation();
        });
    }
}
