/*
 * Runs a tracing exercise over the child objects, treated as numbered circles that must be touched
 * in order. Only circles up to the current one are shown. Each frame Update checks every child's
 * PointerOverDetector. Hovering or clicking the circle whose number is one past the completed
 * count marks it done and reveals the next. IsTraceDone is set after the last one. ReStart hides
 * all circles and begins again from the first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TraceMe : MonoBehaviour
{
    /// <summary>
    /// Prefix removed from a child's name to leave its 1-based number.
    /// </summary>
    private string MainCirlcelName = "Circle";
    public bool IsTraceDone;
    private int TotalCountOfCircles;
    private int CurrentCircleID;
    void Start()
    {
        // Fixed at Start; children added later are not counted.
        TotalCountOfCircles = transform.childCount;
        ReStart();
        AddLitener();

    }

    public void ReStart()
    {
        IsTraceDone = false;
        CurrentCircleID = 0;
        SetUpAllCircles();
        ActiveCurrentCicel();
    }

    void AddLitener()
    {
        foreach (Transform child in transform)
        {
            // Each child needs a Button below it, inactive ones included, and the first one found
            // is used. Old listeners are removed first so repeated setup does not stack calls.
            Button temp_btn = child.gameObject.GetComponentsInChildren<Button>(true)[0];
            temp_btn.onClick.RemoveAllListeners();
            temp_btn.onClick.AddListener(delegate { TraceMeNow(child.name); });
        }
    }

    void SetUpAllCircles()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
            Button temp_btn = child.gameObject.GetComponentsInChildren<Button>(true)[0];
            temp_btn.onClick.RemoveAllListeners();
            temp_btn.onClick.AddListener(delegate { TraceMeNow(child.name); });
            
        }
    }

    /// <summary>
    /// Child names must be "Circle" plus a 1-based number. Example: "Circle3" becomes 3 and matches
    /// only while CurrentCircleID is 2; other names are ignored. Calls after the last circle do
    /// nothing.
    /// </summary>
    void TraceMeNow(string CName)
    {
        if (CurrentCircleID < TotalCountOfCircles)
        {
            CName = CName.Replace(MainCirlcelName, "");
            if (int.Parse(CName) - 1 == CurrentCircleID)
            {
                CurrentCicelDone();
                CurrentCircleID++;
                if (CurrentCircleID < TotalCountOfCircles)
                {
                    ActiveCurrentCicel();
                    IsTraceDone = false;
                }
                else
                {
                    IsTraceDone = true;
                    Debug.Log("All Trace Done Successfully: " + CurrentCircleID);
                }
            }
        }
    }

    void ActiveCurrentCicel()
    {
        // Shows the current circle with its Image alpha at 0 and turns on its first child.
        transform.GetChild(CurrentCircleID).gameObject.SetActive(true);
        SetTransparency(transform.GetChild(CurrentCircleID).GetComponent<Image>(), 0f);
        transform.GetChild(CurrentCircleID).GetChild(0).gameObject.SetActive(true);
    }

    void CurrentCicelDone()
    {
        // Marks the circle done: Image alpha 1 and its first child hidden.
        SetTransparency(transform.GetChild(CurrentCircleID).GetComponent<Image>(),1f);
        transform.GetChild(CurrentCircleID).GetChild(0).gameObject.SetActive(false);
    }

    private void SetTransparency(Image p_image, float p_transparency)
    {
        if (p_image != null)
        {
            Color color = p_image.color;
            color.a = p_transparency;
            p_image.color = color;
        }
    }





    // Update is called once per frame
    void Update()
    {
        foreach (Transform child in transform)
        {
            // Each child needs a PointerOverDetector below it. Hovering counts like a click, so
            // dragging across the circles in order completes the trace.
            if (child.gameObject.GetComponentsInChildren<PointerOverDetector>(true)[0].IsMousOver)
            {
                TraceMeNow(child.gameObject.name);
            }
        }
    }
}
