/*
 * Reports network adapters and returns device identifiers as string arrays. GetAllMacAddress picks
 * by platform: desktop builds get one physical address per interface from
 * System.Net.NetworkInformation, while iOS and Android get a one-element array holding
 * SystemInfo.deviceUniqueIdentifier.
 */
using UnityEngine;
using System.Net.NetworkInformation;

public class NetworkInfo
{
    /// <summary>
    /// Cached WifiManager, fetched from the current activity on the first GetAllMacAddress_Android2
    /// call and reused on later calls.
    /// </summary>
    private static AndroidJavaObject mWiFiManager;

    public static void DisplayTypeAndAddress()
    {
         NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
        int len = nics.Length;

        Debug.Log(len.ToString() + " nics");
        foreach( NetworkInterface adapter in nics)
        {
            IPInterfaceProperties properties = adapter.GetIPProperties();

            Debug.Log(adapter.Description);
            // An underline of '=' as long as the description, so a 9-character description gets 9
            // '=' characters.
            Debug.Log(string.Empty.PadLeft(adapter.Description.Length, '='));
            Debug.Log( "  Interface type .......................... : " + adapter.NetworkInterfaceType.ToString());
            Debug.Log("  Physical Address ........................ : " + adapter.GetPhysicalAddress().ToString());
            Debug.Log("  Is receive only.......................... : " + adapter.IsReceiveOnly.ToString());
            Debug.Log("  Multicast................................ : " + adapter.SupportsMulticast.ToString());

           
        }
    }


    //get Mac
    public static string[] GetAllMacAddress()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return GetAllMacAddress_Android_iOS();
        }
        else
        {
            return GetAllMacAddress_Windos();
        }
    }


    private static string[] GetAllMacAddress_Windos()
    {

        NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

        // One slot per interface in enumeration order, so slot k belongs to interface k of
        // GetAllNetworkInterfaces; PhysicalAddress.ToString writes the bytes as hex digits without
        // separators.
        string[] MacAdds = new string[nics.Length];

        int adapterCounter = 0;

        foreach (NetworkInterface adapter in nics)
        {
            IPInterfaceProperties properties = adapter.GetIPProperties();

            MacAdds[adapterCounter] = adapter.GetPhysicalAddress().ToString();
            adapterCounter++;
        }


        return MacAdds;
    }

    private static string[] GetAllMacAddress_Android2()
    {
        string[] MacAdds = new string[1];

        string iD = "";
        if (mWiFiManager == null)
        {
            using (AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mWiFiManager = currentActivity.Call<AndroidJavaObject>("getSystemService", "wifi");
            }
        }
        iD = mWiFiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");

        MacAdds[0] = iD;
        return MacAdds;
    }


    private static string[] GetAllMacAddress_Android_iOS()
    {
        string[] MacAdds = new string[1];

        // The array holds this identifier rather than a hardware address, so callers get a single
        // entry whatever the number of adapters.
        string iD= SystemInfo.deviceUniqueIdentifier;


        MacAdds[0] = iD;
        return MacAdds;
    }
}
