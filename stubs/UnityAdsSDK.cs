// Stand-in for the game's Unity Ads wrapper: no ad is ready unless a test's own call sets ready;
// a shown video ends with the result that the test set (finished by default).
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsSDK : MonoBehaviour
{
    public bool ready;
    public ShowResult result = ShowResult.Finished;

    public bool AdsIsReady()
    {
        return ready;
    }

    public void ShowUnityAds(Action<ShowResult> callback)
    {
        callback(result);
    }
}
