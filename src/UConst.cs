/// <summary>
/// Shared constants: the event names GameCtrl pushes when tips or coins change, coin amounts for
/// rewards and purchases, resource paths, and the prefab names UIManager uses to look up panels.
/// </summary>
public class UConst
{
    //事件
    public const string Event_Update_Tip_Count = "Event_Update_Tip_Count";
    /// <summary>
    /// Listeners refresh their displays when GameCtrl pushes these after a change.
    /// </summary>
    public const string Event_Update_Coin_Count = "Event_Update_Coin_Count";

    //每天添加金币数量
    public const int Daily_Add_Coin_Count = 10;

    //请求提示视频后可获得金币数量
    public const int AdsAddCoinCount = 25;

    //使用金币获取提示
    public const int TipNeedCoinCount = 100;
    //使用金币获取时间
    public const int UseCoinGetTimeCount = 10;
    //使用金币获取时间数量
    public const int UseCoinGetTimeCoinCount = 50;

    public const string Sound_Button_Click = "";
    public const string Sound_Button_Error = "";


    public const string TipDataImagePath = "UI/Art/AdsImage/";
    //游戏提供图片地址
    public const string SelviLinGameIconPath = "UI/Art/ICON/";

    //进入游戏统计ID
    public const string EnterGameNumber = "EnterGameNumber_u";

    public const string APP_ID = "";

    public const string AdsPanel_PrefabName = "AdsPanel";
    public const string MessageBoxUI_PrefabName = "MessageBoxUI";
    public const string MessageTipUI_PrefabName = "MessageTipUI";




    public const string Item_SelviLinGameItem = "SelviLinGameItem";
}
