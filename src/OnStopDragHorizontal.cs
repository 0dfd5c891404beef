using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Sends the final scroll state to the Ebook when a drag on this object ends.
/// </summary>
public class OnStopDragHorizontal : MonoBehaviour, IEndDragHandler
{

    public Ebook _Ebook;

    public Scrollbar Hscrollbar;
    public Scrollbar Vscrollbar;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //required method for iEndDragHandler
    public void OnEndDrag(PointerEventData data)
    {
        Debug.Log("Stopped dragging " + this.name + " @: " + Hscrollbar.value.ToString() + " :--: " + Hscrollbar.size.ToString() + " V Displace: " + Vscrollbar.size.ToString());

        
        // Sends horizontal value and size plus vertical size; the vertical value is not passed.
        _Ebook.DragingCase(Hscrollbar.value, Hscrollbar.size, Vscrollbar.size);
        
    }
}
