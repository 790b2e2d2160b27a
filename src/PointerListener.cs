/*
 * Turns pointer presses on a direction button into held-direction input for the player. Press
 * sends true and release sends false to the PlayerMovement click handler that matches Direction.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class PointerListener : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    public eMovementDirection Direction;
    bool _pressed;
    public void OnPointerDown(PointerEventData eventData)
    {
        // The flag is true only between press and release, so the movement flag stays set while
        // the button is held.
        _pressed = true;
        GenerateClickEvent(_pressed);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _pressed = false;
        GenerateClickEvent(_pressed);
    }

    void GenerateClickEvent(bool Value)
    {
        // Directions other than the four listed forward nothing.
        switch (Direction)
        {
            case eMovementDirection.Up:
                PlayerMovement.instance.UpClick(Value);
                break;
            case eMovementDirection.Down:
                PlayerMovement.instance.DownClick(Value);
                break;
            case eMovementDirection.Left:
                PlayerMovement.instance.LeftClick(Value);
                break;
            case eMovementDirection.Right:
                PlayerMovement.instance.RightClick(Value);
                break;
        }
    }
}
