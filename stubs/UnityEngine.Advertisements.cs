// Stand-in for Unity Ads' result (UnityEngine.Advertisements): how a shown video ended.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
