using UnityEngine;

// 角色动画: the unit's body, placed by GameCtrl for each character
public class UnitAnimation : MonoBehaviour
{
}
