/*
 * Holds two text helpers: Trace logs a line and appends it to TraceTXT, and
 * removeFirtstNewLineInString drops a string's first line.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class XmlReader : MonoBehaviour
{
    public Text TraceTXT;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Awake()
    {

    }

    void Trace(string txt)
    {
        Debug.Log(txt);
        if (TraceTXT.text == "")
        {
            TraceTXT.text = txt;
        }
        else
        {
            TraceTXT.text = $"{TraceTXT.text}\n{txt}";
        }
    }





    /// <summary>
    /// Returns the text after the first Environment.NewLine, so with a one-character newline "a",
    /// newline, "b" gives "b". With no newline IndexOf is −1, so the start index is NewLine.Length
    /// − 1.
    /// </summary>
    private string removeFirtstNewLineInString(string oldText)
    {
        int linePos = oldText.IndexOf(Environment.NewLine);
        string afterLineText = oldText.Substring((linePos + Environment.NewLine.Length));



        return afterLineText;
    }
}
