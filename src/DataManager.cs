using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's state, in memory, and the game's data.
/// </summary>
public class DataManager
{
    /// <summary>
    /// Card qualities, weakest first; package k holds the cards of qualities[k].
    /// </summary>
    private static readonly string[] qualities = { "C", "B", "A", "S" };
    private const int packageSize = 3;

    public int Coin;
    public int MapIndex;
    public int GuideIndex;
    public bool RefreshMapView;
    /// <summary>
    /// Day of the year of the last reset of the draws.
    /// </summary>
    public int LotteryTime;
    public int LotteryTimes;
    public bool FreeLottery;
    public Dictionary<int, int> Cards = new Dictionary<int, int>();

    /// <summary>
    /// Ascending cumulative chances of the wheel's eight slots.
    /// </summary>
    public float[] LotteryRatio = { 0.05f, 0.1f, 0.2f, 0.45f, 0.6f, 0.75f, 0.8f, 1f };
    public MapData[] MapDatas = Rows("Data/Map").Select(row => new MapData { Name = row[0], CardId = int.Parse(row[1]), CardCount = int.Parse(row[2]), RewardCardId = int.Parse(row[3]) }).ToArray();
    public DinosaurData[] DinosaurDatas = Rows("Data/Dinosaur").Select((row, i) => new DinosaurData { Name = row[0], Quality = row[1], Card = Resources.Load<Sprite>("Card/" + (i + 1)) }).ToArray();

    private static IEnumerable<string[]> Rows(string csv)
    {
        return Resources.Load<TextAsset>(csv).text.Trim().Split('\n').Skip(1).Select(line => line.Trim().Split(','));
    }

    /// <summary>
    /// Draws the package's cards at random, adds them to the player's cards and returns their ids.
    /// </summary>
    public int[] GetCardPackageReward(int packageId)
    {
        int[] ids = Enumerable.Range(1, DinosaurDatas.Length).Where(id => DinosaurDatas[id - 1].Quality == qualities[packageId]).ToArray();
        int[] reward = Enumerable.Range(0, packageSize).Select(i => ids[Random.Range(0, ids.Length)]).ToArray();
        foreach (int id in reward)
            Cards[id] = Cards.GetValueOrDefault(id) + 1;
        return reward;
    }

    /// <summary>
    /// The current level's enemy power: 100 per enemy card and quality step (C 1 ... S 4).
    /// </summary>
    public int GetEnemyPower()
    {
        MapData map = MapDatas[MapIndex];
        return map.CardCount * 100 * (System.Array.IndexOf(qualities, DinosaurDatas[map.CardId - 1].Quality) + 1);
    }

    /// <summary>
    /// The current level's coin reward: half its enemy power.
    /// </summary>
    public int GetMapReward()
    {
        return GetEnemyPower() / 2;
    }
}
