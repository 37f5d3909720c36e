/*
 * Checks two shared services reached through Singleton. The first is text lookup, which gives back
 * the key itself when it has no entry and fills numbers into format strings. The second is the
 * event hub, whose handlers hear only their own event name and nothing after UnRegister. The
 * assembly attribute turns off parallel test runs, since every test shares static state such as
 * Input and PlayerPrefs.
 */
using PridaRio;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkTests
{
    [Fact]
    public void LocalizationReadsShippedDataAndFallsBackToTheKey()
    {
        Engine.Reset();
        Localization localization = Singleton<Localization>.Instance;
        Assert.Equal("Not enough coins", localization.GetString("coin_noenough"));
        Assert.Equal("no_such_key", localization.GetString("no_such_key"));
        Assert.Equal("+25 coins", localization.GetFormatString("add_coin_tip", 25));
    }

    [Fact]
    public void PushedEventReachesRegisteredHandlerUntilUnRegister()
    {
        Engine.Reset();
        EventManager manager = Singleton<EventManager>.Instance;
        int calls = 0;
        object seen = null;
        EventCallBack handler = (sender, args) => { calls++; seen = sender; };
        manager.Register("Ping", handler);
        manager.PushEvent("Ping", "me");
        manager.PushEvent("Other", null);
        manager.UnRegister("Ping", handler);
        manager.PushEvent("Ping", null);
        Assert.Equal(1, calls);
        Assert.Equal("me", seen);
    }
}
