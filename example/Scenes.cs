// The host's part of Unity: builds in code each scene that the scripts load, as the editor's scenes
// did: the objects, each script's inspector fields, the controls bound to the scripts' public
// handlers, and the prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Video;

/// <summary>
/// Player.Load marks the previous scene's objects destroyed and empties its object, behaviour and
/// coroutine lists before calling a Build method, so each builder creates its whole scene from
/// nothing. Player.Frame is the only place that calls Start, and the build runs before the next
/// frame. So every inspector field set here after AddComponent is in place before any script's
/// Start reads it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Fills Player.Scenes, the table that Player.Load looks names up in. It has to run before
    /// Player.Main, or even the first scene fails with the build-settings error. Assigning by key
    /// means a second call only replaces the same seven entries. The keys are the names the scripts
    /// load by, such as "IntroScene", which BuildActivation sets as Activation's OtherScene.
    /// </summary>
    public static void Register()
    {
        Player.Scenes["Activation"] = BuildActivation;
        Player.Scenes["IntroScene"] = BuildIntro;
        Player.Scenes["Main"] = BuildMain;
        Player.Scenes["InterActive0"] = BuildLessons;
        Player.Scenes["InterActive1"] = BuildDrawingBoard;
        Player.Scenes["EBook0"] = BuildEBook;
        Player.Scenes["YouTubeList"] = BuildYouTubeList;
    }

    // The editor's event trigger for the start and end of a drag: calls what the scene binds to them.
    public class DragTrigger : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Both events start as empty instances, so Invoke always has an event to call even before
        /// the scene adds a listener. BuildLessons binds the video slider's handlers to them.
        /// </summary>
        public UnityEvent onBeginDrag = new UnityEvent(), onEndDrag = new UnityEvent();
        /// <summary>
        /// The pointer data is dropped, because the bound listeners take no arguments.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData) => onBeginDrag.Invoke();
        public void OnEndDrag(PointerEventData eventData) => onEndDrag.Invoke();
    }

    /// <summary>
    /// Every object in the scenes is made here. SetParent with worldPositionStays false keeps the
    /// child's local position, rotation and scale as they are. With active false, Player.Active
    /// leaves out the object and all its children, so show, click and Find cannot reach them until
    /// a script activates it.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    /// <summary>
    /// The text defaults to empty, so show still lists the label as "Name: " with nothing after it.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// An Image is added beside the Button, as a UI button made in the editor has one. The caption
    /// goes on a child named "Text". Player.Click matches a button by its own name or by any Text
    /// beneath it, so "click Lessons" finds the main menu's button either way. A null onClick
    /// leaves the button with no handler; the scripts get such buttons through their fields, as
    /// with TrueButton and NextButton.
    /// </summary>
    static Button Btn(string name, GameObject parent, string label = null, UnityAction onClick = null)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        if (label != null) Label("Text", button.gameObject, label);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The child label becomes textComponent, where the typed text is shown; BuildEBook reads it
    /// back from there.
    /// </summary>
    static InputField Field(string name, GameObject parent)
    {
        var field = Add<InputField>(name, parent);
        field.textComponent = Label("Text", field.gameObject);
        return field;
    }

    /// <summary>
    /// isOn is set before the listener is added, so the starting value never reaches the handler.
    /// For example, the lesson's AutoPlay toggle starts off without calling SetAutoPlay.
    /// </summary>
    static Toggle Check(string name, GameObject parent, bool on, UnityAction<bool> changed)
    {
        var toggle = Add<Toggle>(name, parent);
        toggle.isOn = on;
        toggle.onValueChanged.AddListener(changed);
        return toggle;
    }

    /// <summary>
    /// Value and size are set before any listener is added, for the same reason as in Check. In a
    /// Unity scrollbar both run from 0 to 1: value is the handle's position and size is the share
    /// of the track the handle covers. For example, the e-book's horizontal bar has 0.5 and 0.5,
    /// which puts a half-length handle in the middle.
    /// </summary>
    static Scrollbar Bar(string name, GameObject parent, float value, float size, UnityAction<float> changed = null)
    {
        var bar = Add<Scrollbar>(name, parent);
        bar.value = value;
        bar.size = size;
        if (changed != null) bar.onValueChanged.AddListener(changed);
        return bar;
    }

    /// <summary>
    /// Each picture gets an AspectRatioFitter alongside its RawImage.
    /// </summary>
    static RawImage Picture(string name, GameObject parent, bool active = true)
    {
        var image = Add<RawImage>(name, parent, active);
        image.gameObject.AddComponent<AspectRatioFitter>();
        return image;
    }

    /// <summary>
    /// Everything hangs under one "Canvas" root, which carries the Activation script. The message
    /// label and the four serial fields sit inside ActivationPanel, so deactivating that panel
    /// hides them together. The debug label and the Deactivate button are direct children of the
    /// canvas, so they stay shown regardless of the panel.
    /// </summary>
    static void BuildActivation()
    {
        var canvas = Go("Canvas");
        var panel = Go("ActivationPanel", canvas);
        var activation = canvas.AddComponent<Activation>();
        activation.ActivationPanel = panel;
        activation.MSG_Text_Object = Label("Message", panel).gameObject;
        activation.DEBUG_MSG_Text_Object = Label("Debug", canvas).gameObject;
        activation.Serial_TextOB_1 = Field("Serial1", panel);
        activation.Serial_TextOB_2 = Field("Serial2", panel);
        activation.Serial_TextOB_3 = Field("Serial3", panel);
        activation.Serial_TextOB_4 = Field("Serial4", panel);
        // The Activate button calls SendSerialFromGUI, and its object is also handed to the
        // script.
        activation.Activate_Button = Btn("Activate", panel, "Activate", activation.SendSerialFromGUI).gameObject;
        activation.DeActivate_Button = Btn("Deactivate", canvas, "Deactivate", activation.OpenDeActivePanel).gameObject;
        // The confirmation panel is built active; its Yes and No buttons call ConfirmDeActive and
        // HideDeActivePanel.
        var confirmation = Go("DeactivateConfirmationPanel", canvas);
        Label("Question", confirmation, "Deactivate this device?");
        Btn("Yes", confirmation, "Yes", activation.ConfirmDeActive);
        Btn("No", confirmation, "No", activation.HideDeActivePanel);
        activation.DeactivateConfirmationPanel = confirmation;
        activation.OtherScene = "IntroScene";
        activation.SerialIsMust = true;
        // The licence server's addresses: a setting where one is given, else the script's own.
        activation.ActivationWebAdress = Environment.GetEnvironmentVariable("PROGRAM_ACTIVATION_URL") ?? activation.ActivationWebAdress;
        activation.DeactivationWebAdress = Environment.GetEnvironmentVariable("PROGRAM_DEACTIVATION_URL") ?? activation.DeactivationWebAdress;
    }

    /// <summary>
    /// The RawImage, the VideoPlayer and the AudioSource share one "Video" object. The clip is
    /// taken from Resources under "video/intro" when the scene is built.
    /// </summary>
    static void BuildIntro()
    {
        var canvas = Go("Canvas");
        var screen = Add<RawImage>("Video", canvas);
        var intro = canvas.AddComponent<StreamVideo>();
        intro.Video_Port = screen;
        intro.Video_Player = screen.gameObject.AddComponent<VideoPlayer>();
        intro.Video_Player.clip = Resources.Load<VideoClip>("video/intro");
        intro.Audio_Source = screen.gameObject.AddComponent<AudioSource>();
        intro.OtherScene = "Main";
        // A Button on the screen itself makes the whole video clickable as "Video", and clicking
        // it calls ClickOnVideo.
        screen.gameObject.AddComponent<Button>().onClick.AddListener(intro.ClickOnVideo);
    }

    /// <summary>
    /// Lessons, Drawing board and E-book get no onClick here; they go to MainMenuScreen through
    /// StartBton and EBStartBton. The YouTube handler belongs to a loader component that is added
    /// to the canvas within the same expression.
    /// </summary>
    static void BuildMain()
    {
        var canvas = Go("Canvas");
        var buttons = Go("Buttons", canvas);
        var menu = canvas.AddComponent<MainMenuScreen>();
        menu.BottonContaner = buttons;
        menu.StartBton = new[] { Btn("Lessons", buttons, "Lessons"), Btn("DrawingBoard", buttons, "Drawing board") };
        menu.EBStartBton = new[] { Btn("EBook", buttons, "E-book") };
        Btn("YouTube", buttons, "YouTube", canvas.AddComponent<load_YouTubeList_Scene_Loader>().load_YouTubeList_Scene);
        Btn("Exit", buttons, "Exit", menu.CloseApp);
        menu.LoadingSign = Add<RawImage>("Loading", canvas);
        // ScreenDim, Display and Tools are separate roots outside the canvas. Tools' component is
        // given the transform of Background, a child of the canvas.
        Go("ScreenDim").AddComponent<ScreenDim>();
        Go("Display").AddComponent<DisplayChangeResi>();
        Go("Tools").AddComponent<Itools>().rt = (RectTransform)Go("Background", canvas).transform;
    }

    /// <summary>
    /// The hidden "Trace" label is built inactive, so show never lists it. One instance is shared
    /// as TraceTXT by SoundPlayer, LessonHanderl and StartApp. Everything except the trace board is
    /// nested under MainCanvas or the LessonCanvas inside it.
    /// </summary>
    static void BuildLessons()
    {
        var main = Go("MainCanvas");
        var mainCanvas = main.AddComponent<Canvas>();
        var trace = Label("Trace", main, active: false);

        // The lesson canvas and its scripts start before StartApp, as the project's script order had it.
        var lessonGo = Go("LessonCanvas", main);
        var lessonCanvas = lessonGo.AddComponent<Canvas>();
        // Player.Frame calls Start in the order that the behaviours were registered. Adding
        // StartApp's AddComponent above these lines would therefore make its Start run before
        // LessonHanderl's.
        var lesson = lessonGo.AddComponent<LessonHanderl>();
        var sound = lessonGo.AddComponent<SoundPlayer>();
        lessonGo.AddComponent<AudioSource>();
        sound.TraceTXT = trace;
        lesson.MainAppCanvas = mainCanvas;
        lesson.TraceTXT = trace;
        lesson.Sound_Player = sound;
        lesson.LessonNameTextObject = Label("LessonName", lessonGo);
        lesson.HeaderTextObject = Label("Header", lessonGo);
        lesson.ParegraphSubTextObject = Label("Paragraph", lessonGo);
        lesson.ParegraphSubTextObject.rectTransform.sizeDelta = new Vector2(800, 200);
        lesson.ImageContainer = Picture("Image", lessonGo);
        lesson.ImageContainer.rectTransform.sizeDelta = new Vector2(400, 300);
        lesson.ImageContainer_FullScreen = Picture("FullScreenImage", lessonGo);

        lesson.TF_Panel = Go("TFPanel", lessonGo);
        lesson.TrueButton = Btn("True", lesson.TF_Panel, "True");
        lesson.FalseButton = Btn("False", lesson.TF_Panel, "False");
        lesson.MCQ_Panel = Go("MCQPanel", lessonGo);
        // Four text choices named Choice1 to Choice4 are made. Their captions start empty, so
        // until a script fills them they can be clicked only by name.
        lesson.ChoosesTextBTNArray = Enumerable.Range(1, 4).Select(i => Btn("Choice" + i, lesson.MCQ_Panel, "")).ToArray();
        lesson.MCQImgePanel = Go("MCQImagePanel", lessonGo);
        lesson.ChoosesImageComponnetArray = Enumerable.Range(1, 4).Select(i => Picture("ImageChoice" + i, lesson.MCQImgePanel)).ToArray();
        // The Buttons are added to the same objects as the image choices. Index i therefore lines
        // up across the two arrays: ChoRawImageBTNsArray[2] is on ChoosesImageComponnetArray[2].
        lesson.ChoRawImageBTNsArray = lesson.ChoosesImageComponnetArray.Select(image => image.gameObject.AddComponent<Button>()).ToArray();

        var connect = Go("ConnectPanel", lessonGo);
        lesson.ConnectMainPanel = connect;
        // Eight slots, Connect1 to Connect8, each hold a RawImage, a Button, an Outline and a Text
        // child. ConnectTextArray[i] is the child of ConnectRawImageArray[i].
        lesson.ConnectRawImageArray = Enumerable.Range(1, 8).Select(i => Add<RawImage>("Connect" + i, connect)).ToArray();
        // The lambda adds components as a side effect. ToArray runs it exactly once per slot, in
        // order; enumerating the unmaterialised Select again would add a second Button and
        // Outline.
        lesson.ConnectTextArray = lesson.ConnectRawImageArray.Select(slot =>
        {
            slot.gameObject.AddComponent<Button>();
            slot.gameObject.AddComponent<Outline>();
            return Label("Text", slot.gameObject);
        }).ToArray();
        var lines = Go("ConnectLines", lessonGo);
        lesson.AllLinesContainer = lines;
        lesson.DummyPoint0 = Go("DummyPoint0", lines);
        lesson.DummyPoint1 = Go("DummyPoint1", lines);
        // Four line objects, Line1 to Line4, each with a renderer and a connector, sit beside the
        // two dummy points under ConnectLines. They are kept as a List, unlike the arrays above.
        lesson.ConnectionLineContainer = Enumerable.Range(1, 4).Select(i =>
        {
            var line = Go("Line" + i, lines);
            line.AddComponent<UILineRenderer>();
            line.AddComponent<UILineConnector>();
            return line;
        }).ToList();

        lesson.CompleteAnsPanel = Go("CompletePanel", lessonGo);
        lesson.CompleteInputTextField = Field("Answer", lesson.CompleteAnsPanel);
        lesson.ShowMyAnsweButton = Btn("ShowAnswer", lesson.CompleteAnsPanel, "Show answer");
        lesson.CheckMyAnsweButton = Btn("CheckAnswer", lesson.CompleteAnsPanel, "Check");
        lesson.right_AnswersCaseImageObject = Add<Image>("RightMark", lessonGo).gameObject;
        lesson.wrog_AnswersCaseImageObject = Add<Image>("WrongMark", lessonGo).gameObject;
        lesson.right_wrong_SoundEffectGameObgict = Add<AudioSource>("AnswerSound", lessonGo).gameObject;
        lesson.CurentStepText = Label("Step", lessonGo);
        lesson.NextButton = Btn("Next", lessonGo, "Next");
        lesson.PrevButton = Btn("Previous", lessonGo, "Previous");
        lesson.NextParagraphButton = Btn("NextParagraph", lessonGo, "Next paragraph");
        lesson.PrevParagraphButton = Btn("PreviousParagraph", lessonGo, "Previous paragraph");
        // The toggle starts off; each click passes SetAutoPlay the new state.
        lesson.AoutPToggleCom = Check("AutoPlay", lessonGo, false, lesson.SetAutoPlay);
        Btn("Repeat", lessonGo, "Repeat", lesson.RepeateParagraph);
        Btn("Stop", lessonGo, "Stop", lesson.StopLesson);

        // The lesson video player.
        var videoBox = Go("LessonVideo", lessonGo);
        var video = videoBox.AddComponent<VideoPlayerCont>();
        video.Video_Port = Add<RawImage>("VideoScreen", videoBox);
        video.Video_Player = video.Video_Port.gameObject.AddComponent<VideoPlayer>();
        video.Audio_Source = video.Video_Port.gameObject.AddComponent<AudioSource>();
        Btn("Play", videoBox, "Play", video.play);
        Btn("Pause", videoBox, "Pause", video.pause);
        Btn("StopVideo", videoBox, "Stop video", video.stop);
        video.nextBoutn = Btn("NextVideo", videoBox, "Next video", video.NextVideoClip);
        video.prevBoutn = Btn("PreviousVideo", videoBox, "Previous video", video.PreVideoClip);
        // Loop starts on. Its listener is added after isOn, so EnableLoop is not called at build
        // time.
        Check("Loop", videoBox, true, video.EnableLoop);
        video.Vid_Slider = Add<Slider>("VideoSlider", videoBox);
        // A "set VideoSlider 0.4" command first runs OnBeginDrag, which calls DreagSlider, and
        // then changes the value. A "drag VideoSlider" command runs OnEndDrag, which calls
        // ReleaseSlider. Together they reproduce grabbing and letting go of the handle.
        var drag = video.Vid_Slider.gameObject.AddComponent<DragTrigger>();
        drag.onBeginDrag.AddListener(video.DreagSlider);
        drag.onEndDrag.AddListener(video.ReleaseSlider);
        lesson.VideoContanir = videoBox;
        lesson.VideoPlayer = video;

        // The letter tracing board, over the trace board prefab "1".
        var traceBox = Go("TraceBoard", main);
        var board = traceBox.AddComponent<TraceBoardControler>();
        var boardArea = Go("BoardArea", traceBox);
        board._InstantiateResources = traceBox.AddComponent<InstantiateResources>();
        board._InstantiateResources.parentObject = boardArea;
        board.Titels = new[] { Label("Title0", traceBox, "Letters"), Label("Title1", traceBox, "Trace the letter") };
        board.RepeateButton = Btn("RepeatTrace", traceBox, "Repeat trace");
        Btn("NextLetter", traceBox, "Next letter", board.NextLetter);
        Btn("PreviousLetter", traceBox, "Previous letter", board.PrevLetter);
        // Registering the board under the path "1" takes it and every descendant out of the scene,
        // so its TraceMe scripts never start; only clones do. Player.Load empties the prefab table
        // on every scene load. Calling it inside the build therefore registers it again each time
        // this scene is entered.
        Player.Prefab(TraceBoardPrefab(), "1");
        lesson._TraceBoardControlerContaner = traceBox;
        lesson._TraceBoardControler = board;

        // StartApp is added last, after every object it is given exists. Its XML comes from the
        // folder "xml".
        var start = main.AddComponent<StartApp>();
        start.XmlFolder = "xml";
        start.TraceTXT = trace;
        start.LessonCanavas = lessonCanvas;
        start.ConnectMainPanel = connect;
        start.ConnectLinesCanvas = lines;
        start._TraceBoardControlerContaner = traceBox;
        start.VideoPlayerGameObject = videoBox;
        // A null parent makes each button a root, and Player.Prefab then takes it out of the
        // scene. The GetComponent runs on the prefab that Prefab returns.
        start.UnitButtonPrefab = Player.Prefab(Btn("UnitButton", null, "").gameObject).GetComponent<Button>();
        start.LessonButtonPrefab = Player.Prefab(Btn("LessonButton", null, "").gameObject).GetComponent<Button>();
        start.BouttonUnitsPanelPart1 = Go("UnitsPanel1", main);
        start.BouttonUnitsPanelPart2 = Go("UnitsPanel2", main);
        start.BouttonLessonsPanelPart1 = Go("LessonsPanel1", main);
        start.BouttonLessonsPanelPart2 = Go("LessonsPanel2", main);
        start.UnitNameLabel = Go("UnitNameLabel", main);
        start.UnitNameText = Label("UnitName", start.UnitNameLabel);
        // Back, Units and Exit get no handler here; StartApp receives them. Next lesson and
        // Previous lesson belong to StartApp but sit under the lesson canvas, so they hide
        // whenever that canvas is hidden.
        start.BackButton = Btn("Back", main, "Back");
        start.BackButton_Units = Btn("BackToUnits", main, "Units");
        start.ExitButton = Btn("Exit", main, "Exit");
        start.NextLessonButton = Btn("NextLesson", lessonGo, "Next lesson");
        start.PrevLessonButton = Btn("PreviousLesson", lessonGo, "Previous lesson");
        Btn("RestartLesson", lessonGo, "Restart lesson", start.ResStratLesson);
        Btn("Home", main, "Home", main.AddComponent<backtoMain>().load_Main_Scene);

        // The XML reader gets its own hidden trace label, separate from the shared "Trace".
        Go("XmlDocument", main).AddComponent<XdoucmentMe>().TraceTXT = Label("XmlTrace", main, active: false);
    }

    // 26 letters "ItemTrace1".."ItemTrace26", each a TraceMe over circles to pass in order.
    static GameObject TraceBoardPrefab()
    {
        // The root is "TraceBoard1". Each of the 26 letter items holds three circles, and each
        // circle has an Image, a Button, a PointerOverDetector and an "Arrow" child. That makes 1
        // + 26 + 78 + 78 = 183 objects in the prefab.
        var board = Go("TraceBoard1");
        for (int letter = 1; letter <= 26; letter++)
        {
            var item = Go("ItemTrace" + letter, board);
            for (int circle = 1; circle <= 3; circle++)
            {
                var dot = Add<Image>("Circle" + circle, item);
                dot.gameObject.AddComponent<Button>();
                dot.gameObject.AddComponent<PointerOverDetector>();
                Add<Image>("Arrow", dot.gameObject);
            }
            item.AddComponent<TraceMe>();
        }
        return board;
    }

    /// <summary>
    /// A shape's index is its draw mode: button i calls SetActiveDrawMod(i), and ShapesSprite[i]
    /// carries the same name. For example, "Circle" is mode 4 and "Erase" mode 13. Reordering this
    /// array changes the mode that each button sends.
    /// </summary>
    static readonly string[] ShapesNames =
        { "FreeDraw", "Line", "Rectangle", "Square", "Circle", "Oval", "Triangel", "Pentagon", "Hexagon", "Star", "Heart", "Diamond", "Mask", "Erase", "Arrow", "Crescent" };

    /// <summary>
    /// This is the only scene with a camera. The shape buttons and the colour presets are added in
    /// loops; each handler captures its own per-iteration value.
    /// </summary>
    static void BuildDrawingBoard()
    {
        Go("Main Camera").AddComponent<Camera>();
        var canvas = Go("Canvas");
        var boardGo = Go("DrawBoard", canvas);
        boardGo.AddComponent<Image>();
        var draw = canvas.AddComponent<DrawShape>();
        draw.DrawBoard = boardGo;
        draw._MouseOverDetector = boardGo.AddComponent<MouseOverDetector>();
        draw.AllShapesList = new List<GameObject>();
        // Each sprite is a 1×1 texture that carries only its shape's name.
        draw.ShapesSprite = ShapesNames.Select(n => new Sprite(new Texture2D(1, 1)) { name = n }).ToArray();
        var modes = Go("Shapes", canvas);
        draw.ShapesToggleGroup = modes.AddComponent<ToggleGroup>();
        for (int i = 0; i < ShapesNames.Length; i++)
        {
            // C# shares a for loop's variable across iterations. Lambdas capturing i would all see
            // 16, the value it has when the loop ends. The copy gives each button its own mode.
            int mode = i;
            Btn(ShapesNames[i], modes, ShapesNames[i], () => draw.SetActiveDrawMod(mode));
        }

        var pickerGo = Go("ColorPicker", canvas);
        var picker = pickerGo.AddComponent<PickerHandler>();
        picker.ColorPicer_BG = pickerGo.AddComponent<Image>();
        picker.ColorField_GO = Go("ColorField", pickerGo);
        picker.FillColoer_IMG = Add<Image>("Fill", picker.ColorField_GO);
        // The fill starts black, the same colour as the Black preset.
        picker.FillColoer_IMG.color = new Color(0, 0, 0);
        picker.ColorLabel_GO = Btn("ColorLabel", pickerGo, "Colour").gameObject;
        picker.InputHexColerField_GO = Go("HexField", pickerGo);
        picker.HSVField_GO = Go("HSVField", pickerGo);
        picker.Sliders_GO = Go("Sliders", pickerGo);
        picker.Presets_GO = Go("Presets", pickerGo);
        // The colour picker's preset swatches set the colour that the picker holds.
        foreach (var (name, color) in new[] { ("Red", new Color(1, 0, 0)), ("Green", new Color(0, 1, 0)), ("Blue", new Color(0, 0, 1)), ("Black", new Color(0, 0, 0)) })
            Btn(name, picker.Presets_GO, name, () => picker.FillColoer_IMG.color = color);
        draw._PickerHandler = picker;

        draw._SizeHandeler = Go("Thickness", canvas).AddComponent<SizeHandeler>();
        draw._AlphaHandeler = Go("Alpha", canvas).AddComponent<SizeHandeler>();
        // Thickness starts at 0.3 and alpha at 1, both with a handle size of 0.1. The scrollbars
        // are named from the handler's object, "ThicknessScrollbar" and "AlphaScrollbar", for the
        // set command.
        foreach (var (handler, value) in new[] { (draw._SizeHandeler, 0.3f), (draw._AlphaHandeler, 1f) })
        {
            handler.ValText = Label("Value", handler.gameObject);
            handler._scrollbar = Bar(handler.name + "Scrollbar", handler.gameObject, value, 0.1f);
            // The new value v is ignored: UpdateValue is called with no argument. The listener is
            // added here rather than through Bar because it needs the handler that the loop is
            // visiting.
            handler._scrollbar.onValueChanged.AddListener(v => handler.UpdateValue());
        }

        Btn("DeleteLast", canvas, "Delete last", draw.DeleteLastShape);
        Btn("DeleteAll", canvas, "Delete all", draw.DeleteAllShapes);
        Btn("Back", canvas, "Back", canvas.AddComponent<backtoMain>().load_Main_Scene);
    }

    /// <summary>
    /// The audio controls live under AudioControls and are handed to AudioPlayer without handlers;
    /// TestSound is turned off. The book reads its data from "ebook0" and is given the audio
    /// player.
    /// </summary>
    static void BuildEBook()
    {
        var canvas = Go("Canvas");
        var audioGo = Go("AudioPlayer", canvas);
        audioGo.AddComponent<AudioSource>();
        var audio = audioGo.AddComponent<AudioPlayer>();
        audio.TestSound = false;
        audio.ContorllerCopntainer = Go("AudioControls", audioGo);
        audio.TitlePanel = Go("AudioTitle", audioGo);
        audio.SoundNameLable = Label("SoundName", audio.TitlePanel);
        audio.PrevBTN = Btn("PreviousSound", audio.ContorllerCopntainer, "Previous sound");
        audio.PlayBTN = Btn("PlaySound", audio.ContorllerCopntainer, "Play");
        audio.PauseBTN = Btn("PauseSound", audio.ContorllerCopntainer, "Pause");
        audio.StopBTN = Btn("StopSound", audio.ContorllerCopntainer, "Stop");
        audio.ReapetBTN = Btn("ReplaySound", audio.ContorllerCopntainer, "Replay");
        audio.NextBTN = Btn("NextSound", audio.ContorllerCopntainer, "Next sound");
        audio.TimeSlider = Add<Slider>("SoundTime", audio.ContorllerCopntainer);
        audio.IsAutoPlay = Add<Toggle>("SoundAutoPlay", audio.ContorllerCopntainer);
        audio.LoadingSign = Add<RawImage>("SoundLoading", audioGo);

        var book = canvas.AddComponent<Ebook>();
        book.AllDataFolderName = "ebook0";
        book._AudioPlayer = audio;
        book.CounterText = Label("Counter", canvas);
        book.GotoInputField = Field("GoToPage", canvas);
        // GotoTextField is the same Text object as the input field's textComponent, not a second
        // label.
        book.GotoTextField = book.GotoInputField.textComponent;
        var scroll = Go("ScrollView", canvas);
        // The portrait and landscape page containers are both built active under ScrollView.
        book.Contaner_Portrate_CurrentPageImage = Go("PortraitPage", scroll);
        book.Portrate_CurrentPageImage = Add<Image>("PortraitImage", book.Contaner_Portrate_CurrentPageImage);
        book._AspectRatioFitter = book.Portrate_CurrentPageImage.gameObject.AddComponent<AspectRatioFitter>();
        book.Contaner_LandSceap_CurrentPageImage = Go("LandscapePage", scroll);
        book.LandSceap_CurrentPageImage = Add<Image>("LandscapeImage", book.Contaner_LandSceap_CurrentPageImage);
        book.frames = new[] { Add<Image>("FrameLeft", canvas), Add<Image>("FrameRight", canvas) };
        var swipe = scroll.AddComponent<OnStopDragHorizontal>();
        swipe._Ebook = book;
        // The horizontal bar starts centred with a half-length handle; the vertical bar starts at
        // 0 with a full-length handle.
        swipe.Hscrollbar = Bar("HorizontalScrollbar", scroll, 0.5f, 0.5f);
        swipe.Vscrollbar = Bar("VerticalScrollbar", scroll, 0, 1);
        Btn("NextPage", canvas, "Next page", book.NextPage);
        Btn("PreviousPage", canvas, "Previous page", book.PrevPage);
        Btn("Back", canvas, "Back", canvas.AddComponent<backtoMain>().load_Main_Scene);
    }

    /// <summary>
    /// The list fills Content. Its scrollbar starts at 0 with a handle one fifth of the track long.
    /// </summary>
    static void BuildYouTubeList()
    {
        var canvas = Go("Canvas");
        var list = canvas.AddComponent<YouTubeGoTo>();
        list.parentGameObject = Go("Content", canvas);
        list.Slider_scrollbar = Bar("Scrollbar", canvas, 0, 0.2f);
        // Chapter is built as a root holding only a Text, with no Button. It then becomes the unit
        // prefab, and the Part button becomes the video prefab.
        var chapter = Go("Chapter");
        Label("Text", chapter);
        list.PrefAppForUnitBttn = Player.Prefab(chapter);
        list.PrefAppForVedioBttn = Player.Prefab(Btn("Part", null, "").gameObject);
        Btn("Back", canvas, "Back", canvas.AddComponent<backtoMain>().load_Main_Scene);
    }
}
