// Stand-in for the Google ad wrapper's video states.
public enum EGadState
{
    VideoReward,
    VideoError
}
