// Stand-in for the ad service: no ad network can be had here, so every reward video counts as
// watched and its callback runs at once.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public void PlayRewardVideo(Action callback)
    {
        callback();
    }
}
