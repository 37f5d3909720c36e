// Stand-in for the AdMob plug-in's banner settings (admob): the size and place that a banner
// request names.
namespace admob
{
    public enum AdSize
    {
        BANNER
    }

    public enum AdPosition
    {
        TOP_CENTER
    }
}
