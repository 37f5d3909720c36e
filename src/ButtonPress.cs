/*
 * Turns a button hold into a per-frame signal. Pointer down sets isPress, and pointer up or exit
 * clears it. LateUpdate invokes m_voidEvent every frame while isPress is set. Down and up also
 * each invoke m_ExitEvent once. IsPress lets other code clear the hold from outside, as
 * PlayPanel.Hide does.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class ButtonPress : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
{
    [SerializeField] VoidEvent m_voidEvent;
    [SerializeField] VoidEvent m_ExitEvent;

    private bool isPress;

    public bool IsPress
    {
        get
        {
            return isPress;
        }
        set
        {
            isPress = value;
        }
    }

    public void OnPointerDown(PointerEventData evenData)
    {
        isPress = true;
        if( m_ExitEvent != null)
        {
            m_ExitEvent.Invoke();
        }
       
    }

    public void OnPointerUp(PointerEventData evenData)
    {

        isPress = false;
        if (m_ExitEvent != null)
        {
            m_ExitEvent.Invoke();
        }
    }

    public void OnPointerExit(PointerEventData evenData)
    {
        isPress = false;
    }

    private void LateUpdate()
    {
        if ( isPress == false)
        {
            return;
        }

        if (m_voidEvent != null)
        {
            m_voidEvent.Invoke();
        }
    }
}
