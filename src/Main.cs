/*
 * Holds the game's version, store channel and a list of the studio's other games, from which it
 * picks one at random.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelviLinGameData
{
    public string name;
    public string url;
}

// 游戏配置: version, store channel and the studio's other games
public class Main : Singleton<Main>
{
    public string showVersion = "v1.0";

    public EChannelType channelType = EChannelType.GooglePlay;

    public List<SelviLinGameData> selviLinGameDatas = new List<SelviLinGameData>();

    // 打开当前游戏的商店页面
    public void OpenCurGameOnMarket()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public SelviLinGameData GetRandomSelviLinGameData()
    {
        if (selviLinGameDatas.Count == 0)
        {
            return null;
        }
        // Random.value can be 1, which gives Count, and the % wraps that to 0. With Count 3 and a
        // value of 0.5, it picks index 1.
        return selviLinGameDatas[(int)(Random.value * selviLinGameDatas.Count) % selviLinGameDatas.Count];
    }
}
