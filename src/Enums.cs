/// <summary>
/// Keys the rest of the game passes around: a view type names its prefab in UIManager (E_Lottery
/// loads UI/LotteryView), a sound type names its clip in SoundManager, and UIEvent values key
/// UINotify's listeners.
/// </summary>
public enum UI_Type_Enum
{
    E_Battle,
    E_CardItem,
    E_CardInventory,
    E_CardPackage,
    E_DailyReward,
    E_Game,
    E_Lottery,
    E_MapItem,
    E_Map,
    E_Menu,
    E_OpenPackage,
    E_Prepare,
    E_SignIn,
    E_Store,
    E_TimeLimitedGift,
    E_TimeLimitedPackage,
}

public enum Audio_Type_Enum
{
    Audio_Type_Click,
}

public enum GameMode
{
    GameMode_Map,
}

public enum UIEvent
{
    UpdateRedPoint,
    UpdateCoin,
    UpdateCard,
    OpenPackage,
    CloseView,
    CloseGuide,
    GuideNotifycation,
}
