using UnityEngine;

public static class UIConstants
{
    // Level numbers on the map: cleared, current, locked.
    public static readonly Color Color_Map_Pass = new Color(0.4f, 0.8f, 0.3f);
    public static readonly Color Color_Map_Current = new Color(1f, 0.85f, 0.2f);
    public static readonly Color Color_Map_Lock = new Color(0.5f, 0.5f, 0.5f);
}
