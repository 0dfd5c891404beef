using UnityEngine;
using System.IO;

/// <summary>
/// Every path resolves to persistentDataPath/filename + extintion, so callers pass names without
/// the extension.
/// </summary>
public static class ReadWrtieTextFile
{

    //File Text extintion .txt
    public static string extintion = ".txt";

    //check if File Found
    public static bool IsFileFound(string filename)
    {
        //All txt file store in persistentDataPath
        string Location = Application.persistentDataPath + "/" + filename + extintion;

        Debug.Log("------------------> Check File Existence: " + Location);
        return File.Exists(Location);
    }

    //read  txt file
    public static string ReadTxtFile(string filename)
    {
        //All txt file store in persistentDataPath
        string Location = Application.persistentDataPath + "/" + filename + extintion;

        Debug.Log("------------------> Try To Read File From: " + Location);
        // Throws if the file does not exist, so check IsFileFound first; the whole file comes back
        // as one string.
        StreamReader sr = new StreamReader(Location);
        string All_Text = sr.ReadToEnd();
        sr.Close();
        return All_Text;
    }

    //write in text file
    public static void WriteTxtFile(string filename, string Data, bool AppandTxt = false)
    {
        //All txt file store in persistentDataPath
        string Location = Application.persistentDataPath + "/" + filename + extintion;

        Debug.Log("------------------> Try To Write File To: " + Location);

        // false overwrites the file and true appends; a missing file is created either way, and
        // WriteLine ends each entry with a newline.
        StreamWriter sw = new StreamWriter(Location, AppandTxt);
        //Note the Bool “true” in StreamWriter constructor : appand text to end of txt file
        sw.WriteLine(Data);
        sw.Close();
    }
}
