/// <summary>
/// LotteryView's answers to UINotify events, while the view is open.
/// </summary>
public class LotteryViewAction
{
    public LotteryViewAction(LotteryView view)
    {
        Singleton<UINotify>.Get().AddListener(UIEvent.CloseView, args =>
        {
            if (view.gameObject.activeSelf)
                view.Destroy(true, true);
        });
    }
}
