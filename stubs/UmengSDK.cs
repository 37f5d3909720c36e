// Stand-in for the game's Umeng analytics wrapper: each call is logged.
using UnityEngine;

public class UmengSDK : MonoBehaviour
{
    public void PlayerLevel(int level)
    {
        Debug.Log("Umeng PlayerLevel " + level);
    }

    public void StartLevel(string level)
    {
        Debug.Log("Umeng StartLevel " + level);
    }

    public void FinishLevel(string level)
    {
        Debug.Log("Umeng FinishLevel " + level);
    }

    public void FailLevel(string level)
    {
        Debug.Log("Umeng FailLevel " + level);
    }
}
