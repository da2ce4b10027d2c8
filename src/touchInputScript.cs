using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The player's swipes: up jumps, down slides. Only the touched object reacts, and not while this
/// script is disabled.
/// </summary>
public class touchInputScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public float minSwipe = 50;
    Vector2 beg;

    public void OnPointerDown(PointerEventData eventData)
    {
        beg = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Vector2 delta = eventData.position - beg;
        if (delta.y > minSwipe)
            charscript.script.charJump();
        else if (delta.y < -minSwipe)
            charscript.script.charSlide();
    }
}
