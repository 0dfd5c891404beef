/*
 * Builds a two-level menu of units and lessons from XML in Resources and opens lessons through a
 * LessonHanderl component. Start parses the units file, creates one button per unit and one hidden
 * button per lesson, wires the back, exit, next and previous buttons, and then shows the units
 * screen. CurrentApplicationCase tracks the screen: 0 for units, 1 for a unit's lesson list, 2 for
 * an open lesson. Back handling steps down one level from the current case. Opening a lesson loads
 * its XML by unit and lesson number, and a frame counter blocks leaving or switching lessons until
 * enough frames have passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class StartApp : MonoBehaviour
{
    /// <summary>
    /// Number of unit buttons placed in the first panel before the rest go to the second; the
    /// default of 8 puts unit indices 0 to 7 in part 1 and index 8 onward in part 2.
    /// </summary>
    public int WrapUnitsBottonAfter = 8;
    public int WrapLessonBottonAfter = 8;

    private int fontSizeUintsBouton = 18;
    private int fontSizeLessonsBouton = 18;

    /// <summary>
    /// Running y coordinate for the next unit button, lowered by UintsBouttonHight after each one,
    /// so with 500 and 30 the buttons sit at y 500, 470, 440 and so on.
    /// </summary>
    private float UnitsBouttonStratY_Position = 500;
    private int UintsBouttonHight = 30;
    private int UintsBouttonWidht = 200;

    

    private int LessonsBouttonHight = 30;

    public string[] unitsNameArray;
    /// <summary>
    /// Frames that must pass after a lesson opens before Next, Previous or Back can leave it;
    /// Update compares the running counter against this value.
    /// </summary>
    private int NumberofFrameWaitttingAfterLessonLoaded = 100;

    //-----|| parameter and varibles ||-----
    string unitsDataFileName = "UnitsData";
    public string LessonsDataSubFileName = "lesson";
    public string unitPrfexfileNameSound = "unit";
    string unitsFname = "units";

    /// <summary>
    /// Lesson names laid out as [unit index][lesson index], both zero-based, while the unit and
    /// lesson IDs used elsewhere are one-based. Every unit ends up with at least one entry.
    /// </summary>
    public List<List<string>> LessonsName2D_List;

    public Button BackButton;
    public Button BackButton_Units;
    public Button ExitButton;

    public Text TraceTXT;

    public Button UnitButtonPrefab;
    public Button LessonButtonPrefab;



    public Button NextLessonButton;
    public Button PrevLessonButton;

    public Canvas LessonCanavas;
    public GameObject ConnectMainPanel;
    public GameObject ConnectLinesCanvas;
    public GameObject ResponsevPlaneUnits;
    public GameObject ResponsevPlaneLessons;

    public Button[] UnitsButtonsArray;
    /// <summary>
    /// Lesson buttons in the same [unit][lesson] layout as LessonsName2D_List; all of them start
    /// hidden, and only the selected unit's set is ever shown.
    /// </summary>
    public List<List<Button>> LessonsButtons2DimList;

    /// <summary>
    /// 0 means the unit list, 1 a unit's lesson list, and 2 an open lesson; HandelBack chooses its
    /// action from this value.
    /// </summary>
    private int CurrentApplicationCase;
    /// <summary>
    /// One-based, as passed by the unit button, so subtract 1 before indexing any of the arrays or
    /// lists.
    /// </summary>
    public int CurrentSelectedUnitID;
    public int CountOfUnit;

    public GameObject _TraceBoardControlerContaner;

    public int CurrentSelectedLessonID;
    public string CurrentSelectedLessonName;

    public GameObject UnitNameLabel;
    public GameObject VideoPlayerGameObject;
    public Text UnitNameText;

    public GameObject BouttonUnitsPanelPart1;
    public GameObject BouttonUnitsPanelPart2;

    public GameObject BouttonLessonsPanelPart1;
    public GameObject BouttonLessonsPanelPart2;

    /// <summary>
    /// Never assigned, so it starts at the float default of 0. Every lesson button in every unit
    /// lowers it by LessonsBouttonHight, so the count is not reset per unit.
    /// </summary>
    private float LessonsBouttonStratY_Position;

    int CurrntNumberofFrameWaitttingAfterLessonLoaded;

    /// <summary>
    /// LessonLoaded switches on the frame counting in Update. canUloadLesson holds the result and
    /// gates GoNextLesson, GoPrevLesson and parts of HandelBack.
    /// </summary>
    bool LessonLoaded;
    bool canUloadLesson;

    LessonHanderl CurrentLessonHanderl;

    public string XmlFolder;

    private TextAsset LessonXMLAset;

    // Use this for initialization
    void Start()
    {
        raedUintXML();
    }

    /// <summary>
    /// Puts the UI on the units screen: the lesson canvas, both connect objects and the trace board
    /// are hidden, and the video player is scaled to zero.
    /// </summary>
    void defoultVariableValues()
    {
        backToMainScreen_unitsScreen();
        LessonCanavas.gameObject.SetActive(false);
        ConnectMainPanel.gameObject.SetActive(false);
        ConnectLinesCanvas.gameObject.SetActive(false);
        _TraceBoardControlerContaner.gameObject.SetActive(false);

        HideAndEmptyVideoPlayer();
    }

    public void HideAndEmptyVideoPlayer()
    {
        // Scaling to zero hides the player visually while its object stays active.
        VideoPlayerGameObject.transform.localScale = new Vector3(0, 0, 0);

    }

    private void ShowVideoPlayer()
    {
        VideoPlayerGameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandelBack();
        }

        // loadLesson resets the counter to 0, so canUloadLesson first becomes true on the 100th
        // Update after loading. UnloadLesson clears LessonLoaded, which stops the counting, and
        // canUloadLesson keeps its last value.
        if (LessonLoaded)
        {
            CurrntNumberofFrameWaitttingAfterLessonLoaded++;

            if (CurrntNumberofFrameWaitttingAfterLessonLoaded >= NumberofFrameWaitttingAfterLessonLoaded)
            {
                canUloadLesson = true;
            }
            else
            {
                canUloadLesson = false;

            }
        }
    }

    /// <summary>
    /// Expects a root whose Unit children each hold a U_Name and lesson names in Lesson1, Lesson2
    /// and so on, loaded from "&lt;XmlFolder&gt;/UnitsData" under Resources. It ends by calling
    /// AfterReadingData, so all UI setup depends on this parse succeeding.
    /// </summary>
    void raedUintXML()
    {
        TextAsset _TextAsset  = Resources.Load(XmlFolder + "/" + unitsDataFileName) as TextAsset;

        XDocument xmlDOC = XDocument.Parse(_TextAsset.text);

        Trace("Number of Units: "+xmlDOC.Root.Elements("Unit").Count());


        foreach (XElement Unit in xmlDOC.Root.Elements("Unit"))
        {
            Trace(Unit.Element("U_Name").Value);

        }

        

        Trace("Total Units Count: " + xmlDOC.Root.Elements("Unit").Count());
        CountOfUnit = xmlDOC.Root.Elements("Unit").Count();
        unitsNameArray = new string[CountOfUnit];

        LessonsName2D_List = new List<List<string>>();


        int i = 0;
        foreach (XElement Unit in xmlDOC.Root.Elements("Unit"))
        {
            Trace("Unit: " + Unit.Element("U_Name").Value);
            unitsNameArray[i] = Unit.Element("U_Name").Value;
           
            LessonsName2D_List.Add(new List<string>());

            //-------
            bool continuie = true;
            int Lessonsn = 0;

            // Reads Lesson1, Lesson2 and onward until one is missing. At that point Element
            // returns null, reading Value throws, and the catch ends the loop. Reading stops at
            // the first gap, so a unit with Lesson1, Lesson2 and Lesson4 keeps only two lessons. A
            // unit with no lesson elements gets its own name as its single lesson.
            while (continuie)
            {
                try
                {
                    Trace(Unit.Element("Lesson" + (Lessonsn+1)).Value);
                    LessonsName2D_List[i].Add(Unit.Element("Lesson" + (Lessonsn + 1)).Value);
                    Lessonsn++;
                }

                catch (Exception e)
                {
                    continuie = false;
                }
            }
            //------
            if (LessonsName2D_List[i].Count == 0)
            {
                //add defoult lesson1
                LessonsName2D_List[i].Add(unitsNameArray[i]);

            }
            i++;

        }

        Trace("Reading Done");
        AfterReadingData();

    }

    /// <summary>
    /// Listeners are added once here, after the buttons exist. The LessonHanderl is fetched from
    /// the lesson canvas last, and loadLesson and UnloadLesson both depend on it.
    /// </summary>
    void AfterReadingData()
    {
        PrintUnitsAndLessonBouton();

        //---- Add Listener ----
        BackButton.onClick.AddListener(() => HandelBack());
        BackButton_Units.onClick.AddListener(() => bacoFromLessonsToUnits());
        ExitButton.onClick.AddListener(() => CloseApp());
        NextLessonButton.onClick.AddListener(() => GoNextLesson());
        PrevLessonButton.onClick.AddListener(() => GoPrevLesson());
        //-----------------------

        defoultVariableValues();


        CurrentLessonHanderl = LessonCanavas.GetComponent<LessonHanderl>();

    }

    /// <summary>
    /// For each unit, creates the unit button and then all of that unit's lesson buttons. This
    /// fills UnitsButtonsArray and LessonsButtons2DimList in unit order, so index i in both matches
    /// unitsNameArray[i].
    /// </summary>
    void PrintUnitsAndLessonBouton()
    {
        LessonsButtons2DimList = new List<List<Button>>();

        UnitsButtonsArray = new Button[unitsNameArray.Length];

        //---- PrintUnits ----
        for (int i = 0; i < unitsNameArray.Length; i++)
        {

            Trace("----------------UNIT "+(i+1)+" ---->"+ unitsNameArray[i]+" -----> Contain "+ LessonsName2D_List[i].Count() + " Lesson");

            Button Temp_Unit_Boutton = Instantiate(UnitButtonPrefab);

            //----- selecet Panel -----
            if (i > WrapUnitsBottonAfter - 1)
            {
                Temp_Unit_Boutton.transform.SetParent(BouttonUnitsPanelPart2.transform, false);
            }
            else
            {
                Temp_Unit_Boutton.transform.SetParent(BouttonUnitsPanelPart1.transform, false);
            }
            //...........................
            Temp_Unit_Boutton.transform.localScale = new Vector3(1, 1, 1);
            // The ID given to the click handler is one-based, so the third unit button calls
            // UnitButtonClicked(3).
            int tempIntUint = i + 1;//--------------------------Important


            // x and z come from this object's position, and y comes from the running counter.
            Vector3 Position_Unit_Boutton = transform.position;
            Position_Unit_Boutton.y = UnitsBouttonStratY_Position;
            UnitsBouttonStratY_Position = UnitsBouttonStratY_Position - UintsBouttonHight;
            Temp_Unit_Boutton.transform.position = Position_Unit_Boutton;



            Button tempButtonUnit = Temp_Unit_Boutton.GetComponent<Button>();
            tempButtonUnit.GetComponentInChildren<Text>().text = tempIntUint.ToString() + ". " + unitsNameArray[tempIntUint-1];
            tempButtonUnit.GetComponentInChildren<Text>().fontSize = fontSizeUintsBouton;

            tempButtonUnit.onClick.AddListener(() => UnitButtonClicked(tempIntUint));

            UnitsButtonsArray[i]=(tempButtonUnit);

            //---- PrintAllLesson in Unit[i] ----

            LessonsButtons2DimList.Add(new List<Button>());

            for (int j=0;j<LessonsName2D_List[i].Count();j++){

                Trace("Lesson "+(j+1)+" "+ LessonsName2D_List[i][j]);

                Button Temp_Lesson_Boutton = Instantiate(LessonButtonPrefab);

                //----- selecet Panel -----
                if (j > WrapLessonBottonAfter - 1)
                {
                    // With the default wrap of 8, lesson indices 8 and higher go to the second
                    // lesson panel.
                    Temp_Lesson_Boutton.transform.SetParent(BouttonLessonsPanelPart2.transform, false);
                }
                else
                {
                    Temp_Lesson_Boutton.transform.SetParent(BouttonLessonsPanelPart1.transform, false);
                }
                //...........................


                Temp_Lesson_Boutton.transform.localScale = new Vector3(1, 1, 1);
                int tempIntLesson = j + 1;//--------------------------Important


                Vector3 Position_Lesson_Boutton = transform.position;
                Position_Lesson_Boutton.y = LessonsBouttonStratY_Position;
                LessonsBouttonStratY_Position = LessonsBouttonStratY_Position - LessonsBouttonHight;
                Temp_Lesson_Boutton.transform.position = Position_Lesson_Boutton;



                Button tempButtonLesson = Temp_Lesson_Boutton.GetComponent<Button>();
                tempButtonLesson.GetComponentInChildren<Text>().text = tempIntLesson.ToString() + ". " + LessonsName2D_List[tempIntUint-1][tempIntLesson-1];
                tempButtonLesson.GetComponentInChildren<Text>().fontSize = fontSizeLessonsBouton;

                // Lesson buttons pass only the one-based lesson number; the unit comes from
                // CurrentSelectedUnitID, which the unit click set earlier.
                tempButtonLesson.onClick.AddListener(() => LessonButtonClicked(tempIntLesson));

                LessonsButtons2DimList[i].Add(Temp_Lesson_Boutton);

                Temp_Lesson_Boutton.gameObject.SetActive(false);


            }

            



        }

    }
    void UnitButtonClicked(int UnitID)
    {
        CurrentSelectedUnitID = UnitID;
        Debug.Log("Button clicked on unit " + CurrentSelectedUnitID);

        Trace("Number of lessons: " + LessonsButtons2DimList[CurrentSelectedUnitID-1].Count);

        // A unit with a single lesson skips its lesson list and opens lesson 1 directly. In that
        // path loadLesson sets CurrentApplicationCase instead of this method.
        if (LessonsButtons2DimList[CurrentSelectedUnitID - 1].Count <= 1)
        {
            LessonButtonClicked(1);
        }else{
            ShowAllLssonsBouttonInUnit();
            BackButton.gameObject.SetActive(true);
            BackButton_Units.gameObject.SetActive(false);

            CurrentApplicationCase = 1;
        }

        ShowCurrntOpenUnitName(unitsNameArray[UnitID-1]);
        

    }
    void ShowCurrntOpenUnitName(string UnitNameString)
    {
        UnitNameLabel.SetActive(true);
        UnitNameText.text = UnitNameString;
    }
    void HideCurrntOpenUnitName( )
    {
        UnitNameLabel.SetActive(false);
        UnitNameText.text ="";
    }
    void LessonButtonClicked(int LessonID)
    {
        BackButton.gameObject.SetActive(true);
        BackButton_Units.gameObject.SetActive(true);

        CurrentSelectedLessonID = LessonID;
        // Both IDs are one-based, so unit 2, lesson 3 reads LessonsName2D_List[1][2].
        CurrentSelectedLessonName = LessonsName2D_List[CurrentSelectedUnitID-1][CurrentSelectedLessonID-1];

        Debug.Log("Button clicked on Lesson " + CurrentSelectedLessonID+ CurrentSelectedLessonName + " in unit " + CurrentSelectedUnitID);

        loadLesson();

    }


    void GoNextLesson()
    {
        // Ignored until the frame wait that follows loadLesson has passed.
        if (!canUloadLesson)
        {
            return;
        }
        // Moves only while the current lesson is below the unit's lesson count. The old lesson is
        // unloaded before the ID changes so that its asset is released.
        if (CurrentSelectedLessonID < LessonsName2D_List[CurrentSelectedUnitID - 1].Count())
        {
            UnloadLesson();
            CurrentSelectedLessonID++;
            LessonButtonClicked(CurrentSelectedLessonID);

        }
    }

    void GoPrevLesson()
    {
        if (!canUloadLesson)
        {
            return;
        }

        // Lesson 1 is the lower bound, matching the Prev button being hidden there.
        if (CurrentSelectedLessonID > 1)
        {
            UnloadLesson();
            CurrentSelectedLessonID--;

            LessonButtonClicked(CurrentSelectedLessonID);

        }
    }

    void HideAllUnitsBoutton()
    {
        for (int i = 0; i < UnitsButtonsArray.Length; i++)
        {

            UnitsButtonsArray[i].gameObject.SetActive(false);

        }
    }

    void ShowAllUnitsBoutton()
    {

        for (int i = 0; i < UnitsButtonsArray.Length; i++)
        {

            UnitsButtonsArray[i].gameObject.SetActive(true);

        }
    }

    void ShowAllLssonsBouttonInUnit()
    {
        HideAllUnitsBoutton();

        for (int j = 0; j < LessonsButtons2DimList[CurrentSelectedUnitID-1].Count; j++)
        {

            LessonsButtons2DimList[CurrentSelectedUnitID-1][j].gameObject.SetActive(true);

        }

    }

    void HideAllLssonsBouttonInAllUnits()
    {
        for (int i = 0; i < UnitsButtonsArray.Length; i++)
        {

            for (int j = 0; j < LessonsButtons2DimList[i].Count; j++)
            {

                LessonsButtons2DimList[i][j].gameObject.SetActive(false);

            }
        }
        
    }


    void HandelBack()
    {
        Trace("Application in case " + CurrentApplicationCase);
        
        // A single-lesson unit never shows its lesson list, so Back from its lesson goes straight
        // to the units screen. In case 2, Back does nothing until canUloadLesson is true.
        if (canUloadLesson && LessonsButtons2DimList[CurrentSelectedUnitID - 1].Count <= 1)
        {
            backLessonsBouttonScreen();
            backToMainScreen_unitsScreen();
        }
        else if (CurrentApplicationCase == 1)
        {
            backToMainScreen_unitsScreen();
        }
        else if (CurrentApplicationCase == 2)
        {
            if (canUloadLesson)
            {
                backLessonsBouttonScreen();
            }
                
        }
    }

    void bacoFromLessonsToUnits()
    {
        backLessonsBouttonScreen();
        backToMainScreen_unitsScreen();
    }

    void backToMainScreen_unitsScreen()
    {
        CurrentApplicationCase = 0;

        //------
        BackButton.gameObject.SetActive(false);
        BackButton_Units.gameObject.SetActive(false);

        HideAllLssonsBouttonInAllUnits();
        HideCurrntOpenUnitName();
        ShowAllUnitsBoutton();
        

    }

    /// <summary>
    /// Closes the open lesson and returns to the lesson list of CurrentSelectedUnitID. All lesson
    /// buttons are hidden first, so only this unit's set reappears.
    /// </summary>
    void backLessonsBouttonScreen()
    {
        CurrentApplicationCase = 1;
        //---
        BackButton.gameObject.SetActive(true);
        BackButton_Units.gameObject.SetActive(false);

        UnloadLesson();
        HideAllUnitsBoutton();
        HideAllLssonsBouttonInAllUnits();
        ShowAllLssonsBouttonInUnit();
        LessonCanavas.gameObject.SetActive(false);
        ConnectMainPanel.gameObject.SetActive(false);
        ConnectLinesCanvas.gameObject.SetActive(false);


        _TraceBoardControlerContaner.gameObject.SetActive(false);

       
    }


    /// <summary>
    /// The wait counter is reset before the load is attempted, so the wait starts even if loading
    /// fails.
    /// </summary>
    void loadLesson()
    {
        CurrntNumberofFrameWaitttingAfterLessonLoaded = 0;
        LessonLoaded = true;

        //--------
        try
        {
            // With XmlFolder "Data", unit 2 and lesson 3, this gives
            // "Data/units/unit2/lesson3/data".
            string PathFile = XmlFolder    + "/" + unitsFname + "/" + unitPrfexfileNameSound + CurrentSelectedUnitID + "/" + LessonsDataSubFileName + CurrentSelectedLessonID + "/data" ;

            Debug.Log(PathFile);


            LessonXMLAset = Resources.Load(PathFile) as TextAsset;

            // A missing asset leaves LessonXMLAset null, so this throws; the catch below only
            // traces, and the screen switch that follows is skipped.
            XDocument xmlDOC = XDocument.Parse(LessonXMLAset.text);


            Trace("Yes we found the file");

            CurrentApplicationCase = 2;
            HideAllUnitsBoutton();
            HideAllLssonsBouttonInAllUnits();



            LessonCanavas.gameObject.SetActive(true);
            ConnectMainPanel.gameObject.SetActive(false);
            ConnectLinesCanvas.gameObject.SetActive(false);
            CurrentLessonHanderl.StrartLesson(xmlDOC, unitsNameArray[CurrentSelectedUnitID-1]);


            //NN
            if (CurrentSelectedLessonID == LessonsName2D_List[CurrentSelectedUnitID - 1].Count())
            {
                // Next is hidden on the unit's last lesson and Prev on lesson 1, matching the
                // bounds that GoNextLesson and GoPrevLesson check.
                NextLessonButton.gameObject.SetActive(false);
            }
            else
            {
                NextLessonButton.gameObject.SetActive(true);
            }


            //PN
            if (CurrentSelectedLessonID == 1)
            {
                PrevLessonButton.gameObject.SetActive(false);
            }
            else
            {
                PrevLessonButton.gameObject.SetActive(true);
            }

            //-----




        }
        catch (Exception e)
        {
            Trace("No file not Found.. " + e.Message);

        }
    }

    /// <summary>
    /// Setting the counter past the limit and clearing LessonLoaded leaves canUloadLesson
    /// unchanged, because Update recomputes it only while LessonLoaded is true. The lesson's
    /// TextAsset is then released.
    /// </summary>
    public void UnloadLesson()
    {
        CurrntNumberofFrameWaitttingAfterLessonLoaded = NumberofFrameWaitttingAfterLessonLoaded+1;
        LessonLoaded = false;

        CurrentLessonHanderl.UnloadLesson();

        Resources.UnloadAsset(LessonXMLAset);

    }
    public  void ResStratLesson()
    {
        CurrentLessonHanderl.ReStratLesson();
    }
    void CloseApp()
    {
        Application.Quit();
    }
    /// <summary>
    /// Each message goes to the console and is appended on a new line to the on-screen text, so
    /// that text grows with every call.
    /// </summary>
    void Trace(string txt)
    {
        Debug.Log(txt);
        if (TraceTXT.text == "")
            TraceTXT.text = txt;
        else
            TraceTXT.text = TraceTXT.text + "\n" + txt;
    }
}
