/*
 * Static fade helpers for UI objects. The first Image, RawImage or Text component found, checked
 * in that order, has its alpha cross-faded. Fades run over AnimationDuraion seconds, or 3 seconds
 * less for Text, which is 1 second with the default of 4. FadeIn first forces alpha to zero so the
 * fade always starts from invisible, while Fadeout starts from the current alpha. An object with
 * none of these components only produces a log line.
 */
using UnityEngine;
using UnityEngine.UI;


    public static class UIAnimation
    {
        /// <summary>
        /// Shared by every caller, so changing it alters all later fades; Text fades use this value
        /// minus 3.
        /// </summary>
        public static float AnimationDuraion = 4;

    /*
        initial static method to execute fadeout animation
        for UI contain Image,RawImage, And Text
   */
    public static void Fadeout(GameObject game_Object)
        {
            if (game_Object.GetComponent<Image>() != null)
            {
                //we got Image comonent
                game_Object.GetComponent<Image>().CrossFadeAlpha(0, AnimationDuraion, false);

            }
            else if (game_Object.GetComponent<RawImage>() != null)
            {
                game_Object.GetComponent<RawImage>().CrossFadeAlpha(0, AnimationDuraion, false);
            }
            else if (game_Object.GetComponent<Text>() != null)
            {
                game_Object.GetComponent<Text>().CrossFadeAlpha(0, AnimationDuraion-3, false);
            }
            else
            {
                Trace("Error No (Text||RawImage||Image ) component found on this game object");
            }

        }

        /*
         initial static method to execute fadein animation
         for UI contain Image,RawImage, And Text
     */
        public static void FadeIn(GameObject game_Object)
        {
            if (game_Object.GetComponent<Image>() != null)
            {
                //we got Image comonent
                game_Object.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
                // The false argument makes the fade follow scaled time, so with Time.timeScale at
                // 0 it does not advance.
                game_Object.GetComponent<Image>().CrossFadeAlpha(1, AnimationDuraion, false);

            }
            else if (game_Object.GetComponent<RawImage>() != null)
            {
                game_Object.GetComponent<RawImage>().canvasRenderer.SetAlpha(0.0f);
                game_Object.GetComponent<RawImage>().CrossFadeAlpha(1, AnimationDuraion, false);
            }
            else if (game_Object.GetComponent<Text>() != null)
            {
                game_Object.GetComponent<Text>().canvasRenderer.SetAlpha(0.0f);
                game_Object.GetComponent<Text>().CrossFadeAlpha(1, AnimationDuraion-3, false);
            }
            else
            {
                Trace("Error No (Text||RawImage||Image) component found on this game object");
            }
        }
    /// <summary>
    /// Writes to the console only.
    /// </summary>
    private static void Trace(string txt)
    {
        Debug.Log(txt);

    }
}
