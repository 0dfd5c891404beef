/*
 * Drives the remaining scenes through Play: the intro video leading to Main, the menu going to
 * each part and back, e-book paging by buttons, by a typed page and by a scroll drag, the e-book's
 * audio playlist, the drawing board's modes, colours and erasing, and the YouTube list opening its
 * links. Draw selects a mode, moves to the start point, presses, holds 0.2 seconds, moves and
 * releases. It then returns the last entry of DrawShape.AllShapesList. Each drawing test loads
 * InterActive1 fresh, so shape indices start at 0.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

// The intro, the menu, the e-book and its audio player, the drawing board and the YouTube list.
public class SceneTests
{
    [Fact]
    public void TheIntroVideoLeadsToTheMenuAtItsEndOrOnAClick()
    {
        Play.Scene("IntroScene");
        // The intro ends between 1 and 2.2 seconds and then loads Main; a click on Video skips
        // straight there.
        Play.Run("wait 1");
        Assert.Equal("IntroScene", Player.Scene);
        Play.Run("wait 1.2");
        Assert.Equal("Main", Player.Scene);

        Play.Scene("IntroScene");
        Play.Run("click Video");
        Assert.Equal("Main", Player.Scene);
    }

    [Fact]
    public void TheMenuOpensEachPartAndEachComesBack()
    {
        foreach (var (button, scene) in new[] { ("Lessons", "InterActive0"), ("Drawing board", "InterActive1"), ("E-book", "EBook0"), ("YouTube", "YouTubeList") })
        {
            Play.Scene("Main");
            Play.Run("click " + button);
            Assert.Equal(scene, Player.Scene);
            // The lessons scene returns with Home, and the others with Back.
            Play.Run(scene == "InterActive0" ? "click Home" : "click Back");
            Assert.Equal("Main", Player.Scene);
        }
        // Exit is clicked on the Main scene left by the last pass of the loop.
        Play.Run("click Exit");
        Assert.True(Player.HasQuit);
    }

    [Fact]
    public void TheEBookTurnsItsPagesAndPlaysAPageSound()
    {
        Play.Scene("EBook0");
        // Counter reads as page and total. Page 1 has no left frame and no audio controls, and
        // page 2 has a sound that starts on arrival.
        Assert.Equal("1 - 3", Play.Text("Counter"));
        Assert.Equal("p_1", Play.Get<Image>("PortraitImage").sprite.name);
        Assert.Null(Play.Find("FrameLeft"));
        Assert.Null(Play.Find("AudioControls"));
        Play.Run("click NextPage");
        Assert.Equal("2 - 3", Play.Text("Counter"));
        Assert.NotNull(Play.Find("FrameLeft"));
        Assert.Equal("Sound", Play.Text("SoundName"));
        Assert.True(Play.Get<AudioSource>("AudioPlayer").isPlaying);
        Play.Run("click PreviousPage");
        Assert.Equal("1 - 3", Play.Text("Counter"));
        Assert.Null(Play.Find("AudioControls"));

        // A typed page takes effect after a delay of under 2.1 seconds.
        Play.Run("type GoToPage 3", "wait 2.1");
        Assert.Equal("3 - 3", Play.Text("Counter"));
        Play.Run("set HorizontalScrollbar 1", "drag ScrollView");
        Assert.Equal("2 - 3", Play.Text("Counter"));
        Play.Run("set HorizontalScrollbar 0", "drag ScrollView");
        Assert.Equal("3 - 3", Play.Text("Counter"));
    }

    [Fact]
    public void PagesStayWithinTheBook()
    {
        Play.Scene("EBook0");
        Play.Run("click PreviousPage");
        Assert.Equal("1 - 3", Play.Text("Counter"));
        // Typed pages are clamped: 9 gives page 3, 0 gives page 1, and text that is not a number
        // logs and leaves the page as it was.
        foreach (var (typed, counter) in new[] { ("9", "3 - 3"), ("0", "1 - 3"), ("abc", "1 - 3") })
        {
            Play.Run("type GoToPage " + typed, "wait 2.1");
            Assert.Equal(counter, Play.Text("Counter"));
        }
        Assert.True(Play.Logged("Cant Convert to int"));
        Play.Run("click NextPage", "click NextPage", "click NextPage");
        Assert.Equal("3 - 3", Play.Text("Counter"));
        // With this scrollbar size, the same drag leaves the page unchanged.
        Play.Find("VerticalScrollbar").GetComponent<Scrollbar>().size = 0.2f;
        Play.Run("set HorizontalScrollbar 1", "drag ScrollView");
        Assert.Equal("3 - 3", Play.Text("Counter"));
    }

    [Fact]
    public void TheAudioPlayerPlaysItsPlaylist()
    {
        Play.Scene("EBook0");
        var player = Play.Get<AudioPlayer>("AudioPlayer");
        var source = Play.Get<AudioSource>("AudioPlayer");
        player.ShowGuiBoutton = true;
        player.TryToHideGui();
        // Paths and display names pair up by position.
        player.AddToPlayList(new[] { "ebook0/sounds/s_2", "audio/rightAns" }, new[] { "Page", "Right" }, false);
        player.StartPlayList();
        Play.Run("wait 0.1");
        Assert.Equal("Page", Play.Text("SoundName"));
        Assert.True(source.isPlaying);
        // The first sound has no previous one.
        Assert.False(Play.Get<Button>("PreviousSound").interactable);
        Play.Run("click Pause");
        Assert.False(source.isPlaying);
        Assert.NotNull(Play.Find("PlaySound"));
        Play.Run("click Play");
        Assert.True(source.isPlaying);
        // Play resumes from the paused time instead of from the start.
        Assert.True(source.time > 0.1f);
        Play.Run("set SoundTime 0.5");
        Assert.InRange(source.time, 0.5f, 0.55f);
        Play.Run("click Stop");
        Assert.False(source.isPlaying);
        // Stop rewinds to 0, and Replay starts the sound again.
        Assert.Equal(0, source.time);
        Play.Run("click Replay");
        Assert.True(source.isPlaying);
        Play.Run("click Next sound");
        Assert.Equal("Right", Play.Text("SoundName"));
        Assert.Equal("rightAns", source.clip.name);
        Play.Run("click Previous sound");
        Assert.Equal("Page", Play.Text("SoundName"));

        // Without autoplay the player stays on the finished sound; with SoundAutoPlay the end
        // moves it on to Right.
        Play.Run("wait 1.2");
        Assert.Equal("Page", Play.Text("SoundName"));
        Play.Run("click SoundAutoPlay", "click Replay", "wait 1.2");
        Assert.Equal("Right", Play.Text("SoundName"));

        // With the net off, the web path fails, logs, and takes down the loading indicator.
        ActivationTests.Net(false);
        player.AddToPlayList(new[] { "http://127.0.0.1:1/sound.wav" }, new[] { "Web" });
        player.StartPlayList();
        Play.Run("wait 0.1");
        Assert.True(Play.Logged("Web Sound File not found"));
        Assert.Null(Play.Find("SoundLoading"));
    }

    static GameObject Draw(string mode, float x = 100, float y = 500, float toX = 300, float toY = 400)
    {
        // The 0.2-second hold is longer than the tenth of a second under which a click draws
        // nothing.
        Play.Run("click " + mode, $"move {x} {y}", $"press {x} {y}", "wait 0.2", $"move {toX} {toY}", $"release {toX} {toY}");
        return Play.Get<DrawShape>("Canvas").AllShapesList.LastOrDefault();
    }

    [Fact]
    public async Task TheDrawingBoardDrawsInColourAndErases()
    {
        Play.Scene("InterActive1");
        var draw = Play.Get<DrawShape>("Canvas");
        Assert.Null(Play.Find("HSVField"));
        // A press before the pointer enters the board draws nothing.
        Play.Run("press 100 100", "release 100 100");
        Assert.Empty(draw.AllShapesList);
        // Alpha 0.5 goes into the colour as it is, and thickness scrollbar 0.6 becomes
        // LineThickness 6.
        Play.Run("enter DrawBoard", "click Colour", "click Red", "set AlphaScrollbar 0.5", "set ThicknessScrollbar 0.6");
        var line = Draw("Line").GetComponent<UILineRenderer>();
        // Shapes are named after their mode and their index in the list.
        Assert.Equal("Line @ 0", line.name);
        Assert.Equal(new Color(1, 0, 0, 0.5f), line.color);
        Assert.Equal(6, line.LineThickness);
        Assert.Equal((100f, 500f, 300f, 400f), (line.Points[0].x, line.Points[0].y, line.Points[1].x, line.Points[1].y));

        Draw("Rectangle");
        Draw("Circle");
        Assert.Equal(3, draw.AllShapesList.Count);
        // In erase mode a click removes that shape on a later frame, and the others keep their
        // names, so the list is Line @ 0 and Circle @ 2.
        Play.Run("click Erase", "click Rectangle @ 1", "wait 0.1");
        Assert.Equal(new[] { "Line @ 0", "Circle @ 2" }, draw.AllShapesList.Select(s => s.name));
        Play.Run("click DeleteLast", "wait 0.1");
        Assert.Equal(new[] { "Line @ 0" }, draw.AllShapesList.Select(s => s.name));
        // A click released within the tenth of a second draws nothing; no shape goes while one is drawn.
        Play.Run("click Rectangle", "press 100 500", "release 100 500", "wait 0.2", "move 300 400");
        Assert.Equal(new[] { "Line @ 0" }, draw.AllShapesList.Select(s => s.name));
        Play.Run("press 100 500", "wait 0.2");
        // DeleteAll runs on another thread with a five-second limit, so a hang fails the test
        // instead of blocking it; the shape being drawn and the line both remain.
        await Task.Run(() => Play.Run("click DeleteAll")).WaitAsync(System.TimeSpan.FromSeconds(5));
        Assert.Equal(2, draw.AllShapesList.Count);
        // After release, DeleteAll empties both the list and the board.
        Play.Run("release 300 400", "click DeleteAll", "wait 0.1");
        Assert.Empty(draw.AllShapesList);
        Assert.Equal(0, Play.Find("DrawBoard").transform.childCount);

        // The palette opened earlier is still showing; Colour hides it and opens it again with the
        // sliders.
        Assert.NotNull(Play.Find("HSVField"));
        Play.Run("click Colour");
        Assert.Null(Play.Find("HSVField"));
        Assert.Null(Play.Find("Presets"));
        Play.Run("click Colour");
        Assert.NotNull(Play.Find("Sliders"));
    }

    [Fact]
    public void EachDrawingModeMakesItsShape()
    {
        Play.Scene("InterActive1");
        Play.Run("enter DrawBoard");
        var free = Draw("FreeDraw");
        Assert.Equal("FreeDraw @ 0", free.name);
        // A free drawing between two points has two children.
        Assert.Equal(2, free.transform.childCount);
        Assert.Equal(2, Draw("Line").GetComponent<UILineRenderer>().Points.Length);
        // The drag from (100, 500) to (300, 400) gives a rectangle 200 by 100 and a square 200 by
        // 200.
        Assert.Equal((200f, 100f), Size(Draw("Rectangle")));
        Assert.Equal((200f, 200f), Size(Draw("Square")));
        Assert.NotNull(Draw("Circle").GetComponent<UICircle>());
        foreach (var shape in new[] { "Oval", "Triangel", "Pentagon", "Hexagon", "Star", "Heart", "Diamond", "Arrow", "Crescent" })
            Assert.Equal(shape, Draw(shape).GetComponent<Image>().sprite.name);
        // The mask comes out 800 by 400 from a small drag, and fully transparent.
        var mask = Draw("Mask", toX: 120, toY: 490).GetComponent<Image>();
        Assert.Equal((800f, 400f), Size(mask.gameObject));
        Assert.Equal(0, mask.color.a);
        var count = Play.Find("DrawBoard").transform.childCount;
        // An erase drag draws nothing, so the last shape is still the mask and the board keeps its
        // child count.
        Assert.Equal(mask.gameObject, Draw("Erase"));
        Assert.Equal(count, Play.Find("DrawBoard").transform.childCount);
    }

    static (float, float) Size(GameObject shape) => (((RectTransform)shape.transform).sizeDelta.x, ((RectTransform)shape.transform).sizeDelta.y);

    [Fact]
    public void TheYouTubeListOpensAPart()
    {
        Play.Scene("YouTubeList");
        Assert.True(Play.Shows("Chapter 1: Computer Language"));
        Assert.True(Play.Shows("Chapter 10:Control statement in small basic"));
        // The list opens with its scrollbar at 1.
        Assert.Equal(1, Play.Get<Scrollbar>("Scrollbar").value);
        // Each part button opens its video through Application.OpenURL, which the player logs.
        Play.Run("click 0_1");
        Assert.True(Play.Logged("Application.OpenURL: https://www.youtube.com/watch?v=XASY30EfGAc"));
        Play.Run("click 9_3");
        Assert.True(Play.Logged("Application.OpenURL: https://www.youtube.com/watch?v=wBWijDoClZg"));
    }
}
