/*
 * Checks the helpers one at a time: the encryption round trip, text files under the
 * persistent-data path, FileExistence with each location code, the machine's addresses and app id,
 * the net checker's polling interval, the fades, the screen setup done by Main,
 * InstantiateResources and the units file. Several tests load a scene through Play first, because
 * the helper acts on objects that the scene sets up.
 */
using System.IO;
using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The helpers that the jobs rest on.
public class HelperTests
{
    [Fact]
    public void EncryptionRoundTrips()
    {
        var secret = EncryptSys.Encrypt("AABBCCDDEEFF_Program_1111-2222");
        Assert.NotEqual("AABBCCDDEEFF_Program_1111-2222", secret);
        Assert.Equal("AABBCCDDEEFF_Program_1111-2222", EncryptSys.Decrypt(secret));
        // Empty input encrypts to an empty string, and null decrypts to an empty string instead of
        // throwing.
        Assert.Equal("", EncryptSys.Encrypt(""));
        Assert.Equal("", EncryptSys.Decrypt(null));
    }

    [Fact]
    public void TextFilesAreWrittenAppendedReadAndFound()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Assert.False(ReadWrtieTextFile.IsFileFound("notes"));
        ReadWrtieTextFile.WriteTxtFile("notes", "one");
        // With true the text is appended. Each write ends in a newline, so "one" and then "two"
        // read back as "one\ntwo\n", and a later write without true replaces both.
        ReadWrtieTextFile.WriteTxtFile("notes", "two", true);
        Assert.True(ReadWrtieTextFile.IsFileFound("notes"));
        Assert.Equal("one\ntwo\n", ReadWrtieTextFile.ReadTxtFile("notes"));
        ReadWrtieTextFile.WriteTxtFile("notes", "three");
        Assert.Equal("three\n", ReadWrtieTextFile.ReadTxtFile("notes"));

        // The second argument chooses where the name is looked for: with 1 the persistent-data
        // file is found, with 0 it is not but the resources path is, and with 2 or 3 neither is
        // found here.
        Assert.True(FileExistence.IsFileFound("notes.txt", 1));
        Assert.False(FileExistence.IsFileFound("notes.txt", 0));
        Assert.True(FileExistence.IsFileFound("Resources/xml/UnitsData.xml", 0));
        Assert.False(FileExistence.IsFileFound("notes.txt", 2));
        Assert.False(FileExistence.IsFileFound("notes.txt", 3));
    }

    [Fact]
    public void TheMachineIsKnownByItsAddressesAndTheAppByItsName()
    {
        var addresses = NetworkInfo.GetAllMacAddress();
        // One address is returned for each network interface.
        Assert.Equal(NetworkInterface.GetAllNetworkInterfaces().Length, addresses.Length);
        Assert.Contains(NetworkInterface.GetAllNetworkInterfaces()[0].GetPhysicalAddress().ToString(), addresses);
        Assert.Equal("Program", GetAppID.GetID());
    }

    [Fact]
    public void TheNetCheckFollowsTheReachability()
    {
        ActivationTests.Net(true);
        // A reachable check sets the interval to 3000 and an unreachable one sets it to 300, so
        // while offline the check runs ten times as often.
        Assert.True(NetChcker.CheckNow());
        Assert.Equal(3000, NetChcker.timerInterval);
        ActivationTests.Net(false);
        Assert.False(NetChcker.CheckNow());
        Assert.Equal(300, NetChcker.timerInterval);
    }

    [Fact]
    public void FadesRunOnGameTime()
    {
        Play.Scene("Main");
        var image = new GameObject("Picture").AddComponent<Image>();
        var text = new GameObject("Words").AddComponent<Text>();
        UIAnimation.FadeIn(image.gameObject);
        UIAnimation.Fadeout(text.gameObject);
        // The fade-in starts at 0 and is about halfway at two seconds, so it lasts about four; by
        // then the fade-out has already reached 0.
        Assert.Equal(0, image.canvasRenderer.GetAlpha());
        Play.Run("wait 2");
        Assert.Equal(0.5f, image.canvasRenderer.GetAlpha(), 1);
        Assert.Equal(0, text.canvasRenderer.GetAlpha());
        Play.Run("wait 2.1");
        Assert.Equal(1, image.canvasRenderer.GetAlpha());
        // An object with no Text, RawImage or Image is not faded; the helper logs an error
        // instead.
        UIAnimation.FadeIn(new GameObject("Nothing"));
        Assert.True(Play.Logged("Error No (Text||RawImage||Image) component found on this game object"));
    }

    [Fact]
    public void TheMenuSetsTheScreenAndTheEBookFreesTheOrientation()
    {
        // The resolution starts away from 1440 by 900, so the next assertion shows that Main set
        // it.
        Screen.SetResolution(800, 600, false);
        Play.Scene("Main");
        Assert.Equal((1440, 900), (Screen.width, Screen.height));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Equal(new Vector2(1, 1), ((RectTransform)Play.Find("Background").transform).anchorMax);
        // Opening the e-book frees the rotation, and Portrait fixes it again.
        Play.Run("click E-book");
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        OrientationModify.Portrait();
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }

    [Fact]
    public void AResourceIsInstantiatedOnceAndDestroyed()
    {
        Play.Scene("InterActive0");
        Play.Run("click 2. Tracing");
        var resources = Play.Get<InstantiateResources>("TraceBoard");
        var board = resources.IGammeObject;
        Assert.Equal("TraceBoard1(Clone)", board.name);
        Assert.Equal(26, board.transform.childCount);
        // A second call while the board exists only logs, with the count 1.
        resources.InstantiateObj();
        Assert.True(Play.Logged("You already Istantiate: 1"));
        resources.DestroyObj();
        // Destroy takes effect on a later frame, hence the wait, and Unity's == reports a
        // destroyed object as null, which Assert.Null would not.
        Play.Run("wait 0.1");
        Assert.True(resources.IGammeObject == null);
        resources.InstantiateObj();
        Assert.NotSame(board, resources.IGammeObject);
        // The new instance is placed under BoardArea.
        Assert.Same(Play.Find("BoardArea").transform, resources.IGammeObject.transform.parent);
        resources.PrefAppName = "missing";
        // The field is cleared so the already-made check does not stop the call; the missing
        // prefab name then gets a warning.
        resources.IGammeObject = null;
        resources.InstantiateObj();
        Assert.True(Play.Logged("WARINING WE CAN'T ISTANTIATE: missing"));
    }

    [Fact]
    public void TheUnitNamesAreReadFromTheUnitsFile()
    {
        Play.Scene("InterActive0");
        // The text holds the unit count, then each unit name on its own line.
        Assert.Equal("2\nReading\nTracing", Play.Get<XdoucmentMe>("XmlDocument").TraceTXT.text);
    }
}
