using UnityEngine;

// 移动基类: turning the component off turns the movement off
public class BaseMovement : MonoBehaviour
{
}
