/*
 * Gives each MonoBehaviour type T one shared instance, cached after a read finds one in the scene
 * or else creates an object named after T.
 */
using UnityEngine;

// 单例: the scene's T, else a new object holding one
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
        // Setting null makes the next read search or create again.
        set { instance = value; }
    }
}
