/*
 * Tracks whether the pointer is held on this UI element: a press sets a private flag and a release
 * clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KeyboardPointListner : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool _pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        _pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _pressed = false;
    }

    private void GenerateClickEvent(bool Value)
    {
    }
}
