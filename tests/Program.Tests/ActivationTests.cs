/*
 * Drives the Activation scene through Play against a loopback licence server, then checks the
 * on-screen messages, the requests the server received and the saved "Data" file. Open builds the
 * whole environment before it loads the scene: a fresh temporary persistent-data folder, an
 * optional encrypted saved file, a reachable or unreachable proxy, and the activation and
 * deactivation URLs in environment variables. The scene picks these up when it loads, so the scene
 * must be loaded last. The server is started once for the class and records each request in its
 * Requests list.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// The licence check, against the licence server stand-in on loopback, which refuses every serial.
public class ActivationTests
{
    /// <summary>
    /// Port 0 lets the system choose a free port, and the URL is built from the port the listener
    /// actually got.
    /// </summary>
    static readonly string Server = $"http://127.0.0.1:{((IPEndPoint)ActivationServer.Start(0).LocalEndpoint).Port}";

    // Points the machine's proxy, which the reachability check goes through, at the stand-in or at a closed port.
    internal static void Net(bool reachable)
    {
        var proxy = new WebProxy(reachable ? Server : "http://127.0.0.1:9");
        // Both the older WebRequest default and the HttpClient default are set, so either API goes
        // through the same proxy.
        WebRequest.DefaultWebProxy = proxy;
        HttpClient.DefaultProxy = proxy;
    }

    static Activation Open(string savedFile = null, bool net = true)
    {
        // A new folder on each call keeps one test's saved file out of the next test.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // The file is stored encrypted, and the deactivation test decrypts it the same way to read
        // it back.
        if (savedFile != null) ReadWrtieTextFile.WriteTxtFile("Data", EncryptSys.Encrypt(savedFile));
        Net(net);
        Environment.SetEnvironmentVariable("PROGRAM_ACTIVATION_URL", Server + "/AcSys/ws_javaScript.php?");
        Environment.SetEnvironmentVariable("PROGRAM_DEACTIVATION_URL", Server + "/AcSys/wsD_javaScript.php?");
        // The scene is loaded only after the folder, file, proxy and URLs are in place, because it
        // reads them when it loads.
        Play.Scene("Activation");
        return Play.Get<Activation>("Canvas");
    }

    static void TypeSerial() => Play.Run("type Serial1 1111", "type Serial2 2222", "type Serial3 3333", "type Serial4 4444");

    [Fact]
    public void AnEmptySerialIsAskedFor()
    {
        Open();
        Assert.Equal("File Not Found", Play.Text("Debug"));
        Play.Run("click Activate");
        Assert.Equal("Pls. Enter Serial Number", Play.Text("Message"));
    }

    [Fact]
    public void WithoutTheNetNoSerialIsSent()
    {
        Open(net: false);
        TypeSerial();
        // The half second gives the reachability check time to fail before the message is read.
        Play.Run("click Activate", "wait 0.5");
        Assert.Equal("Pls. connect to Internet", Play.Text("Message"));
        Assert.NotNull(Play.Find("Activate"));
    }

    [Fact]
    public void ARefusedSerialCountsTheTriesAndTheFourthQuits()
    {
        Open();
        TypeSerial();
        Play.Run("click Activate", "wait 0.1");
        Assert.Equal("Invalid Serial number.. Try: 1", Play.Text("Message"));
        // The four boxes are joined with dashes into the serial parameter of the request.
        Assert.Contains(ActivationServer.Requests, r => r.Contains("ws_javaScript.php?serial=1111-2222-3333-4444&macAddrss="));
        Play.Run("click Activate", "wait 0.1", "click Activate", "wait 0.1");
        Assert.Equal("Invalid Serial number.. Try: 3", Play.Text("Message"));
        Assert.False(Player.HasQuit);
        // The fourth refused try quits while the Activation scene is still loaded.
        Play.Run("click Activate", "wait 0.1");
        Assert.True(Player.HasQuit);
        Assert.Equal("Activation", Player.Scene);
    }

    [Fact]
    public void TheSavedFileOfAnotherMachineAsksForASerial()
    {
        Open("00-00-00-00-00-00_iiiii_00-00-00-00-00-00");
        Assert.Equal("File Found and Invalid", Play.Text("Debug"));
        Assert.NotNull(Play.Find("Serial1"));
        Assert.Null(Play.Find("Deactivate"));
    }

    [Fact]
    public void DeactivationSendsTheSavedSerialAndActivationStartsAgain()
    {
        // The request at the next assertion shows how the saved value is split at underscores:
        // AABBCCDDEEFF goes to macAddrss, OtherApp goes to AppID and 5555-6666-7777-8888 goes to
        // serial.
        var activation = Open("AABBCCDDEEFF_OtherApp_5555-6666-7777-8888");
        activation.OpenDeActivePanel();
        Play.Run("click Yes", "wait 0.1");
        Assert.Contains(ActivationServer.Requests, r => r.Contains("wsD_javaScript.php?serial=5555-6666-7777-8888&macAddrss=AABBCCDDEEFF&AppID=OtherApp"));
        // After deactivation the file holds the same value that the other-machine test treats as
        // invalid, so the scene asks for a serial again.
        Assert.Equal("00-00-00-00-00-00_iiiii_00-00-00-00-00-00", EncryptSys.Decrypt(ReadWrtieTextFile.ReadTxtFile("Data")));
        Assert.Null(Play.Find("DeactivateConfirmationPanel"));
        Assert.Equal("File Found and Invalid", Play.Text("Debug"));
    }
}
