/// <summary>
/// One level, a row of Data/Map.csv; card ids are 1-based, 0 = none.
/// </summary>
public class MapData
{
    public string Name;
    public int CardId;
    public int CardCount;
    public int RewardCardId;
}
