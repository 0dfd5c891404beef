/*
 * Tracks whether the pointer is over this UI object through the event system's enter and exit
 * callbacks; DrawShape reads isOver before starting a shape.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOverDetector : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool isOver;

    void Start()
    {
        // Global physics setting: physics raycasts also hit trigger colliders.
        Physics.queriesHitTriggers = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Mouse enter");
        isOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("Mouse exit");
        isOver = false;
    }
}
