using UnityEngine;

/// <summary>
/// One card, a row of Data/Dinosaur.csv.
/// </summary>
public class DinosaurData
{
    public string Name;
    public string Quality;
    public Sprite Card;
}
