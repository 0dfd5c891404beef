/*
 * Detects internet access with a blocking HttpWebRequest. CheckNow sets NetFound and switches
 * timerInterval between 3000 and 300. Check is a call-counting poller that runs CheckNow once
 * every timerInterval calls, so the check comes sooner after a failure.
 */
using System.IO;
using System.Net;
using UnityEngine;

public static class NetChcker
{

    private static string HtmlText;
    public static bool NetFound = false;
    private static int defoultTimerInterval = 3000;
    private static int MiniTimerInterval = 300;
    public static int timerInterval = defoultTimerInterval;

    private static int timer = 0;

    public static bool CheckNow()
    {
        HtmlText = GetHtmlFromUri("http://google.com");
        // Only an empty result means offline; both other branches set true, so the page content
        // does not change the result.
        if (HtmlText == "")
        {
            NetFound = false;
            NetNotFound();
        }
        else if (!HtmlText.Contains("schema.org/WebPage"))
        {
            NetFound = true;
            NetIsFound();
        }
        else
        {
            NetFound = true;
            NetIsFound();
        }

        return NetFound;
    }

    private static void NetIsFound()
    {
        timerInterval = defoultTimerInterval;
    }

    private static void NetNotFound()
    {
        timerInterval = MiniTimerInterval;
    }


    public static void Check()
    {
        timer +=1;

        Debug.Log(timer.ToString() + " : " + timerInterval.ToString() + " : " + (timer % timerInterval).ToString());
        // After each check the timer is reset to 1, so the next check comes after 2999 calls while
        // online, or 299 after a failure.
        if (timer % timerInterval == 0)
        {
            CheckNow();
            Debug.Log("DetectNet Called..............................................@ "+ timer.ToString());
            timer = 1;
        }
    }

    //helper methode
    private static string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);

        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // Only status codes from 200 to 298 count as success.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        char[] cs = new char[80];
                        // Only the first 80 characters are read, and unfilled slots stay '\0' and
                        // are appended too, so any successful response gives a non-empty string.
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            // Any exception, including the one GetResponse throws for error statuses, turns into
            // "" and is reported as offline.
            return "";
        }

        return html;
    }
}
