/*
 * Builds a path from a Unity base folder chosen by SearchIN (0 dataPath, 1 persistentDataPath, 2
 * streamingAssetsPath) plus filename and reports whether a file exists there.
 */
using UnityEngine;

public static class FileExistence
{
    // 0 Asset folder
    // 1 Android/[your packagename]/files/...
    // 2 apk/StreamingAssets folder

    //Types of Files shape
    public static bool IsFileFound(string filename, int SearchIN = 0)
    {
        string Location = "";

        switch (SearchIN)
        {
            case 0:
                Location = (Application.dataPath + "/" + filename);
                break;
            case 1:
                Location = (Application.persistentDataPath + "/" + filename);
                break;
            case 2:
                Location = (Application.streamingAssetsPath + "/" + filename);
                break;
            default:
                break;
        }
      

        // File.Exists runs once for the log and again for the result, so each call checks the disk
        // twice.
        Debug.Log("------------------> Check File Existence: " + Location + " Case is: " + System.IO.File.Exists(Location));
        return System.IO.File.Exists(Location);
    }
}
