using UnityEngine;

/// <summary>
/// Assets that views share.
/// </summary>
public class UIData
{
    public Material Mat_UI_DisableState = Resources.Load<Material>("Material/Mat_UI_DisableState");
    public GameObject Fx_Reward = Resources.Load<GameObject>("Fx/Fx_Reward");
}
