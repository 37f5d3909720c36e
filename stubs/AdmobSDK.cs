// Stand-in for the game's AdMob wrapper: banners and interstitials are only recorded; no
// interstitial is ever ready.
using UnityEngine;

public class AdmobSDK : MonoBehaviour
{
    public string banner;
    public int interstitialsShown;

    public void ShowBanner(admob.AdSize size, admob.AdPosition position, int marginY, string name)
    {
        banner = name;
    }

    public void RemoveBanner(string name)
    {
        banner = null;
    }

    public void LoadInterstitial()
    {
    }

    public bool ShowInterstitial()
    {
        interstitialsShown++;
        return false;
    }
}
