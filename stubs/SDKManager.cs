// Stand-in for the game's ad SDK switchboard: which ad networks are on. Every network is off
// unless a test's own call turns one on.
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    public bool Gad;
    public bool UnityAds;
    public bool Admob;
}
