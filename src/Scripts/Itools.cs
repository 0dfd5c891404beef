/*
 * When the scene starts, the assigned RectTransform is stretched to fill its parent. A private
 * helper draws distinct random integers from a half-open range into a list that the caller passes
 * by ref, and returns them sorted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Itools : MonoBehaviour
{

    public UnityEngine.RectTransform rt;



    // Start is called before the first frame update
    void Start()
    {

        SetFullScren(rt);
    }

    // Update is called once per frame
    void Update()
    {
        

    }



    /// <summary>
    ///  SetFullScren
    /// </summary>
    private void SetFullScren(RectTransform panelRectTransform)
    {

        // Anchors at the parent's corners plus zeroed offsets make the rect match the parent
        // exactly.
        panelRectTransform.anchorMin = new Vector2(0, 0);
        panelRectTransform.anchorMax = new Vector2(1, 1);
        panelRectTransform.pivot = new Vector2(0.5f, 0.5f);
        // X offsets are zeroed first, then Y offsets, so all four end at zero.
        panelRectTransform.offsetMin = new Vector2(0, panelRectTransform.offsetMin.y);
        panelRectTransform.offsetMax = new Vector2(0, panelRectTransform.offsetMax.y);
        panelRectTransform.offsetMin = new Vector2(panelRectTransform.offsetMin.x, 0);
        panelRectTransform.offsetMax = new Vector2(panelRectTransform.offsetMax.x, 0);
    }

    /// <summary>
    /// Generte uniqe random int array
    /// </summary>
    private void GenerateRandumUniqeIntArray(ref List<int> randomList, int mini, int max, int length)
    {
        // The range [mini, max) holds max - mini values, so length may equal that count but not
        // exceed it; for example, mini 0 and max 5 allow at most 5.
        if (length > (max - mini) || max < mini)
        {
            Debug.Log("Can't Generate random array");
            return;
        }

        try
        {
            randomList.Clear();

        }
        catch (System.Exception)
        {
            Debug.Log("List not intailzed....");
        }
        // This replaces the caller's list through ref, so the caller always receives a fresh list.
        randomList = new List<int>();


        Debug.Log("randomList list is: " + (max - mini));

        List<int> ranList = new List<int>();

        for (int x = mini; x < max; x++)
        {

            ranList.Add(x);
        }

        for (int x = 0; x < length; x++)
        {
            // The integer Random.Range excludes its upper bound, so the index is valid. Removing
            // the picked value keeps later draws unique.
            int num = ranList[Random.Range(0, ranList.Count)];
            randomList.Add(num);
            ranList.Remove(num);
            Debug.Log("randomList [" + x + "] " + num);
        }
        Debug.Log("Sort randomList [0] " + randomList[0]);
        // The results are sorted ascending, so the order in which the values were drawn is lost.
        randomList.Sort();
        Debug.Log("Sort randomList [0] " + randomList[0]);


    }



}
