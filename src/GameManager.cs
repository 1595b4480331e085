using UnityEngine;

/// <summary>
/// The battle set-up, filled by the level map.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameMode GameMode;
    public string EnemyName;
    public int EnemyReward;
    public int EnemyCardId;
    public int EnemyCardCount;
    public int EnemyPower;
}
