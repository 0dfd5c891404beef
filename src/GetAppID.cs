/*
 * Returns the bundle identifier on Android and iOS and the product name elsewhere, with every
 * underscore replaced by a space.
 */
using UnityEngine;

public static class GetAppID {

	
	public static string GetID()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("Android OR iOS: " + Application.identifier.Replace('_',' '));
            // Without underscores, the ID stays a single field in Activation's
            // underscore-separated record.
            return Application.identifier.Replace('_', ' ');
        }
       else
        {
            Debug.Log("NOT Android OR iOS: " + Application.productName.Replace('_', ' '));
            return Application.productName.Replace('_', ' ');
        }
    }
}
