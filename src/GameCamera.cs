/*
 * Gives the edges of the main camera's orthographic view in world units. orthographicSize is half
 * the view height, and times aspect it is half the width.
 */
using UnityEngine;

// 摄像机边界: the edges of the main camera's view in world units
public class GameCamera : Singleton<GameCamera>
{
    public float BorderTopY()
    {
        return Camera.main.transform.position.y + Camera.main.orthographicSize;
    }

    public float BorderBottomY()
    {
        return Camera.main.transform.position.y - Camera.main.orthographicSize;
    }

    public float BorderLeftX()
    {
        // Example: x 0, size 5 and aspect 1.6 give a left edge of -8.
        return Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect;
    }

    public float BorderRightX()
    {
        return Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect;
    }
}
