// Stand-in for the game's Google ad wrapper: a reward video ends in an error unless a test's own
// call sets another state; interstitials are only counted.
using System;
using UnityEngine;

public class GadSDK : MonoBehaviour
{
    public EGadState videoState = EGadState.VideoError;
    public int interstitialsShown;

    public void LoadRewardVideoAD(Action<EGadState> callback)
    {
        callback(videoState);
    }

    public void LoadInterstitialADV2()
    {
    }

    public void ShowInterstitialADV2()
    {
        interstitialsShown++;
    }
}
