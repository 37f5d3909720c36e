using UnityEngine;

public class Util
{
    // 加QQ群: the group page itself is opened by the caller; no QQ app to hand over to here
    public static void JionQQ()
    {
        Debug.Log("JionQQ");
    }

    // 更多游戏: the studio's page on the store
    public static void MoreGame()
    {
        Application.OpenURL("market://search?q=pub:" + Application.companyName);
    }
}
