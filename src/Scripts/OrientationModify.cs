/*
 * Static helpers that each set the global Screen.orientation to one fixed mode: landscape-left,
 * portrait or auto-rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;


    public static class OrientationModify
    {
        public static void LandscapeLeft()
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        public static void Portrait()
        {
            Screen.orientation = ScreenOrientation.Portrait;
        }

        public static void AutoRotation()
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
        }
    }
