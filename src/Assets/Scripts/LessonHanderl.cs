/*
 * Runs one lesson screen. It reads a lesson XDocument of Paragraph elements into per-paragraph
 * arrays and per-sub-text lists, then shows one sub-text at a time as a numbered step. Each step
 * has a header, text, image and sounds, plus the panel that the paragraph's Type keyword selects:
 * true/false, multiple choice, complete the answer, matching, tracing or video. StrartLesson is
 * the entry point, and Start must have run before it because StrartLesson reads the selected unit
 * and lesson from the StartApp component cached there. Navigation moves two cursors: a position in
 * randomParagraphsIIDsList and a sub-text index. Every redraw goes through
 * setUpScreenForCurrentParagraph, which maps that position to the XML paragraph index that all
 * data lookups use. Update limits how often navigation can happen and drives auto play after a
 * normal paragraph's sounds end, and UnloadLesson clears the parsed data and button listeners
 * before another lesson is started.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq; //For reading Xml
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.UI.Extensions;


/// <summary>
/// The per-paragraph arrays and 2D lists below are all indexed by the 0-based XML paragraph index,
/// and the inner lists by the 0-based sub-text index, so entries at the same pair of indices
/// describe the same step.
/// </summary>
public class LessonHanderl : MonoBehaviour
{
    //Trace Text
    public Canvas MainAppCanvas;
    /// <summary>
    /// On-screen log that Trace appends every message to, one per line, besides writing it to the
    /// Unity console.
    /// </summary>
    public Text TraceTXT;
    /// <summary>
    /// Start replaces this with the SoundPlayer on this same GameObject, so whatever is assigned in
    /// the Inspector is not kept.
    /// </summary>
    public SoundPlayer Sound_Player;
    /// <summary>
    /// Shown only for TRC paragraphs, and hidden again before every navigation and restart.
    /// </summary>
    public GameObject _TraceBoardControlerContaner;
    public TraceBoardControler _TraceBoardControler;
    /// <summary>
    /// Cached in Start from MainAppCanvas; it supplies the folder used for all resource paths and
    /// the selected unit id, lesson id and lesson name.
    /// </summary>
    private StartApp ShareVarMainClass;
    /// <summary>
    /// When false, readLessonXmlFile sorts the shuffled paragraph order back into XML order.
    /// </summary>
    public bool CanRandom;

    //Paragrahpes
    private string[] AllParagraphesType_Array;
    /// <summary>
    /// Header text per paragraph; a value equal to NULLTEXT (spaces ignored) hides the header.
    /// </summary>
    private string[] AllParagraphsHedersTXT_Array;
    private string[] AllParagraphsHedersAnimation_Array;
    private int[] NumberOfTextPartesForEachParagraph_Array;
    private string[] IsCulculateAns_Array;
    /// <summary>
    /// The Count of an inner list is what bounds the sub-text cursor during navigation and in
    /// getGurrentStep.
    /// </summary>
    private List<List<string>> AllSubTextTXT_2D_List;
    private List<List<string>> AllSubTextAnimation_2D_List;
    /// <summary>
    /// One texture per sub-text, null where Resources has no image at that path, which makes
    /// setImage hide the image container.
    /// </summary>
    private List<List<Texture>> ImageForParagraphes_2D_List;
    /// <summary>
    /// Raw Ans strings, kept joined and split on demand by GetCurrentAnswersArray.
    /// </summary>
    private List<List<string>> AnswersTextForParagraphes_2D_List;
    /// <summary>
    /// For MCQ paragraphs, a separator-joined permutation of the answer indices; other types store
    /// NULLTEXT so the inner list stays aligned with the sub-texts.
    /// </summary>
    private List<List<string>> RandomIdsForMCQChoswes_2D_List;
    /// <summary>
    /// For MCH paragraphs, two permutations joined by the separator, one for each row of the
    /// matching panel; other types store NULLTEXT.
    /// </summary>
    private List<List<string>> RandomIdsForConnectPartes_2D_List;

    //Xml file name
    private string Original_XML_Name;
    /// <summary>
    /// Start sets all three folders to the same XmlFolder value; each is only the first segment of
    /// a Resources path.
    /// </summary>
    private string ImageFolderName;  //Folder with Image
    private string VideoFolderName;  //Folder with video files
    private string SoundFolderName;  //Folder with Sound files

    //--------------


    int main_Refrence_width = 1440;
    int main_Refrence_height = 900;

    private XDocument LessonXml;
    /// <summary>
    /// UnitID and lessonID are copied from StartApp and built into every asset path as
    /// "unit{UnitID}/lesson{lessonID}".
    /// </summary>
    private int UnitID;
    private int lessonID;
    private string LessonName;
    private int CountOfParagraphes;
    /// <summary>
    /// A position in the play order, not an XML index; every lookup maps it through
    /// randomParagraphsIIDsList.
    /// </summary>
    private int CurrentParagraphID = 0;
    /// <summary>
    /// 0-based index of the sub-text shown inside the current paragraph.
    /// </summary>
    private int CurrentSubTextOfParagraphID = 0;
    /// <summary>
    /// Sum of sub-text counts over all paragraphs; readLessonXmlFile only adds to it, and only
    /// UnloadLesson resets it.
    /// </summary>
    private int TotalSteps = 0;
    /// <summary>
    /// 1-based step shown as "CurrentStep - TotalSteps"; step 1 also triggers the lesson's opening
    /// sound.
    /// </summary>
    private int CurrentStep = 0;

    //----------KEY WORDS
    private string Normal_ParagraphKeyWord = "NRL";
    /// <summary>
    /// Type keywords are compared with the trimmed Type element by exact, case-sensitive equality.
    /// </summary>
    private string TF_ParagraphKeyWord = "TF";
    private string MCQ_ParagraphKeyWord = "MCQ";
    private string COM_ParagraphKeyWord = "COM";
    private string MCH_ParagraphKeyWord = "MCH";
    private string TRC_ParagraphKeyWord = "TRC";
    private string VID_ParagraphKeyWord = "VID";

    //----WORKING STRING = from XML file
    string Xml_Seperator = "_SBR_";
    /// <summary>
    /// When the first answer entry equals this, an MCQ shows image choices and the matching panel
    /// treats that row as images.
    /// </summary>
    string Xml_is_ImageKeyword = "IS_IMAGE";
    /// <summary>
    /// A TF answer is right when the first answer entry equals YES for the True button, or NO for
    /// the False button.
    /// </summary>
    private string Right_Xml_KeyWord = "YES";
    private string False_Xml_KeyWord = "NO";
    /// <summary>
    /// Used in the XML to mean "no text" for headers and sub-texts, and also as the filler entry in
    /// the random id lists.
    /// </summary>
    private string Null_text_Xml_KeyWord = "NULLTEXT";


    private string unitsFname = "units";

    //----TEXT  
    public int shiftInAutoPlayInSceond = 5;
    public Text LessonNameTextObject;
    public Text HeaderTextObject;       //A hyper text Object
    public Text ParegraphSubTextObject; //A hyper text Object

    //------IMAGE

    public RawImage ImageContainer;
    private RawImage ImageContainerComponent;
    private AspectRatioFitter Image_ASpecRatFilterComp;

    public RawImage ImageContainer_FullScreen;
    private RawImage ImageContainerComponent_FullScreen;
    private AspectRatioFitter Image_ASpecRatFilterComp_FullScreen;

    /// <summary>
    /// Measured once in Start, before any resizing, because setImage and
    /// ResizeSubTextObjectInCaseNoPictuer size the text and image relative to these.
    /// </summary>
    private float OrigianlSubTextHeight;
    private float OrigianlSubTextWidth;
    private float OrignalPicHight;



    //----TF

    private int maxButtonNumber;
    public GameObject TF_Panel;
    public Button TrueButton;
    public Button FalseButton;



    //-----MCQ-------
    public GameObject MCQ_Panel;
    /// <summary>
    /// Button at index i sends 1-based id i+1 to ClickOnMCQBoutton; Start copies as many entries as
    /// ChoosesImageComponnetArray has, so this array needs at least that many.
    /// </summary>
    public Button[] ChoosesTextBTNArray;  //Array of MCQ buttons
    private Button[] ChoosesTextBTN_CompArray;  //Array of MCQ buttons
    /// <summary>
    /// Reset to the default color on every redraw, then set to green or red on the clicked choice.
    /// </summary>
    private Color DefColorChosesTEXT_BUTON;
    private Color RightColorChosesTEXT_BUTON;
    private Color WrongColorChosesTEXT_BUTON;


    public GameObject MCQImgePanel;
    public RawImage[] ChoosesImageComponnetArray;
    /// <summary>
    /// Image choice buttons send the same 1-based ids as the text buttons, so both kinds share one
    /// handler.
    /// </summary>
    public Button[] ChoRawImageBTNsArray;

    //Conect btn
    private Color ImageConnectColoer;
    /// <summary>
    /// Tint for slots that show text; ImageConnectColoer (white) restores the slots on every
    /// redraw.
    /// </summary>
    private Color TextConnectColoer;

    //--------Connect-------
    public GameObject ConnectMainPanel;

    /// <summary>
    /// Matching slots: each RawImage must carry a Button and an Outline component, and slot i sends
    /// click id i+1.
    /// </summary>
    public RawImage[] ConnectRawImageArray;
    /// <summary>
    /// Parallel to ConnectRawImageArray; its Length is also the slot count used to center a shorter
    /// second row.
    /// </summary>
    public Text[] ConnectTextArray;


    //--- Connect Vars
    private List<int> ConnectCleckidID;
    /// <summary>
    /// ConnectCleckidID holds the shuffled ids of the pending selection and this list holds the
    /// 1-based button ids of the same clicks; both hold zero, one or two entries.
    /// </summary>
    private List<int> ConnectCleckidIDOrigianlID;
    /// <summary>
    /// Button ids of already matched pairs, added two at a time; clicks on them are ignored, and
    /// Count/2 is the number of drawn lines.
    /// </summary>
    private List<int> ComplteConnectCleckidIDOrigianlID;
    /// <summary>
    /// One line object per possible matched pair, used in the order the pairs are found.
    /// </summary>
    public List<GameObject> ConnectionLineContainer;
    public GameObject AllLinesContainer;
    /// <summary>
    /// Line endpoints are parked on these two points while a line is hidden.
    /// </summary>
    public GameObject DummyPoint0;
    public GameObject DummyPoint1;

    //Complete
    public InputField CompleteInputTextField;
    public GameObject CompleteAnsPanel;
    public Button ShowMyAnsweButton;
    public Button CheckMyAnsweButton;



    public GameObject right_AnswersCaseImageObject;
    public GameObject wrog_AnswersCaseImageObject;
    public GameObject right_wrong_SoundEffectGameObgict;


    public Text CurentStepText;

    //Bouttons
    public Button NextButton;  //Traced
    /// <summary>
    /// NextButton moves only within the current paragraph and is interactable only while more
    /// sub-texts remain; NextParagraphButton jumps to the next paragraph.
    /// </summary>
    public Button PrevButton;  //Traced
    public Button NextParagraphButton;  //Traced
    public Button PrevParagraphButton;  //Traced
    /// <summary>
    /// Read from the toggle in Start and changed later through SetAutoPlay.
    /// </summary>
    public bool AutoPlay;
    public Toggle AoutPToggleCom;

    //---------

    //Sound
    private AudioSource right_wrong_SoundEffectAudioSource;


    public GameObject VideoContanir;
    public VideoPlayerCont VideoPlayer;

    /// <summary>
    /// Counts frames since the last navigation; Update allows navigation only once it reaches
    /// NumberofFrameWaitttingAfterNextParagraph.
    /// </summary>
    int CurrntNumberofFrameWaitttingAfterNextParagraph = 0;
    private int NumberofFrameWaitttingAfterNextParagraph = 100;
    private bool canGoNextOrPrevLesson;

    private string Unit_name; //Passed
    // Start is called before the first frame update
    private void Start()
    {
        // Everything here must run before StrartLesson, which relies on ShareVarMainClass and the
        // cached components and sizes.
        ShareVarMainClass = MainAppCanvas.GetComponent<StartApp>();
        Original_XML_Name = ShareVarMainClass.XmlFolder;
        ImageFolderName = ShareVarMainClass.XmlFolder;
        VideoFolderName = ShareVarMainClass.XmlFolder;
        SoundFolderName = ShareVarMainClass.XmlFolder;


        AutoPlay = AoutPToggleCom.isOn;


        //Lesson Handserl 
        ConnectCleckidID = new List<int>();
        ConnectCleckidIDOrigianlID = new List<int>();
        ComplteConnectCleckidIDOrigianlID = new List<int>();

        // The image choice count sets how many text choice buttons are copied and later reset.
        maxButtonNumber = ChoosesImageComponnetArray.Length;

        ImageContainerComponent = ImageContainer.gameObject.GetComponent<RawImage>();
        ImageContainerComponent_FullScreen = ImageContainer_FullScreen.gameObject.GetComponent<RawImage>();


        right_wrong_SoundEffectAudioSource = right_wrong_SoundEffectGameObgict.gameObject.GetComponent<AudioSource>();
        Sound_Player = this.gameObject.GetComponent<SoundPlayer>();

        Image_ASpecRatFilterComp = ImageContainer.gameObject.GetComponent<AspectRatioFitter>();
        Image_ASpecRatFilterComp_FullScreen = ImageContainer_FullScreen.gameObject.GetComponent<AspectRatioFitter>();

        // These sizes come from the layout as it is when Start runs.
        OrigianlSubTextHeight = ParegraphSubTextObject.GetComponent<RectTransform>().rect.height;
        OrigianlSubTextWidth = ParegraphSubTextObject.GetComponent<RectTransform>().rect.width;
        OrignalPicHight = ImageContainer.GetComponent<RectTransform>().rect.height;

        // Default, right (green) and wrong (red) tints for choice buttons.
        DefColorChosesTEXT_BUTON = new Color(0.9f, 0.6f, 0.1f);
        RightColorChosesTEXT_BUTON = new Color(0f, 0.61f, 0f, 1f);
        WrongColorChosesTEXT_BUTON = new Color(0.8901961f, 0f, 0f, 1f);

        ChoosesTextBTN_CompArray = new Button[maxButtonNumber];
        for (int i = 0; i < ChoosesTextBTN_CompArray.Length; i++)
        {
            ChoosesTextBTN_CompArray[i] = ChoosesTextBTNArray[i].gameObject.GetComponent<Button>();
        }



        ImageConnectColoer = Color.white;
        TextConnectColoer = new Color(0, 0.57f, 0.655f);
    }
    public void SetAutoPlay(bool _AutoPlay)
    {

        AutoPlay = _AutoPlay;

    }
    /// <summary>
    /// Position saved when an auto-play wait begins; navigation sets it to -1 so a pending
    /// WaitingNextParagraph finds a mismatch and does nothing.
    /// </summary>
    int CurrentIDBeforWating = -1;
    /// <summary>
    /// Set by SendSoundsToPlay only for NRL paragraphs, so auto play only moves on from normal
    /// paragraphs.
    /// </summary>
    private bool WaiteforSoundEnd;
    private void Update()
    {

        // Fires once per sound sequence because the flag is cleared here before the wait starts.
        if (AutoPlay && WaiteforSoundEnd && Sound_Player.EndOfAllSound)
        {
            WaiteforSoundEnd = false;
            CurrentIDBeforWating = CurrentParagraphID;

            StartCoroutine(WaitingNextParagraph());

        }

        // With the limit of 100 frames, at 60 frames per second navigation unlocks about 1.7
        // seconds after the last step change.
        CurrntNumberofFrameWaitttingAfterNextParagraph++;
        if (CurrntNumberofFrameWaitttingAfterNextParagraph >= NumberofFrameWaitttingAfterNextParagraph)
        {
            canGoNextOrPrevLesson = true;
        }
        else
        {
            canGoNextOrPrevLesson = false;
        }

    }
    /// <summary>
    /// Waits shiftInAutoPlayInSceond seconds, then moves on only if the user has not navigated
    /// meanwhile and auto play is still on.
    /// </summary>
    IEnumerator WaitingNextParagraph()
    {
        yield return new WaitForSeconds(shiftInAutoPlayInSceond);
        if (CurrentIDBeforWating == CurrentParagraphID)
        {
            if (AutoPlay)
            {
                WaiteforSoundEnd = false;
                // NextParagraph still checks canGoNextOrPrevLesson, and it may cross into the next
                // paragraph, which the Next button itself cannot do.
                NextParagraph();
            }
        }

    }

    /// <summary>
    /// Needs Start to have run, and the unit and lesson selection in StartApp to match LesXml,
    /// because asset paths are built from those ids.
    /// </summary>
    public void StrartLesson(XDocument LesXml, string UnitName)
    {
        Unit_name = UnitName;
        LessonXml = LesXml;
        UnitID = ShareVarMainClass.CurrentSelectedUnitID;
        lessonID = ShareVarMainClass.CurrentSelectedLessonID;
        LessonName = ShareVarMainClass.CurrentSelectedLessonName;


        Trace("Lesson handelr recive UnitID " + UnitID + " LessonID " + lessonID + " Lesson name: " + LessonName);

        // The order matters: parsing builds the lists and play order that SetUpScreen indexes, and
        // listeners are added last. Each call adds another set of listeners, so UnloadLesson must
        // run between lessons.
        readLessonXmlFile();
        SetUpScreen();
        AddButtonListener();


    }

    void AddButtonListener()
    {
        NextButton.onClick.AddListener(() => { NextParagraph(); });
        PrevButton.onClick.AddListener(() => { PrevParagraph(); });
        // NextParagraphButton and PrevParagraphButton jump whole paragraphs; NextButton and
        // PrevButton step through sub-texts.
        NextParagraphButton.onClick.AddListener(() => { SkipForwardSubParagraphs(); });
        PrevParagraphButton.onClick.AddListener(() => { SkipBackSubParagraphs(); });


        //TF
        TrueButton.onClick.AddListener(() => { ClickOnTrueBoutton(); });
        FalseButton.onClick.AddListener(() => { ClickOnFalseBoutton(); });



        //Complete
        ShowMyAnsweButton.onClick.AddListener(() => { ClickOnShowMyAnswer(); });
        CheckMyAnsweButton.onClick.AddListener(() => { ClickOnCheckMyAnswer(); });

        for (int q = 0; q < ChoosesTextBTN_CompArray.Length; q++)
        {
            // The loop variable is copied so each lambda keeps its own 1-based button number
            // instead of sharing q.
            int temp = q + 1;
            ChoosesTextBTN_CompArray[q].onClick.AddListener(() => { ClickOnMCQBoutton(temp); });
        }

        //MCQ

        //Image
        for (int q = 0; q < ChoRawImageBTNsArray.Length; q++)
        {
            int temp = q + 1;
            ChoRawImageBTNsArray[q].onClick.AddListener(() => { ClickOnMCQBoutton(temp); });
        }


        //Connect
        for (int q = 0; q < ConnectRawImageArray.Length; q++)
        {
            int temp = q + 1;
            // The Button is looked up on each matching slot's RawImage object, so every slot needs
            // one.
            ConnectRawImageArray[q].gameObject.GetComponent<Button>().onClick.AddListener(() => { ClickOnConnectBoutton(temp); });
        }
    }



    void RemoveBouttonListener()
    {



        NextButton.onClick.RemoveListener(() => { NextParagraph(); });
        PrevButton.onClick.RemoveListener(() => { PrevParagraph(); });
        NextParagraphButton.onClick.RemoveListener(() => { SkipForwardSubParagraphs(); });
        PrevParagraphButton.onClick.RemoveListener(() => { SkipBackSubParagraphs(); });


        //TF
        TrueButton.onClick.RemoveListener(() => { ClickOnTrueBoutton(); });
        FalseButton.onClick.RemoveListener(() => { ClickOnFalseBoutton(); });



        //Complete
        NextButton.onClick.RemoveAllListeners();
        PrevButton.onClick.RemoveAllListeners();
        NextParagraphButton.onClick.RemoveAllListeners();
        PrevParagraphButton.onClick.RemoveAllListeners();
        TrueButton.onClick.RemoveAllListeners();
        FalseButton.onClick.RemoveAllListeners();


        for (int q = 0; q < ChoosesTextBTN_CompArray.Length; q++)
        {
            int temp = q + 1;
            ChoosesTextBTN_CompArray[q].onClick.RemoveListener(() => { ClickOnMCQBoutton(temp); });
            ChoosesTextBTN_CompArray[q].onClick.RemoveAllListeners();
        }
        ShowMyAnsweButton.onClick.RemoveListener(() => { ClickOnShowMyAnswer(); });
        CheckMyAnsweButton.onClick.RemoveListener(() => { ClickOnCheckMyAnswer(); });
        ShowMyAnsweButton.onClick.RemoveAllListeners();
        CheckMyAnsweButton.onClick.RemoveAllListeners();




        //MCQ

        //Image
        for (int q = 0; q < ChoosesTextBTN_CompArray.Length; q++)
        {
            int temp = q + 1;
            ChoRawImageBTNsArray[q].onClick.RemoveListener(() => { ClickOnMCQBoutton(temp); });
            ChoRawImageBTNsArray[q].onClick.RemoveAllListeners();
        }


        //Connect
        for (int q = 0; q < ConnectRawImageArray.Length; q++)
        {
            int temp = q + 1;
            ConnectRawImageArray[q].gameObject.GetComponent<Button>().onClick.RemoveListener(() => { ClickOnConnectBoutton(temp); });
            ConnectRawImageArray[q].gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Fills all per-paragraph storage from LessonXml. Each Paragraph needs Type, Header,
    /// HeaderAnimation and CulculateAns elements, because reading those happens outside the try and
    /// a missing one throws out of this method.
    /// </summary>
    private void readLessonXmlFile()
    {
        //Number of units in the file
        Trace("Number of Units: " + LessonXml.Root.Elements("Paragraph").Count());

        //Total number of paragrpahs
        Trace("Total Paragraph Count: " + LessonXml.Root.Elements("Paragraph").Count());


        // Arrays are sized to the Paragraph count, and the outer lists get one entry per paragraph
        // in the loop, so all stay index-aligned.
        CountOfParagraphes = LessonXml.Root.Elements("Paragraph").Count();
        AllParagraphesType_Array = new string[CountOfParagraphes];
        AllParagraphsHedersTXT_Array = new string[CountOfParagraphes];
        AllParagraphsHedersAnimation_Array = new string[CountOfParagraphes];
        NumberOfTextPartesForEachParagraph_Array = new int[CountOfParagraphes];

        IsCulculateAns_Array = new string[CountOfParagraphes];


        AllSubTextTXT_2D_List = new List<List<string>>();
        AllSubTextAnimation_2D_List = new List<List<string>>();
        ImageForParagraphes_2D_List = new List<List<Texture>>();
        AnswersTextForParagraphes_2D_List = new List<List<string>>();
        RandomIdsForMCQChoswes_2D_List = new List<List<string>>();
        RandomIdsForConnectPartes_2D_List = new List<List<string>>();


        //loop thrue pragrahpes and get required datat for each paragrapg
        int CurrentParagraph = 0;

        foreach (var Paragraph in LessonXml.Root.Elements("Paragraph"))
        {
            Trace("----------------NEW Paragraph--------------");
            //Get Type
            Trace("Type: " + Paragraph.Element("Type").Value);
            //Get Header
            Trace("Header: " + Paragraph.Element("Header").Value);

            //Get Header Animation
            Trace("HeaderAnimation: " + Paragraph.Element("HeaderAnimation").Value);

            //Add Header Texts in Arrays
            AllParagraphesType_Array[CurrentParagraph] = removeExtraSpaces(Paragraph.Element("Type").Value);
            AllParagraphsHedersTXT_Array[CurrentParagraph] = removeExtraSpaces(Paragraph.Element("Header").Value);
            AllParagraphsHedersAnimation_Array[CurrentParagraph] = removeExtraSpaces(Paragraph.Element("HeaderAnimation").Value);
            IsCulculateAns_Array[CurrentParagraph] = removeExtraSpaces(Paragraph.Element("CulculateAns").Value);

            // An inner list is added to each 2D list before any sub-text, so paragraph k's lists
            // exist even when it has no sub-texts.
            AllSubTextTXT_2D_List.Add(new List<string>());
            AllSubTextAnimation_2D_List.Add(new List<string>());
            ImageForParagraphes_2D_List.Add(new List<Texture>());
            AnswersTextForParagraphes_2D_List.Add(new List<string>());
            RandomIdsForMCQChoswes_2D_List.Add(new List<string>());
            RandomIdsForConnectPartes_2D_List.Add(new List<string>());


            bool keepSearch = true;
            int NumberOfTextPartesForEachParagraphTEMP = 0;
            // Reads Text1, Text2, ... in turn; the loop stops at the first missing element
            // (reading Value on null throws and lands in the catch) or at the first empty TextN.
            while (keepSearch)
            {
                try
                {

                    // For sub-text n, the elements TextN, TextAnimationN and AnsN must all be
                    // present, or the catch ends the paragraph at n-1 sub-texts.
                    Trace(Paragraph.Element("Text" + (NumberOfTextPartesForEachParagraphTEMP + 1)).Value);
                    Trace(Paragraph.Element("TextAnimation" + (NumberOfTextPartesForEachParagraphTEMP + 1)).Value);
                    Trace(Paragraph.Element("Ans" + (NumberOfTextPartesForEachParagraphTEMP + 1)).Value);

                    string subTxt = removeExtraSpaces(Paragraph.Element("Text" + (NumberOfTextPartesForEachParagraphTEMP + 1)).Value);
                    if (string.IsNullOrEmpty(subTxt))
                    {
                        NumberOfTextPartesForEachParagraph_Array[CurrentParagraph] = NumberOfTextPartesForEachParagraphTEMP;
                        Trace("Number Of Text Partes for current paragraph: " + NumberOfTextPartesForEachParagraph_Array[CurrentParagraph]);
                        break;

                    }
                    // Every non-empty sub-text is one step, which is how TotalSteps matches the
                    // step counter.
                    TotalSteps++;

                    AllSubTextTXT_2D_List[CurrentParagraph].Add(subTxt);


                    string subAni = removeExtraSpaces(Paragraph.Element("TextAnimation" + (NumberOfTextPartesForEachParagraphTEMP + 1)).Value);
                    AllSubTextAnimation_2D_List[CurrentParagraph].Add(subAni);


                    string Ans = removeExtraSpaces(Paragraph.Element("Ans" + (NumberOfTextPartesForEachParagraphTEMP + 1)).Value);
                    AnswersTextForParagraphes_2D_List[CurrentParagraph].Add(Ans);

                    // Number of parts in the answer; "A_SBR_B_SBR_C" gives 3.
                    int sep_ObjectsCount_Temp = Ans.Split(new[] { Xml_Seperator }, System.StringSplitOptions.None).Length;

                    string RndomIdsForAnsTEMP; //3,2,1,0
                    if (AllParagraphesType_Array[CurrentParagraph] == MCQ_ParagraphKeyWord)
                    {
                        // For 3 answers this might store "2_SBR_0_SBR_1": position i shows
                        // original answer number RndIDs[i], and original 0 is the right one.
                        RndomIdsForAnsTEMP = convertIntArrayToStringWithSeperator(GenerateRandomIntArray(sep_ObjectsCount_Temp, -1)); //get Random ids
                        RandomIdsForMCQChoswes_2D_List[CurrentParagraph].Add(RndomIdsForAnsTEMP);  //Save in array Where 0 is the RigthAnswer id since befor the randomize it is the first element
                    }
                    else
                    {
                        RandomIdsForMCQChoswes_2D_List[CurrentParagraph].Add(Null_text_Xml_KeyWord);
                    }


                    if (AllParagraphesType_Array[CurrentParagraph] == MCH_ParagraphKeyWord)
                    {
                        // For 6 parts, count/2 = 3, so this stores two independent permutations of
                        // 0..2, such as "1_SBR_2_SBR_0_SBR_0_SBR_2_SBR_1", one for each row.
                        RndomIdsForAnsTEMP = convertIntArrayToStringWithSeperator(GenerateRandomIntArray(sep_ObjectsCount_Temp / 2, -1)) + Xml_Seperator + convertIntArrayToStringWithSeperator(GenerateRandomIntArray(sep_ObjectsCount_Temp / 2, -1)); //get Random ids
                        RandomIdsForConnectPartes_2D_List[CurrentParagraph].Add(RndomIdsForAnsTEMP);  //Save in array Where 0 is the RigthAnswer id since befor the randomize it is the first element
                    }
                    else
                    {
                        RandomIdsForConnectPartes_2D_List[CurrentParagraph].Add(Null_text_Xml_KeyWord);
                    }
                   


                    // For XML paragraph 2, sub-text 3 this loads
                    // "{folder}/units/unit{U}/lesson{L}/P_2_3". Resources returns null when
                    // nothing is there, which keeps a null slot in the list.
                    Texture ImageTEMP = Resources.Load(ImageFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/P_" + (CurrentParagraph + 1) + "_" + (NumberOfTextPartesForEachParagraphTEMP + 1)) as Texture;
                    ImageForParagraphes_2D_List[CurrentParagraph].Add(ImageTEMP);

                    NumberOfTextPartesForEachParagraphTEMP++;

                }
                catch (System.Exception)
                {
                    // Reached when TextN, TextAnimationN or AnsN is missing; the sub-texts read so
                    // far are kept.
                    keepSearch = false;
                    NumberOfTextPartesForEachParagraph_Array[CurrentParagraph] = NumberOfTextPartesForEachParagraphTEMP;
                    Trace("CurrentNumberOfParag: " + NumberOfTextPartesForEachParagraph_Array[CurrentParagraph]);
                }
            }

            CurrentParagraph++;
        }




        randomParagraphsIIDsList = new List<int>();
        // Produces a shuffled permutation of 0..Paragraph count-1 that maps play positions to XML
        // paragraph indices.
        GenerateRandumUniqeIntArray(ref randomParagraphsIIDsList, 0, CurrentParagraph, CurrentParagraph);

        if(!CanRandom)
            randomParagraphsIIDsList.Sort();
    }
    /// <summary>
    /// Replaces randomList with a new shuffled list of 0..max-1, drawing each value from a
    /// shrinking pool so none repeats.
    /// </summary>
    private void GenerateRandumUniqeIntArray(ref List<int> randomList, int mini, int max, int length)
    {
        //Can generate
        if (length > (max - mini) || max < mini)
        {
            Debug.Log("Can't Generate random array");
            return;
        }

        //Rest the list
        try
        {
            randomList.Clear();
        }
        catch (System.Exception)
        {
            Debug.Log("List not intailzed....");

        }



        randomList = new List<int>();
        List<int> NumberPoolList = new List<int>();

        //generate the numebr pool
        for (int i = 0; i < max; i++)
        {
            NumberPoolList.Add(i);
        }


        for (int i = 0; i < max; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so the index always falls
            // inside the pool.
            int randomIndex = Random.Range(0, NumberPoolList.Count);
            int tempRandom = NumberPoolList[randomIndex];
            randomList.Add(tempRandom);
            NumberPoolList.Remove(tempRandom);
        }
    }



    //--------------
    private void SetUpScreen()
    {
        //Topic Name

        if (Unit_name == LessonName || LessonName == "" || LessonName == null || LessonName == " " || LessonName == "  " || LessonName == "    ")

        {
            // The unit name is shown alone when the lesson name is blank or the same; otherwise
            // both are joined by two spaces.
            LessonNameTextObject.text = Unit_name;
        }
        else
        {
            LessonNameTextObject.text = Unit_name + "  " + LessonName;
        }

        // Resets to the first play position, first sub-text and step 1 without reshuffling the
        // play order.
        CurrentParagraphID = 0;
        CurrentSubTextOfParagraphID = 0;

        CurrentStep = 1;

        setUpScreenForCurrentParagraph();

    }

    /// <summary>
    /// Redraws the current step and replays its sounds; setting -1 discards any auto-play wait
    /// already running.
    /// </summary>
    public void RepeateParagraph()
    {

        _TraceBoardControlerContaner.gameObject.SetActive(false);
        setUpScreenForCurrentParagraph();

        CurrentIDBeforWating = -1;
    }


    //Next and prev--------------------
    private void NextParagraph()
    {
        // Ignored until enough frames have passed since the last navigation; each accepted move
        // restarts that count.
        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        Trace("You Click Next");
        Trace("AllSubTextTXT_2D_List in the current paragraph: " + AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]].Count);

        WaiteforSoundEnd = false;
        // Moves to the next sub-text first; only on the last sub-text does it move to the first
        // sub-text of the next paragraph. Either way CurrentStep goes up by one.
        if (IsThereMore_SubPragraphs()) //Check if there another Text in the current paragraph
        {
            _TraceBoardControlerContaner.gameObject.SetActive(false);
            CurrentSubTextOfParagraphID++;
            CurrentStep++;
            setUpScreenForCurrentParagraph();

            CurrentIDBeforWating = -1;

        }
        else if (IsThereMore_Pragraphs()) //Check if there another Pragraph
        {
            _TraceBoardControlerContaner.gameObject.SetActive(false);
            CurrentParagraphID++;
            CurrentStep++;
            CurrentSubTextOfParagraphID = 0; //reset the SubId in new Paragraph to zero
            setUpScreenForCurrentParagraph();


            CurrentIDBeforWating = -1;
        }
        else
        {
            Trace("No More Paragraphes or sub pragraphes"); //Do nothing
        }

    }


    /// <summary>
    /// Jumps to the first sub-text of the next paragraph and recomputes CurrentStep from the
    /// sub-text counts, since the skipped sub-texts are not counted one by one.
    /// </summary>
    private void SkipForwardSubParagraphs()
    {
        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        WaiteforSoundEnd = false;

        if (IsThereMore_Pragraphs()) //Check if there another Pragraph 
        {
            _TraceBoardControlerContaner.gameObject.SetActive(false);
            CurrentParagraphID++;

            CurrentStep = getGurrentStep();

            CurrentSubTextOfParagraphID = 0; //reset the SubId in new Paragraph to zero
            setUpScreenForCurrentParagraph();

            CurrentIDBeforWating = -1;
        }
        else
        {
            Trace("No More Paragraphes");
        }
    }
    private bool IsThereMore_Pragraphs()
    {
        // With 5 paragraphs this is true for positions 0 to 3.
        return (CurrentParagraphID < CountOfParagraphes - 1) ? true : false; //CountOfParagraphes start with 1
    }
    private bool IsThereMore_SubPragraphs()
    {
        // Bounded by the sub-text count of the paragraph at the current play position, not by its
        // XML index.
        return (CurrentSubTextOfParagraphID < AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]].Count - 1) ? true : false; //CountOfParagraphes start with 1
    }

    private bool IsTherePrevious_Paragraphs()
    {
        return (CurrentParagraphID > 0) ? true : false;
    }
    private bool IsTherePrevious_SubParagraphs()
    {
        return (CurrentSubTextOfParagraphID > 0) ? true : false;
    }
    /// <summary>
    /// Returns the 1-based step of the first sub-text at the current position. If positions 0 and 1
    /// hold 3 and 2 sub-texts, position 2 gives 1 + 3 + 2 = 6.
    /// </summary>
    private int getGurrentStep()
    {
        Debug.Log("++++--------> 1 ");
        int Increase = 1;
        for (int i = 0; i < CurrentParagraphID; i++)
        {
            int numberOfSubText = AllSubTextTXT_2D_List[randomParagraphsIIDsList[i]].Count;
            Debug.Log("++++--------> Add " + numberOfSubText);
            Increase += numberOfSubText;
        }
        Debug.Log("++++--------> return " + Increase);
        return Increase;
    }
    
    /// <summary>
    /// Lands on the first sub-text of the previous paragraph, unlike PrevParagraph, which lands on
    /// the last.
    /// </summary>
    private void SkipBackSubParagraphs()
    {
        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        WaiteforSoundEnd = false;
        if (CurrentParagraphID > 0) //Check if we are not in the first
        {
            _TraceBoardControlerContaner.gameObject.SetActive(false);
            CurrentParagraphID--;
            CurrentStep = getGurrentStep();
            CurrentSubTextOfParagraphID = 0; //reset the SubId in new Paragraph to zero
            setUpScreenForCurrentParagraph();

            CurrentIDBeforWating = -1;
        }
        else
        {
            Trace("You are in the start");
        }

    }
    /// <summary>
    /// Mirror of NextParagraph: one sub-text back, or into the previous paragraph, with CurrentStep
    /// going down by one.
    /// </summary>
    private void PrevParagraph()
    {
        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        WaiteforSoundEnd = false;

        if (IsTherePrevious_SubParagraphs()) //Check if there another Text in the current paragraph
        {
            _TraceBoardControlerContaner.gameObject.SetActive(false);
            CurrentSubTextOfParagraphID--;
            CurrentStep--;
            setUpScreenForCurrentParagraph();

            CurrentIDBeforWating = -1;
        }
        else if (IsTherePrevious_Paragraphs()) //Check if there another Pragraph
        {
            _TraceBoardControlerContaner.gameObject.SetActive(false);
            CurrentParagraphID--;
            CurrentStep--;
            // Going back across a paragraph boundary resumes at that paragraph's last sub-text, so
            // the step count stays continuous.
            CurrentSubTextOfParagraphID = AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]].Count - 1; //go to the last SubId of the previous Paragraph
            setUpScreenForCurrentParagraph();

            CurrentIDBeforWating = -1;
        }
        else
        {
            Trace("You are in the start"); //Do nothing
        }
    }

    /// <summary>
    /// Both feedback images use the same flag here; AnswersEffect shows just one of them.
    /// </summary>
    private void show_hide_anserCaseObject(bool show)
    {
        right_AnswersCaseImageObject.gameObject.SetActive(show);
        wrog_AnswersCaseImageObject.gameObject.SetActive(show);
    }


    //Question--------------


    private void setUpScreenForCurrentParagraph()
    {
        // Redraws everything for the current position and sub-text. It is the single place that
        // hides old panels, shows the one for the paragraph type, restarts the sounds and sets
        // which navigation buttons are interactable.
        Trace("Current paragraph ID: " + randomParagraphsIIDsList[CurrentParagraphID]);
        Trace("Current sub text ID: " + CurrentSubTextOfParagraphID);
        Trace("Curretn Paragraph Type is: " + AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]]);

        CurentStepText.text = CurrentStep + " - " + TotalSteps;

        // All question panels, matching state, feedback images and video are cleared first, so
        // nothing from the previous step stays visible.
        hideAllQestionsElelments();
        show_hide_anserCaseObject(false);
        HideAndEmptyVideoPlayer();


        //Get headder and subText
        setHeaderTex();

        string CurrntSub = AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID];
        // setSubText runs before setImage because it resets the text size, and setImage may then
        // enlarge the text when there is no picture.
        setSubText(CurrntSub);
        setImage(CurrntSub);

        // Type keywords differ, so at most one of these branches runs; an NRL paragraph runs none.
        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == TF_ParagraphKeyWord)
        {
            Show_Tf_Icon();
            Trace("Seted to true------------------");
        }
        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == MCQ_ParagraphKeyWord)
        {
            Show_MCQ_Icon();
            SetMCQText();
        }
        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == COM_ParagraphKeyWord)
        {
            Show_COM_Icon();
            EmptyCompleteText();
        }
        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == MCH_ParagraphKeyWord)
        {
            ShowConnectQuestion();
        }

        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == TRC_ParagraphKeyWord)
        {
            _TraceBoardControlerContaner.gameObject.SetActive(true);

            // The tracing letter id is the integer in the first answer entry, so a TRC Ans must
            // start with a number.
            _TraceBoardControler.CurrentLetterID = int.Parse(GetCurrentAnswersArray()[0]);
            _TraceBoardControler.ChangeCurrentLetter();

        }

        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == VID_ParagraphKeyWord)
        {
            ShowVideoPlayer();

            List<string> temp = new List<string>();
            // Video path for XML paragraph 2, sub-text 1:
            // "{folder}/units/unit{U}/lesson{L}/V_2_1".
            string tempvideoPath = VideoFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/V_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1) + "_" + (CurrentSubTextOfParagraphID + 1);
            Debug.Log("8888888888888888888888888888888 " + tempvideoPath);
            temp.Add(tempvideoPath);
            VideoPlayer.FillPlayList(temp);
        }



        // Sounds from the previous step are stopped before the new list is queued.
        StopingSoundPlayer();
        SendSoundsToPlay();

        //Enable disable prev and next
        //Next paragraph
        if (IsThereMore_Pragraphs())
        {
            NextParagraphButton.interactable = true;
        }
        else
        {
            NextParagraphButton.interactable = false;
        }
        //Next
        if (IsThereMore_SubPragraphs())
        {
            NextButton.interactable = true;
        }
        else
        {
            NextButton.interactable = false;
        }
        //Prev paragraph
        if (IsTherePrevious_Paragraphs())
        {
            PrevParagraphButton.interactable = true;
        }
        else
        {
            PrevParagraphButton.interactable = false;
        }
        //Prev
        if (IsTherePrevious_SubParagraphs())
        {
            PrevButton.interactable = true;
        }
        else
        {
            PrevButton.interactable = false;
        }

    }
    /// <summary>
    /// Split with StringSplitOptions.None keeps empty entries, so "a_SBR__SBR_b" gives three
    /// entries, the middle one empty.
    /// </summary>
    private string[] GetCurrentAnswersArray()
    {
        string[] ansArray = AnswersTextForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, System.StringSplitOptions.None);
        for (int i = 0; i < ansArray.Length; i++)
        {
            Trace("----->The " + i + " Answer is: " + ansArray[i]);
        }
        return ansArray;
    }

    //--Connect--
    //It can be on (Img txt) (txt txt) (img img)   (txt img)

    private void ShowConnectQuestion()
    {
        // The answer list holds the first row followed by the second. Each row is filled by
        // exactly one of the two passes below, images if its checked entry is IS_IMAGE and text
        // otherwise.
        ConnectMainPanel.gameObject.SetActive(true);
        AllLinesContainer.gameObject.SetActive(true);
        string[] TempAnswerArray = GetCurrentAnswersArray();
        int totalNumber = TempAnswerArray.Length;
        // 1-based start of the second row: with 4 parts it is 3, so the rows cover parts 1-2 and
        // 3-4.
        SecondRowFirstElementID = (totalNumber / 2) + 1; //This is the first element of secound raw

        bool FirstRawIsImage = (removeExtraSpaces(TempAnswerArray[0]) == Xml_is_ImageKeyword) ? true : false;
        bool SecondRawIsImage = (removeExtraSpaces(TempAnswerArray[SecondRowFirstElementID]) == Xml_is_ImageKeyword) ? true : false;
        Trace("This is: " + RandomIdsForConnectPartes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID]); 
        Trace("Number of parts: " + totalNumber + " ,FirstRawIsImage: " + FirstRawIsImage + " ,SecondRowFirstElementID: " + SecondRowFirstElementID + " ,SecondRawIsImage: " + SecondRawIsImage);
        string[] RnadomizArray = RandomIdsForConnectPartes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, System.StringSplitOptions.None);

        // The image pass gets the flags and the text pass gets their negations, so every row is
        // drawn once, either as images or as text.
        GenerateConnectTexter(FirstRawIsImage, SecondRawIsImage, SecondRowFirstElementID, TempAnswerArray, RnadomizArray);
        AddConnectText(!FirstRawIsImage, !SecondRawIsImage, SecondRowFirstElementID, TempAnswerArray, RnadomizArray);

    }
    /// <summary>
    /// Offset that centers a shorter second row in the slots: 8 slots and 4 parts give (8 - 4) / 2
    /// = 2.
    /// </summary>
    private int ShiftIfConnectLesThanMax(int maxLe, int CurrentLe)
    {
        return (maxLe - CurrentLe) / 2;
    }
    /// <summary>
    /// Fills image slots for whichever rows are images. First-row slot i loads the picture ending
    /// "_U{n}" and second-row pictures end "_D{n}", where n is the shuffled id plus 1.
    /// </summary>
    private void GenerateConnectTexter(bool AddToFirstRaw, bool AddToSecondRaw, int SecondRowFirstElementID, string[] TempAnswerArray, string[] RnadomizArray)
    {
        Trace("IMAGE: RAW 1: " + AddToFirstRaw + " RAW 3: " + AddToSecondRaw);
        int Shift;

        if (AddToFirstRaw)
        {
            for (int i = 0; i < SecondRowFirstElementID - 1; i++)
            {
                int curntasnwerID = int.Parse(RnadomizArray[i]);
                Trace("Raw 1 Image Elemet: " + i + " is:" + curntasnwerID + " Answer is: " + TempAnswerArray[curntasnwerID]);

                ConnectRawImageArray[i].gameObject.SetActive(true);
                ConnectTextArray[i].gameObject.SetActive(false);


                Texture ImageTEMP = Resources.Load(ImageFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/P_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1) + "_" + (CurrentSubTextOfParagraphID + 1) + "_U" + (int.Parse(RnadomizArray[i]) + 1)) as Texture;
                ConnectRawImageArray[i].texture = ImageTEMP;

            }

        }

        Shift = ShiftIfConnectLesThanMax(ConnectTextArray.Length, TempAnswerArray.Length);
        if (AddToSecondRaw)
        {

            // Second-row slots are placed Shift places to the right of their answer index,
            // matching the text pass.
            for (int i = SecondRowFirstElementID - 1; i < TempAnswerArray.Length; i++)
            {
                int curntasnwerID = int.Parse(RnadomizArray[i]) + SecondRowFirstElementID - 1;

                int tempId = i + Shift;
                Trace("Raw 2 Image Elemet: " + i + " is:" + curntasnwerID + " Answer is: " + TempAnswerArray[curntasnwerID]);
                ConnectRawImageArray[tempId].gameObject.SetActive(true);
                string ImageTXTPath = ImageFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/P_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1) + "_" + (CurrentSubTextOfParagraphID + 1) + "_D" + (int.Parse(RnadomizArray[i]) + 1);
                Trace(ImageTXTPath);
                Texture ImageTEMP = Resources.Load(ImageTXTPath) as Texture;
                ConnectRawImageArray[tempId].texture = ImageTEMP;


            }

        }
    }
    /// <summary>
    /// Fills text slots for whichever rows are text, tinting their buttons. The first row takes
    /// shuffled answers from the first half and the second row from the second half.
    /// </summary>
    private void AddConnectText(bool AddToFirstRaw, bool AddToSecondRaw, int SecondRowFirstElementID, string[] TempAnswerArray, string[] RnadomizArray)
    {
        Trace("TEXT: RAW 1: " + AddToFirstRaw + " RAW 3: " + AddToSecondRaw);
        if (AddToFirstRaw)
        {
            for (int i = 0; i < SecondRowFirstElementID - 1; i++)
            {
                int curntasnwerID = int.Parse(RnadomizArray[i]);
                Trace("Raw 1 Text Elemet: " + i + " is:" + curntasnwerID + " Answer is: " + TempAnswerArray[curntasnwerID]);

                ConnectRawImageArray[i].gameObject.SetActive(true);
                ChangeBouttonColor(ConnectRawImageArray[i].GetComponent<Button>(), TextConnectColoer);
                ConnectTextArray[i].gameObject.SetActive(true);
                ConnectTextArray[i].text = TempAnswerArray[curntasnwerID];

            }

        }

        // Stored in a field because ClickOnConnectBoutton needs the same offset to map a clicked
        // slot back to its shuffled id.
        Shift_IfConnectLesThanMax = ShiftIfConnectLesThanMax(ConnectTextArray.Length, TempAnswerArray.Length);
        if (AddToSecondRaw)
        {

            for (int i = SecondRowFirstElementID - 1; i < TempAnswerArray.Length; i++)
            {
                int curntasnwerID = int.Parse(RnadomizArray[i]) + SecondRowFirstElementID - 1;

                int tempId = i + Shift_IfConnectLesThanMax;
                Trace("Raw 2 Text Elemet: " + i + " is:" + curntasnwerID + " Answer is: " + TempAnswerArray[curntasnwerID]);
                ConnectRawImageArray[tempId].gameObject.SetActive(true);
                ChangeBouttonColor(ConnectRawImageArray[tempId].GetComponent<Button>(), TextConnectColoer);
                ConnectTextArray[tempId].gameObject.SetActive(true);
                ConnectTextArray[tempId].text = TempAnswerArray[curntasnwerID];
            }

        }
    }
    //Connect vars
    int SecondRowFirstElementID;
    /// <summary>
    /// Offset of the second row, written by AddConnectText on each redraw of a matching step.
    /// </summary>
    int Shift_IfConnectLesThanMax;
    /// <summary>
    /// Handles one click on a matching slot. The first click is highlighted and remembered. A
    /// second click on the same slot clears the selection, and a second click on another slot is
    /// judged, a matched pair gets a line, and the selection is cleared.
    /// </summary>
    private void ClickOnConnectBoutton(int OrginalClickID)
    {
        if (ComplteConnectCleckidIDOrigianlID.Contains(OrginalClickID))
        {
            Trace("You Answred it before:");

            //Do nothing
        }
        else
        {
            Trace("You Clicked Connect Button With ID: " + OrginalClickID);
            string[] TempAnswerArray = RandomIdsForConnectPartes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, System.StringSplitOptions.None);
            // Slots per row: 4 shuffled ids give 2.
            int ConnectBTNoPerRaw = TempAnswerArray.Length / 2;



            int realClickID;


            for (int i = 0; i < ConnectCleckidIDOrigianlID.Count; i++)
            {
                Trace("ConnectCleckidIDOrigianlID " + i + " IS: " + ConnectCleckidIDOrigianlID[i]);
            }
            Trace(OrginalClickID + " XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");

            realClickID = 0;
            // Second-row clicks are shifted back to their answer index: with 8 slots and 4 parts,
            // click id 5 becomes 5 - 2 = 3, so entry 2 of the shuffled list is read.
            if (Shift_IfConnectLesThanMax > 0 && OrginalClickID >= SecondRowFirstElementID)
            {
                int tempOriginalClickId = OrginalClickID - Shift_IfConnectLesThanMax;
                realClickID = int.Parse(TempAnswerArray[tempOriginalClickId - 1]);
            }
            else
            {

                realClickID = int.Parse(TempAnswerArray[OrginalClickID - 1]);
            }

            if (ConnectCleckidID.Count == 0)
            {
                Trace("First elemnt Clikd " + realClickID);
                ConnectCleckidID.Add(realClickID);
                ConnectCleckidIDOrigianlID.Add(OrginalClickID);
                // The highlighted Outline marks the first pick until the pair is judged.
                HideOrShowOutLine(ConnectRawImageArray[OrginalClickID - 1].gameObject, false);
            }
            else
            {
                Trace("Second elemnt Clikd " + realClickID);
                ConnectCleckidID.Add(realClickID);
                ConnectCleckidIDOrigianlID.Add(OrginalClickID);

                if (ConnectCleckidIDOrigianlID[0] == ConnectCleckidIDOrigianlID[1])
                {
                    Trace("YOU CLICKD ON THE SAME BTN: " + ConnectCleckidIDOrigianlID[0] + " _ " + ConnectCleckidIDOrigianlID[1]);
                    ConnectCleckidID.Clear();
                    ConnectCleckidIDOrigianlID.Clear();
                    HideAllConnectOutLine();
                }
                else
                {
                    Trace("YOU *NOT* CLICKD ON THE SAME BTN: " + ConnectCleckidIDOrigianlID[0] + " _ " + ConnectCleckidIDOrigianlID[1]);
                    ConnectCleckidID.Sort();
                    // Both rows hold shuffled ids from 0 to per-row count - 1, so after sorting a
                    // pair matches when both clicks carry the same id. Ids 1 and 1 with 2 per row
                    // give 1 == 1 % 2, a match.
                    if (ConnectCleckidID[0] == ConnectCleckidID[1] % ConnectBTNoPerRaw)
                    {
                        Trace("Right Answer");
                        AnswersEffect(true);

                        // Both slots are recorded as done before the line is drawn, because
                        // Connect2ObjectWithLine picks its line from this count.
                        ComplteConnectCleckidIDOrigianlID.Add(ConnectCleckidIDOrigianlID[0]);
                        ComplteConnectCleckidIDOrigianlID.Add(ConnectCleckidIDOrigianlID[1]);
                        Connect2ObjectWithLine(ConnectCleckidIDOrigianlID[0], ConnectCleckidIDOrigianlID[1]);
                    }
                    else
                    {
                        Trace("Wrong Answer");
                        AnswersEffect(false);
                    }
                    HideAllConnectOutLine();
                    ConnectCleckidID.Clear();
                    ConnectCleckidIDOrigianlID.Clear();
                }


            }
        }



    }

    private void Connect2ObjectWithLine(int Object1_ID, int Object2_ID)
    {
        Object1_ID -= 1;
        Object2_ID -= 1;
        Trace("Try to connect: " + Object1_ID + " with " + Object2_ID);
        int linesConteiverID = (ComplteConnectCleckidIDOrigianlID.Count / 2) - 1;
        ConnectionLineContainer[linesConteiverID].gameObject.SetActive(true);
        UILineConnector CurntLineConnertor = ConnectionLineContainer[linesConteiverID].gameObject.GetComponent<UILineConnector>();
        CurntLineConnertor.transforms[0] = ConnectRawImageArray[Object1_ID].gameObject.GetComponent<RectTransform>();
        CurntLineConnertor.transforms[1] = ConnectRawImageArray[Object2_ID].gameObject.GetComponent<RectTransform>();

    }
    /// <summary>
    /// Clears the highlight on every matching slot.
    /// </summary>
    private void HideAllConnectOutLine()
    {
        for (int i = 0; i < ConnectRawImageArray.Length; i++)
        {
            HideOrShowOutLine(ConnectRawImageArray[i].gameObject, true);
        }
    }




    //TF-------
    private void Show_Tf_Icon()
    {
        Trace("We show ....TF ICON");

        TF_Panel.gameObject.SetActive(true);

    }
    /// <summary>
    /// Correct when the first answer entry is exactly YES.
    /// </summary>
    private void ClickOnTrueBoutton()
    {
        Trace("You click on true button");
        string[] ansArray = GetCurrentAnswersArray();
        if (ansArray[0] == Right_Xml_KeyWord)
        {
            Trace("Right Answer");
            AnswersEffect(true);
        }
        else
        {
            Trace("Wrong Answer");
            AnswersEffect(false);
        }
    }
    private void ClickOnFalseBoutton()
    {
        Trace("You click on false button");

        string[] ansArray = GetCurrentAnswersArray();
        if (ansArray[0] == False_Xml_KeyWord)
        {
            Trace("Right Answer");
            AnswersEffect(true);
        }
        else
        {
            Trace("Wrong Answer");
            AnswersEffect(false);
        }
    }
    /// <summary>
    /// Shows only the matching feedback image and plays audio/rightAns or audio/wrongAns from
    /// Resources on the shared effect source, which cuts off a clip that is still playing.
    /// </summary>
    private void AnswersEffect(bool RightAnswer)
    {
        right_AnswersCaseImageObject.gameObject.SetActive(RightAnswer);
        wrog_AnswersCaseImageObject.gameObject.SetActive(!RightAnswer);
        AudioClip right_wrong_soundCLip;
        if (RightAnswer)
        {
            right_wrong_soundCLip = (AudioClip)Resources.Load("audio/rightAns", typeof(AudioClip));
        }
        else
        {
            right_wrong_soundCLip = (AudioClip)Resources.Load("audio/wrongAns", typeof(AudioClip));
        }
        right_wrong_SoundEffectAudioSource.clip = right_wrong_soundCLip;
        right_wrong_SoundEffectAudioSource.Play();
    }


    //MCQ-------
    private void Show_MCQ_Icon()
    {
        // The image panel is chosen when the first answer entry is IS_IMAGE; otherwise the text
        // panel is used.
        Trace("We show ....MCQ ICON");
        if (IsImageMCQQestion())
        {
            MCQImgePanel.gameObject.SetActive(true);
        }
        else
            MCQ_Panel.gameObject.SetActive(true);
    }
    /// <summary>
    /// Click ids are 1-based: if the shuffled list is "2_SBR_0_SBR_1", original answer 0 sits at
    /// position 1, so button 2 is right.
    /// </summary>
    private void ClickOnMCQBoutton(int ClickedButtonID)
    {
        Trace("You Click on MCQ button No.: " + ClickedButtonID);
        if (Get_Radomized_Right_Answer_ID() + 1 == ClickedButtonID)
        {
            Trace("Right Answer");
            AnswersEffect(true);
            ChangeBouttonColor(ChoosesTextBTNArray[ClickedButtonID - 1], RightColorChosesTEXT_BUTON);
        }
        else
        {

            Trace("Wrong Answer");
            AnswersEffect(false);
            ChangeBouttonColor(ChoosesTextBTNArray[ClickedButtonID - 1], WrongColorChosesTEXT_BUTON);
        }
    }
    /// <summary>
    /// Finds the position that holds original answer 0, which is the right one before shuffling;
    /// returns -1 if no entry is "0".
    /// </summary>
    private int Get_Radomized_Right_Answer_ID()
    {
        string[] RndIDsArray = RandomIdsForMCQChoswes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, System.StringSplitOptions.None);
        for (int i = 0; i < RndIDsArray.Length; i++)
        {
            if (RndIDsArray[i] == "0")
            {
                return i; //The id of the rigth answer

            }
        }
        return -1;
    }
    /// <summary>
    /// Turns on one choice per answer part. With answers "A_SBR_B_SBR_C" and shuffle
    /// "2_SBR_0_SBR_1", the buttons read C, A, B.
    /// </summary>
    private void SetMCQText()
    {
        string[] AnswersArray = GetCurrentAnswersArray();
        string[] RndIDsArray = RandomIdsForMCQChoswes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, System.StringSplitOptions.None);
        if (IsImageMCQQestion())
        {

            for (int i = 0; i < AnswersArray.Length; i++)
            {
                ChoosesImageComponnetArray[i].gameObject.SetActive(true);

                // Choice images load from ".../P_{para}_{sub}_{n}", where n is the shuffled id at
                // this position plus 1.
                string ImagePath = ImageFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/P_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1) + "_" + (CurrentSubTextOfParagraphID + 1) + "_" + (int.Parse(RndIDsArray[i]) + 1);
                Trace("MCQ image path: " + ImagePath);
                Texture ImageTEMP = Resources.Load(ImagePath) as Texture;
                ChoosesImageComponnetArray[i].texture = ImageTEMP;


            }
        }
        else
        {
            for (int i = 0; i < AnswersArray.Length; i++)
            {
                // Needs at least as many buttons as there are answer parts.
                ChoosesTextBTNArray[i].gameObject.SetActive(true);

                //Auto Size dosnt work in texbtn so we maulay test it to fit in generl in lesosn paser-------------
                ChoosesTextBTNArray[i].GetComponentInChildren<Text>().text = AnswersArray[int.Parse(RndIDsArray[i])];
            }
        }
    }
    private bool IsImageMCQQestion()
    {
        string[] ansArray = GetCurrentAnswersArray();
        // Only the first answer entry decides whether the choices are images.
        return (removeExtraSpaces(ansArray[0]) == Xml_is_ImageKeyword) ? true : false;
    }
    //COMPLETE----
    private void Show_COM_Icon()
    {
        Trace("We show ....COM ICON");

        CompleteAnsPanel.gameObject.SetActive(true);
    }
    /// <summary>
    /// Fills the input with the first answer entry.
    /// </summary>
    private void ClickOnShowMyAnswer()
    {
        Trace("You Click on Show My Answer");
        ShowRightAnsInComplteCase();
    }
    private void ClickOnCheckMyAnswer()
    {
        string MyAnsWer = CompleteInputTextField.text;
        string[] ansArray = GetCurrentAnswersArray();
        Trace("You Click on Check My Answer And your answer is: " + MyAnsWer + " And right answer is: " + ansArray[0]);

        // With several accepted answers any one of them counts as right, and the input is left as
        // typed.
        if (ansArray.Length > 1)
        {
            Trace("Is Mulit Ans!");
            for (int i = 0; i < ansArray.Length; i++)
            {
                if(comapirAnswers(ansArray[i], MyAnsWer))
                {
                    Trace("Right Answer");
                    AnswersEffect(true);
                    return;
                }
            }
            Trace("Wrong Answer");
            AnswersEffect(false);


        }
        else
        {
            Trace("Is Singel Ans!");
            // A single answer that matches is also written back in its stored form.
            if (comapirAnswers  (ansArray[0], MyAnsWer))
            {
                Trace("Right Answer");
                AnswersEffect(true);
                ShowRightAnsInComplteCase();
            }
            else
            {
                Trace("Wrong Answer");
                AnswersEffect(false);
            }
        }
    }

    /// <summary>
    /// Comparison ignores case, tabs, extra inner spaces and leading or trailing spaces.
    /// </summary>
    bool comapirAnswers(string str1, string str2)
    {
        return removeExtraSpaces(str1.ToLower()) == removeExtraSpaces(str2.ToLower());
    }

    /// <summary>
    /// Collapses runs of two or more spaces to one, removes tabs and trims spaces at both ends: "
    /// a   b\t " becomes "a b". Null or empty input comes back unchanged, and newlines are kept.
    /// </summary>
    string removeExtraSpaces(string str) //Trim and remve extra spaces
    {
        if (string.IsNullOrEmpty(str)) { return str; }
        str = System.Text.RegularExpressions.Regex.Replace(str, " {2,}", " ");
        str = str.Replace("\t", "");
        while (str.Length > 0 && str[0]==' ')
            str = str.Remove(0,1);

        while (str.Length > 0 && str[str.Length-1] == ' ')
            str = str.Remove(str.Length-1);

        return str;
        
    }
    /// <summary>
    /// Shows the first answer entry, the same one the single-answer check compares with.
    /// </summary>
    private void ShowRightAnsInComplteCase()
    {
        CompleteInputTextField.text = GetCurrentAnswersArray()[0];
    }
    private void EmptyCompleteText()
    {
        CompleteInputTextField.text = "";
    }
    /// <summary>
    /// Resets every question panel to its hidden default and clears the matching selections, done
    /// pairs and lines, so the next step starts clean.
    /// </summary>
    private void hideAllQestionsElelments()
    {

        Trace("We hide....All Question elements");
        //TF------
        TF_Panel.gameObject.SetActive(false);


        //MCQ----
        for (int i = 0; i < maxButtonNumber; i++)
        {
            ChangeBouttonColor(ChoosesTextBTNArray[i], DefColorChosesTEXT_BUTON);
            ChoosesTextBTNArray[i].gameObject.SetActive(false);
        }

        MCQ_Panel.gameObject.SetActive(false);

        for (int i = 0; i < ChoosesImageComponnetArray.Length; i++)
        {
            ChoosesImageComponnetArray[i].gameObject.SetActive(false);

        }
        MCQImgePanel.gameObject.SetActive(false);


        //COMPLTE----
        CompleteAnsPanel.gameObject.SetActive(false);

        //CONNECT -----
        ConnectMainPanel.gameObject.SetActive(false);
        for (int i = 0; i < ConnectRawImageArray.Length; i++)
        {
            ConnectRawImageArray[i].gameObject.SetActive(false);
            // Removing the texture stops a previous matching picture from showing when the slot is
            // reused.
            ConnectRawImageArray[i].texture = null;

            ChangeBouttonColor(ConnectRawImageArray[i].GetComponent<Button>(), ImageConnectColoer);


            HideOrShowOutLine(ConnectRawImageArray[i].gameObject, true);
        }

        for (int i = 0; i < ConnectTextArray.Length; i++)
        {
            ConnectTextArray[i].gameObject.SetActive(false);
        }
        ConnectCleckidID.Clear();
        ConnectCleckidIDOrigianlID.Clear();
        ComplteConnectCleckidIDOrigianlID.Clear();

        //--- Coonect Line
        AllLinesContainer.gameObject.SetActive(false);
        for (int i = 0; i < ConnectionLineContainer.Count; i++)
        {
            ConnectionLineContainer[i].gameObject.SetActive(false);

            UILineConnector CurntLineConnertor = ConnectionLineContainer[i].gameObject.GetComponent<UILineConnector>();
            CurntLineConnertor.transforms[0] = DummyPoint0.gameObject.GetComponent<RectTransform>(); //Must assnigh to dummy point SINCE IS WAIT TILL THE FINAL FRAME
            CurntLineConnertor.transforms[1] = DummyPoint1.gameObject.GetComponent<RectTransform>();
        }
    }
    /// <summary>
    /// An Outline distance of zero hides the highlight, and (6, -6) shows it; every object passed
    /// in must have an Outline component.
    /// </summary>
    void HideOrShowOutLine(GameObject GObj, bool Hide)
    {
        if (Hide)
        {
            GObj.GetComponent<Outline>().effectDistance = new Vector2(0, 0);
        }
        else
        {
            GObj.GetComponent<Outline>().effectDistance = new Vector2(6, -6);
        }
    }
    /// <summary>
    /// Normal, highlighted and pressed colors are set alike so the tint does not change on hover or
    /// press; ColorBlock is a struct, so it is copied, edited and assigned back.
    /// </summary>
    void ChangeBouttonColor(Button BTN, Color clr)
    {
        ColorBlock colorBlock = BTN.colors;
        colorBlock.normalColor = clr;
        colorBlock.pressedColor = clr;
        colorBlock.highlightedColor = clr;
        BTN.colors = colorBlock;

    }

    //--------



    //Set The 3 Object --Image titel-subText    
    private void setHeaderTex()
    {
        // The header is read from the XML paragraph at the current position.
        string HeaderTxt = AllParagraphsHedersTXT_Array[randomParagraphsIIDsList[CurrentParagraphID]];
        HeaderTextObject.gameObject.SetActive(true); //Set header always on
        HeaderTextObject.text = "";

        // Spaces are removed before the NULLTEXT check, so " NULL TEXT " also hides the header.
        if (HeaderTxt.Replace(" ", "") != Null_text_Xml_KeyWord)
        {
            // Regex.Unescape turns escape sequences written in the XML, such as \n, into real
            // characters.
            HeaderTextObject.text = Regex.Unescape(HeaderTxt); //Set to Header     
            // The header fades in only on the first sub-text, so it does not replay while stepping
            // inside the paragraph.
            if (CurrentSubTextOfParagraphID == 0)
            {
                UIAnimation.FadeIn(HeaderTextObject.gameObject);
            }
        }
        else
        {
            HeaderTextObject.gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// Shows the sub-text at its original size, or hides it when it is NULLTEXT (spaces ignored).
    /// </summary>
    private void setSubText(string CurntSub)
    {
        ParegraphSubTextObject.text = "";
        if (CurntSub.Replace(" ", "") != Null_text_Xml_KeyWord)
        {
            ParegraphSubTextObject.gameObject.SetActive(true);
            ParegraphSubTextObject.text = Regex.Unescape(CurntSub); //Set to Header  

            ResizeSubTextObjectInCaseNoPictuer(false);
            UIAnimation.FadeIn(ParegraphSubTextObject.gameObject);
        }
        else
        {
            ParegraphSubTextObject.text = "";
            ParegraphSubTextObject.gameObject.SetActive(false); //Hide when null
        }

    }





    /// <summary>
    /// Shows the step's texture sized from its own aspect ratio, or hides the container and lets a
    /// normal paragraph's text take the free space.
    /// </summary>
    private void setImage(string CurntSubtext)
    {
        ImageContainer_FullScreen.gameObject.SetActive(false);
        if (ImageForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID] != null)
        {
            ImageContainer.gameObject.SetActive(true);


            ImageContainer_FullScreen.gameObject.SetActive(true);

            ImageContainerComponent.texture = ImageForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID];
            ImageContainerComponent_FullScreen.texture = ImageForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID];


            // These are the pixel sizes of the texture just assigned, used for the aspect ratio.
            float imageHight = ImageContainer.texture.height;
            float imageWidth = ImageContainer.texture.width;

            //Size like the subText
            if (ImageContainer.rectTransform.rect.width > main_Refrence_width)
            {
                Image_ASpecRatFilterComp.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
            }
            else
            {
                Image_ASpecRatFilterComp.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
            }

            // A text-free step gives the image the text's height as well, for example 300 + 400 =
            // 700 when the text was 300 and the picture 400.
            if (CurntSubtext == Null_text_Xml_KeyWord)
            {
                ImageContainer.rectTransform.sizeDelta = new Vector2(imageWidth, OrigianlSubTextHeight + OrignalPicHight);

            }
            else
            {
                ImageContainer.rectTransform.sizeDelta = new Vector2(imageWidth, OrignalPicHight);

            }

            // Aspect ratio is width over height: a 1200x800 texture gives 1.5.
            Image_ASpecRatFilterComp.aspectRatio = imageWidth / imageHight;
            // A container wider than the 1440 reference width is reset to 1440 wide at the
            // original picture height.
            if (ImageContainer.rectTransform.rect.width > main_Refrence_width)
            {
                Image_ASpecRatFilterComp.aspectRatio = imageWidth / imageHight;
                ImageContainer.rectTransform.sizeDelta = new Vector2(main_Refrence_width, OrignalPicHight);


            }




            Trace("----Aspict raio-------> " + Image_ASpecRatFilterComp.aspectRatio);

            // The full-screen copy gets the same texture and ratio but is left hidden here.
            Image_ASpecRatFilterComp_FullScreen.aspectRatio = Image_ASpecRatFilterComp.aspectRatio;

            ImageContainer_FullScreen.gameObject.SetActive(false);

            UIAnimation.FadeIn(ImageContainer.gameObject);

        }
        else
        {
            ImageContainer.gameObject.SetActive(false);
            // Only NRL steps with real text grow the text box into the space of the missing
            // picture.
            if (CurntSubtext != Null_text_Xml_KeyWord && AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == Normal_ParagraphKeyWord)
            {
                ResizeSubTextObjectInCaseNoPictuer(true);
            }


        }
    }




    /// <summary>
    /// Maps a play position to an XML paragraph index; built in readLessonXmlFile as a permutation
    /// of all indices.
    /// </summary>
    private List<int> randomParagraphsIIDsList;
    /// <summary>
    /// With no picture the text box gains the picture's height; otherwise it goes back to the size
    /// measured in Start.
    /// </summary>
    private void ResizeSubTextObjectInCaseNoPictuer(bool noPic)
    {
        if (noPic)
        {
            ParegraphSubTextObject.rectTransform.sizeDelta = new Vector2(OrigianlSubTextWidth, OrigianlSubTextHeight + OrignalPicHight);
        }
        else
        {
            ParegraphSubTextObject.rectTransform.sizeDelta = new Vector2(OrigianlSubTextWidth, OrigianlSubTextHeight);
        }
    }


    //sounds and clear lesosn --------------------------------------------

    public void StopingSoundPlayer()
    {
        Sound_Player.StopAllSounds();
    }
    public void SendSoundsToPlay()
    {
        // For step 1 at XML paragraph 2, sub-text 1 the queue is T, S_2, S_2_1 under
        // "{folder}/units/unit{U}/lesson{L}/"; later sub-texts queue only S_2_{n}.
        string CurnttFolderName = SoundFolderName + "/" + unitsFname + "/";

        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@ CurrentStep= " + CurrentStep);
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@ CurrentSubTextOfParagraphID= " + CurrentSubTextOfParagraphID);
        List<string> tempSortSoundList = new List<string>();
        if (CurrentStep == 1)
            tempSortSoundList.Add(CurnttFolderName + "unit" + UnitID + "/lesson" + lessonID + "/T");

        if (CurrentSubTextOfParagraphID == 0)
            tempSortSoundList.Add(CurnttFolderName + "unit" + UnitID + "/lesson" + lessonID + "/S_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1));

        tempSortSoundList.Add(CurnttFolderName + "unit" + UnitID + "/lesson" + lessonID + "/S_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1) + "_" + (CurrentSubTextOfParagraphID + 1));

        Sound_Player.PlaySounds(tempSortSoundList);

        // Only normal paragraphs arm auto play, so question steps wait for the user.
        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == Normal_ParagraphKeyWord)
        {
            WaiteforSoundEnd = true;
        }

    }


    /// <summary>
    /// Resets lesson data, listeners and matching state so StrartLesson can load another lesson;
    /// any exception is swallowed so unloading always completes.
    /// </summary>
    public void UnloadLesson()
    {

        try
        {
            StopingSoundPlayer();
            //Maulally clear objects -----------
            
            UnitID = 0;

            lessonID = 0;
            LessonName = "";
            RemoveBouttonListener();
            CountOfParagraphes = 0;

            TotalSteps = 0;

            // Array.Clear sets the elements to null or 0 but keeps the arrays' lengths.
            ClearArray(AllParagraphesType_Array);
            ClearArray(AllParagraphsHedersTXT_Array);
            ClearArray(AllParagraphsHedersAnimation_Array);
            ClearArray(NumberOfTextPartesForEachParagraph_Array);

            AllSubTextTXT_2D_List.Clear();
            AllSubTextAnimation_2D_List.Clear();
            ImageForParagraphes_2D_List.Clear();
            AnswersTextForParagraphes_2D_List.Clear();
            RandomIdsForMCQChoswes_2D_List.Clear();
            RandomIdsForConnectPartes_2D_List.Clear();

            ConnectCleckidID.Clear();
            ConnectCleckidIDOrigianlID.Clear();
            ComplteConnectCleckidIDOrigianlID.Clear();
            HideAndEmptyVideoPlayer();

        }
        catch (System.Exception)
        {

        }
    }
    /// <summary>
    /// The player is hidden by scaling its container to zero, so its GameObject stays active.
    /// </summary>
    public void HideAndEmptyVideoPlayer()
    {
        VideoPlayer.stop();
        VideoContanir.transform.localScale = new Vector3(0, 0, 0);
        VideoPlayer.stop();
    }
    /// <summary>
    /// Stops the player before showing it, so the new playlist starts from a stopped state.
    /// </summary>
    private void ShowVideoPlayer()
    {
        VideoPlayer.stop();
        VideoContanir.transform.localScale = new Vector3(1, 1, 1);

    }
    /// <summary>
    /// Sets every element to its default value; a failing call (such as a null array) is logged and
    /// ignored.
    /// </summary>
    private void ClearArray(System.Array arr)
    {
        try
        {
            System.Array.Clear(arr, 0, arr.Length);

        }
        catch (System.Exception)
        {
            Debug.Log("Cant clear array ");

        }
    }



    /// <summary>
    /// Stops sound and video but keeps the position, so the lesson can resume from it.
    /// </summary>
    public void StopLesson()

    {
        StopingSoundPlayer();
        VideoPlayer.stop();
    }
    /// <summary>
    /// Returns to the first step with the same play order, since SetUpScreen does not reshuffle.
    /// </summary>
    public void ReStratLesson()

    {
        _TraceBoardControlerContaner.gameObject.SetActive(false);
        SetUpScreen();

        CurrentIDBeforWating = -1;
    }


    //Traceing--------------------
    private void Trace(string txt)
    {
        // An empty log gets the text itself; otherwise the text is added on a new line.
        Debug.Log(txt);
        if (TraceTXT.text == "")
        {
            TraceTXT.text = txt;
        }
        else
        {
            TraceTXT.text = TraceTXT.text + "\n" + txt;
        }

    }

    //Radomization Tols----
    private int[] GenerateRandomIntArray(int Arrlenght, int excludeNumber = -1)
    {
        // Builds a permutation of 0..Arrlenght-1 by drawing random values and skipping any already
        // placed. Free slots hold excludeNumber, so with -1 they never equal a drawn value.
        int[] CurntIntArr = new int[Arrlenght];
        int tempRan;

        //Fuill it to avoid generete umber that alredy in array
        for (int i = 0; i < Arrlenght; i++)
        {
            CurntIntArr[i] = excludeNumber;
        }

        int filledCount = 0;
        while (filledCount < Arrlenght)
        {
            tempRan = Random.Range(0, Arrlenght);
            if (!searchInIntArray(CurntIntArr, tempRan))
            {
                CurntIntArr[filledCount] = tempRan;
                filledCount++;
            }
        }

        return CurntIntArr;
    }
    /// <summary>
    /// Joins with the separator: [2, 0, 1] gives "2_SBR_0_SBR_1". The array needs at least one
    /// element.
    /// </summary>
    private string convertIntArrayToStringWithSeperator(int[] intArr)
    {
        string stringArray;
        stringArray = intArr[0].ToString();

        for (int i = 1; i < intArr.Length; i++)
        {
            stringArray = stringArray + Xml_Seperator + intArr[i].ToString();
        }
        Trace("The Mirged Array is: " + stringArray);
        return stringArray;
    }

    /// <summary>
    /// Linear search that returns true on the first equal element.
    /// </summary>
    private bool searchInIntArray(int[] Array, int number)
    {
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i] == number)
            {
                return true;
            }
        }
        return false;
    }
   
}
