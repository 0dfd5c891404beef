using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Instantiates the board prefab named by currentBoardID. Of its children, only the letter whose
/// number equals CurrentLetterID stays active.
/// </summary>
public class TraceBoardControler : MonoBehaviour
{
    public int currentBoardID = 1;
    public int CurrentLetterID = 1;

    string BoardPerfex_name = "ItemTrace";

    public Button RepeateButton;
    public Text[] Titels;
    public int CurrentTraceCount = 26;

    GameObject CurrentBoard;
    TraceMe CurrentTraceMe;

    public InstantiateResources _InstantiateResources;


    // Start is called before the first frame update
    void Start()
    {
        HideOtherTitels();
        InstantiateResourcesCurrentTraceBoard();

        HideOtherLetters();

        AddRepeateListener();
    }
    void HideOtherTitels()
    {
        for (int i = 0; i <Titels.Length ; i++)
        {
            // Only the title whose array index equals currentBoardID stays active. With the
            // default of 1 that is Titels[1].
            Titels[i].gameObject.SetActive(i==currentBoardID);
        }
    }
    void AddRepeateListener()
    {
        RepeateButton.onClick.AddListener(() => RepeateTrace());
    }

    void InstantiateResourcesCurrentTraceBoard()
    {
        // The prefab name is the board ID as text, for example "1".
        _InstantiateResources.PrefAppName = "" + currentBoardID;

        _InstantiateResources.InstantiateObj();

        CurrentBoard = _InstantiateResources.IGammeObject;


    }

    void RepeateTrace()
    {
        Debug.Log("You Click Repeate Trace");
        HideOtherLetters();

    }

    void HideOtherLetters()
    {
        try
        {
            foreach (Transform child in CurrentBoard.transform)
            {
                // Children must be named "ItemTrace" plus a number, so "ItemTrace5" gives 5. Any
                // other name makes int.Parse throw, and the catch then skips the remaining
                // children.
                int letterID = int.Parse(child.name.Replace(BoardPerfex_name, ""));
                child.gameObject.SetActive(letterID == CurrentLetterID);

                CurrentTraceMe = child.gameObject.GetComponent<TraceMe>();
                // Every child is restarted, including the hidden ones.
                CurrentTraceMe.ReStart();
            }

        }
        catch (Exception e)
        {
            Debug.Log("Can't hide other");
        }
    }

    public void ChangeCurrentLetter()
    {
        HideOtherLetters();

    }
    public void NextLetter()
    {
        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);

        // Wraps around. After CurrentTraceCount (26 by default) comes 1, and PrevLetter goes from
        // 1 back to CurrentTraceCount.
        if (CurrentLetterID < CurrentTraceCount)
        {
            CurrentLetterID++;
        }
        else
        {
            CurrentLetterID = 1;
        }

        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);

        ChangeCurrentLetter();

    }
    public void PrevLetter()
    {
        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);

        if (CurrentLetterID > 1)
        {
            CurrentLetterID--;
        }
        else
        {
            CurrentLetterID = CurrentTraceCount;
        }

        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);

        ChangeCurrentLetter();
    }
    // Update is called once per frame
    void Update()
    {
       
    }
}
