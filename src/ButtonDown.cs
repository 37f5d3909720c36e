/*
 * Forwards a UI pointer-down on this object to the serialized VoidEvent, invoking it once per
 * press when one is assigned.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonDown : MonoBehaviour,IPointerDownHandler
{
    
    [SerializeField] VoidEvent m_voidEvent;

    public void OnPointerDown(PointerEventData evenData)
    {
        if (m_voidEvent != null)
        {
            m_voidEvent.Invoke();
        }
    }
}
