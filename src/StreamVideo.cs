/*
 * Plays one VideoPlayer clip into a RawImage as soon as the scene starts, then reacts to its end.
 * PlayVideo prepares the clip, shows its texture and starts video and audio; Update watches for
 * the end and calls ClickOnVideo, which either loads OtherScene, by default "Main", in place of
 * the current scene, or stops the video and hides its image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StreamVideo : MonoBehaviour
{

    public bool hideOnEnd = true;
    public bool HideOnClick = true;

    public bool LoadOtherSceneOnEnd = true;
    public string OtherScene = "Main";


   public RawImage Video_Port;
   public VideoPlayer Video_Player;
   public AudioSource Audio_Source;


    bool videoIsStarted = false;
    // Start is called before the first frame update
    void Start()
    {
        

        videoIsStarted = false;
        StartCoroutine(PlayVideo());
    }

    // Play video into Raw Image
    private IEnumerator PlayVideo()
    {

        Video_Player.Prepare();

        WaitForSeconds waitTime = new WaitForSeconds(1);
        while (!Video_Player.isPrepared)
        {
            yield return waitTime;

            

        }

        // Assign the Texture from Video to RawImage to be displayed
        Video_Port.texture = Video_Player.texture;

        Video_Player.Play();
        Audio_Source.Play();

        while (!Video_Player.isPlaying) yield return null;
        // Set only once isPlaying has turned true, so the not-yet-playing period before
        // preparation ends is never taken for the end of the video.
        videoIsStarted = true;


    }

    // Update is called once per frame
    void Update()
    {
        if (ISEndVedio())
        {

            // With LoadOtherSceneOnEnd false, Hide_Vdio leaves the player stopped while
            // videoIsStarted stays true, so this branch keeps calling ClickOnVideo on every later
            // frame.
            ClickOnVideo();
        }
    }

    private void loadOterScene()
    {
        Debug.Log("GoTo to main.............");
        SceneManager.LoadScene(OtherScene, LoadSceneMode.Single);
    }

   




    private bool ISEndVedio()
    {
       

        if (!Video_Player.isPlaying && videoIsStarted)
        {
            return true;
        }
        else
        { 
            return false;
        }
    }

    public void ClickOnVideo()
    {
        Debug.Log("You Click On ClickOnVideo .............");
        if (LoadOtherSceneOnEnd)
        {
            loadOterScene();
        }
        else
        {
            Hide_Vdio();
        }


    }



    public void Hide_Vdio()
    {
        Video_Player.Stop();
        Audio_Source.Stop();
        Video_Port.gameObject.SetActive(false);

    }


}
