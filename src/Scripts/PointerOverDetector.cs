/*
 * Keeps IsMousOver true between the event system's pointer enter and exit calls on this object;
 * TraceMe polls it every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerOverDetector : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool IsMousOver;
    public void OnPointerEnter(PointerEventData eventData)
    {
        IsMousOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IsMousOver = false;
    }
}
