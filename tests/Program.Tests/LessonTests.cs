/*
 * Walks the lessons scene by what it shows: a unit lists its lessons, and a lesson moves through
 * steps and paragraphs from the lesson XML with narration. Question steps of four kinds (true or
 * false, multiple choice with texts or images, typed answers and matching pairs) mark each answer
 * right or wrong. Tracing and the lesson video are also checked. Open loads InterActive0 fresh and
 * clicks a unit and, if given, a lesson. Press puts a 1.7-second wait before each click, including
 * the first, to get past the lesson's gap between clicks. Right and Wrong each require one mark
 * present and the other absent, so a mark left over from an earlier answer fails both.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Video;
using Xunit;

// Units and lessons from the lesson XML, through the lessons scene.
public class LessonTests
{
    static void Open(string unit, string lesson = null)
    {
        Play.Scene("InterActive0");
        Play.Run("click " + unit);
        if (lesson != null) Play.Run("click " + lesson);
    }

    // A lesson takes the next click 100 frames after the last one.
    static void Press(params string[] buttons)
    {
        foreach (var button in buttons) Play.Run("wait 1.7", "click " + button);
    }

    static bool Right => Play.Find("RightMark") != null && Play.Find("WrongMark") == null;
    static bool Wrong => Play.Find("WrongMark") != null && Play.Find("RightMark") == null;

    [Fact]
    public void UnitsListTheirLessonsAndASingleLessonOpensAtOnce()
    {
        Play.Scene("InterActive0");
        // Escape on the unit list, with nothing open, must not throw.
        Play.Run("key Escape");
        Assert.False(Play.Logged("Exception"));
        // Shows matches the end of a line of the scene text, so this finds a listed button label.
        Assert.True(Play.Shows("2. Tracing"));
        Assert.Null(Play.Find("LessonCanvas"));
        // Opening a unit replaces the unit list with that unit's lessons.
        Play.Run("click 1. Reading");
        Assert.Equal("Reading", Play.Text("UnitName"));
        Assert.True(Play.Shows("2. Questions"));
        Assert.False(Play.Shows("2. Tracing"));
        // Escape held over three frames goes back one screen.
        Play.Run("click 1. Letters", "wait 1.7", "key Escape", "key Escape", "key Escape");
        Assert.True(Play.Shows("2. Questions"));
        Play.Run("click Back");
        Assert.True(Play.Shows("2. Tracing"));
        Assert.False(Play.Shows("1. Letters"));

        // Tracing has a single lesson, so clicking the unit opens it at once, and Escape from
        // there returns to the unit list.
        Play.Run("click 2. Tracing");
        Assert.Equal("Tracing", Play.Text("LessonName"));
        Play.Run("wait 1.7", "key Escape");
        Assert.Null(Play.Find("LessonCanvas"));
        Assert.True(Play.Shows("1. Reading"));
        Play.Run("click Exit");
        Assert.True(Player.HasQuit);
    }

    [Fact]
    public void NextAndPreviousLessonStayInTheUnit()
    {
        Open("1. Reading", "1. Letters");
        // The first lesson has no previous button and the last has no next button.
        Assert.Null(Play.Find("PreviousLesson"));
        Press("NextLesson");
        // LessonName joins the unit and lesson names with two spaces.
        Assert.Equal("Reading  Questions", Play.Text("LessonName"));
        Assert.Null(Play.Find("NextLesson"));
        Press("PreviousLesson");
        Assert.Equal("Reading  Letters", Play.Text("LessonName"));
        // Step reads as the current step and the total, so "1 - 5" is step 1 of 5; another lesson
        // opens at step 1.
        Assert.Equal("1 - 5", Play.Text("Step"));
    }

    [Fact]
    public void RestartingALessonFromALaterStepShowsItsFirstStep()
    {
        Open("1. Reading", "1. Letters");
        // NextParagraph moves to the next step and Next moves to the next paragraph inside a step,
        // as the next test shows.
        Press("NextParagraph", "Next");
        Assert.Equal("B is for ball.", Play.Text("Paragraph"));
        Play.Run("click RestartLesson");
        Assert.Equal("1 - 5", Play.Text("Step"));
        Assert.Equal("Welcome", Play.Text("Header"));
        Assert.Equal("Letters make words.", Play.Text("Paragraph"));
    }

    [Fact]
    public void ALessonIsReadStepByStepWithItsNarration()
    {
        Open("1. Reading", "1. Letters");
        Assert.Equal("1 - 5", Play.Text("Step"));
        Assert.Equal("Welcome", Play.Text("Header"));
        Assert.Equal("Letters make words.", Play.Text("Paragraph"));
        Assert.Equal("P_1_1", Play.Get<RawImage>("Image").texture.name);
        // Narration starts a moment after the step appears.
        Play.Run("wait 0.2");
        Assert.True(Play.Get<AudioSource>("LessonCanvas").isPlaying);
        Assert.Equal("T", Play.Get<AudioSource>("LessonCanvas").clip.name);

        Press("NextParagraph");
        Assert.Equal("2 - 5", Play.Text("Step"));
        // Step 2 has no header or image, so those objects are removed.
        Assert.Null(Play.Find("Header"));
        Assert.Null(Play.Find("Image"));
        Assert.Equal("A is for apple.", Play.Text("Paragraph"));
        Press("Next");
        Assert.Equal("B is for ball.", Play.Text("Paragraph"));
        Press("Previous");
        Assert.Equal("A is for apple.", Play.Text("Paragraph"));
        Assert.Equal("2 - 5", Play.Text("Step"));
        Press("PreviousParagraph");
        Assert.Equal("Letters make words.", Play.Text("Paragraph"));

        // The log is cleared so the load line must come from this Repeat.
        Player.Log.Clear();
        Play.Run("click Repeat", "wait 0.1");
        Assert.True(Play.Logged("Try to load: xml/units/unit1/lesson1/T"));
        Play.Run("click Stop");
        Assert.False(Play.Get<AudioSource>("LessonCanvas").isPlaying);

        // With AutoPlay on, the end of the narration moves to step 2 without a click.
        Play.Run("click AutoPlay", "click Repeat", "wait 8");
        Assert.Equal("A is for apple.", Play.Text("Paragraph"));
    }

    [Fact]
    public void LessonNavigationStopsAtItsEnds()
    {
        Open("1. Reading", "1. Letters");
        // On the first step both backward buttons are disabled.
        Assert.False(Play.Get<Button>("Previous").interactable);
        Assert.False(Play.Get<Button>("PreviousParagraph").interactable);
        Play.Run("click NextParagraph");
        Assert.Equal("1 - 5", Play.Text("Step"));
        Press("NextParagraph", "NextParagraph");
        Assert.Equal("5 - 5", Play.Text("Step"));
        // On step 5 of 5 the forward buttons are disabled and PreviousParagraph works.
        Assert.False(Play.Get<Button>("NextParagraph").interactable);
        Assert.False(Play.Get<Button>("Next").interactable);
        Assert.True(Play.Get<Button>("PreviousParagraph").interactable);
    }

    [Fact]
    public void TrueOrFalseIsChecked()
    {
        Open("1. Reading", "2. Questions");
        Assert.NotNull(Play.Find("TFPanel"));
        Play.Run("click True");
        Assert.True(Right);
        // A right answer also plays the rightAns clip.
        Assert.Equal("rightAns", Play.Get<AudioSource>("AnswerSound").clip.name);
        // A second answer replaces the mark.
        Play.Run("click False");
        Assert.True(Wrong);
        Press("Next");
        Assert.Equal("Fish can fly.", Play.Text("Paragraph"));
        Play.Run("click False");
        Assert.True(Right);
    }

    [Fact]
    public void MultipleChoiceWithTextsAndImages()
    {
        Open("1. Reading", "2. Questions");
        Press("NextParagraph");
        // The texts are sorted, so the check does not depend on which button holds which text.
        var choices = Enumerable.Range(1, 4).Select(i => Play.Find("Choice" + i).GetComponentInChildren<Text>().text).OrderBy(t => t);
        Assert.Equal(new[] { "22", "3", "4", "5" }, choices);
        // Buttons are clicked by their text.
        Play.Run("click 3");
        Assert.True(Wrong);
        Play.Run("click 4");
        Assert.True(Right);

        Press("NextParagraph");
        Assert.Null(Play.Find("MCQPanel"));
        // This image question has three choices; the right one is picked by its texture, P_3_1_1,
        // and not by its position.
        Assert.Null(Play.Find("ImageChoice4"));
        var images = Enumerable.Range(1, 3).Select(i => Play.Get<RawImage>("ImageChoice" + i)).ToList();
        Play.Run("click " + images.First(i => i.texture.name != "P_3_1_1").name);
        Assert.True(Wrong);
        Play.Run("click " + images.Single(i => i.texture.name == "P_3_1_1").name);
        Assert.True(Right);
    }

    [Fact]
    public void CompleteTheAnswerWithOneOrSeveralAccepted()
    {
        Open("1. Reading", "2. Questions");
        Press("NextParagraph", "NextParagraph", "NextParagraph");
        Play.Run("type Answer London", "click CheckAnswer");
        Assert.True(Wrong);
        // Spaces and capitals are ignored, and a right answer rewrites the field as "Paris".
        Play.Run("type Answer   PARIS ", "click CheckAnswer");
        Assert.True(Right);
        Assert.Equal("Paris", Play.Get<InputField>("Answer").text);
        // ShowAnswer writes the accepted answer over whatever was typed.
        Play.Run("type Answer x", "click ShowAnswer");
        Assert.Equal("Paris", Play.Get<InputField>("Answer").text);

        Press("NextParagraph");
        // The next question starts with an empty field.
        Assert.Equal("", Play.Get<InputField>("Answer").text);
        Play.Run("type Answer Blue", "click CheckAnswer");
        Assert.True(Right);
        Play.Run("type Answer green", "click CheckAnswer");
        Assert.True(Wrong);
    }

    [Fact]
    public void MatchingPairsAreJoinedWithLines()
    {
        Open("1. Reading", "2. Questions");
        Press("NextParagraph", "NextParagraph", "NextParagraph", "NextParagraph", "NextParagraph");
        Assert.Null(Play.Find("Connect4"));
        Assert.Null(Play.Find("Line1"));
        // A right pair adds Line1, and the connector's two ends are the two clicked buttons.
        Play.Run("click cat", "click kitten");
        Assert.True(Right);
        var line = Play.Get<UILineConnector>("Line1");
        Assert.Equal(new[] { "cat", "kitten" }, line.transforms.Select(t => t.GetComponentInChildren<Text>().text).OrderBy(t => t));

        // A wrong pair draws no line, but dog can still be matched afterwards.
        Play.Run("click dog", "click calf");
        Assert.True(Wrong);
        Assert.Null(Play.Find("Line2"));
        // Clicking the same button twice, or clicking an item already matched, only logs.
        Play.Run("click dog", "click dog");
        Assert.True(Play.Logged("YOU CLICKD ON THE SAME BTN"));
        Play.Run("click cat");
        Assert.True(Play.Logged("You Answred it before:"));
        Play.Run("click dog", "click puppy");
        Assert.NotNull(Play.Find("Line2"));
    }

    [Fact]
    public void ALetterIsTracedCircleByCircle()
    {
        Open("2. Tracing");
        // Tracing opens on item 2.
        Assert.NotNull(Play.Find("ItemTrace2"));
        Assert.Null(Play.Find("ItemTrace1"));
        Assert.Null(Play.Find("Circle2"));
        // Circles appear one at a time: entering and leaving circle 1 shows circle 2, and after
        // circle 3 the log reports success with the count 3.
        Play.Run("enter Circle1", "exit Circle1");
        Assert.NotNull(Play.Find("Circle2"));
        Play.Run("enter Circle2", "exit Circle2", "enter Circle3", "exit Circle3");
        Assert.True(Play.Logged("All Trace Done Successfully: 3"));

        // Repeating hides the later circles again.
        Play.Run("click RepeatTrace");
        Assert.Null(Play.Find("Circle2"));
        Play.Run("click NextLetter");
        Assert.NotNull(Play.Find("ItemTrace3"));
        // The letters wrap around: three steps back from 3 reach 26, and one step forward from 26
        // reaches 1.
        Play.Run("click PreviousLetter", "click PreviousLetter", "click PreviousLetter");
        Assert.NotNull(Play.Find("ItemTrace26"));
        Play.Run("click NextLetter");
        Assert.NotNull(Play.Find("ItemTrace1"));
    }

    [Fact]
    public void TheLessonVideoPlays()
    {
        Open("1. Reading", "1. Letters");
        Press("NextParagraph", "NextParagraph");
        // Step 3 shows the video panel at full scale and plays V_3_1 at once.
        Assert.Equal(1, Play.Find("LessonVideo").transform.localScale.x);
        var video = Play.Get<VideoPlayer>("VideoScreen");
        Assert.Equal("V_3_1", video.clip.name);
        Assert.True(video.isPlaying);
        Assert.False(Play.Get<Button>("NextVideo").interactable);
        // hideOnEnd makes the end of the clip remove VideoScreen.
        Play.Get<VideoPlayerCont>("LessonVideo").hideOnEnd = true;
        Play.Run("click Pause");
        Assert.False(video.isPlaying);
        Assert.NotNull(Play.Find("VideoScreen"));
        // Dragging the slider at 0.5 seeks to half the frame count.
        Play.Run("click Play", "set VideoSlider 0.5", "drag VideoSlider");
        Assert.Equal((long)video.frameCount / 2, video.frame);
        Play.Run("click Loop", "wait 2");
        Assert.False(video.isPlaying);
        Assert.Null(Play.Find("VideoScreen"));
        // StopVideo puts the slider back to 0.
        Play.Run("click StopVideo");
        Assert.Equal(0, Play.Get<Slider>("VideoSlider").value);
        // Leaving the step removes the video panel.
        Press("PreviousParagraph");
        Assert.Null(Play.Find("LessonVideo"));
    }
}
