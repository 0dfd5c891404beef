/*
 * Plays a list of Resources video clips one at a time into a RawImage, with play, pause, stop,
 * next, previous, loop and a seek slider. FillPlayList stores the paths and calls ChangeVideoClip,
 * which unloads the previous clip, loads Video_Paths[CurrentVedioID], starts the PerPare_Video
 * coroutine and sets the next and previous buttons. The coroutine waits for preparation, marks
 * videoIsStarted and calls play, which starts video and audio together. Update moves the slider
 * with playback unless the user is dragging it, and ReleaseSlider seeks to the slider position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlayerCont : MonoBehaviour
{

    public bool hideOnEnd = false;
    public bool HideOnClick = true; 

    public bool IsLoop = true; 

    public RawImage Video_Port;
    public VideoPlayer Video_Player;
    public VideoClip Video_Clip;
    public AudioSource Audio_Source;

    private int CurrentVedioID = 0;
    private List<string> Video_Paths = new List<string>();

    /// <summary>
    /// videoIsStarted means the current clip is prepared and shown; videoIsPlaying means play was
    /// called and not since paused or stopped; both are cleared whenever a clip is replaced.
    /// </summary>
    bool videoIsStarted = false;
    bool videoIsPlaying = false;

    public Button nextBoutn, prevBoutn;

    public Slider Vid_Slider;

    public float Vid_position = 0;

    private bool SlidrIsDraging = false;


    void Start()
    {
        videoIsStarted = false;
        videoIsPlaying = false;
       
        CurrentVedioID = 0;

        Vid_Slider.value = 0;
        Vid_Slider.interactable = false;
        Vid_position = 0;

        SlidrIsDraging = false;
        
      
    }

    //for test
    public void Just_Test()
    {
        List<string> temS = new List<string>();

        temS.Add("videos/01");

        FillPlayList(temS);
        play();
      
    }

    public void FillPlayList(List<string> li)
    {
        stop();

        try
        {
            Video_Paths.Clear();
           
        }
        catch (System.Exception)
        {
        }
     
        // CurrentVedioID is not reset, so the new list opens at the previous index, which must be
        // below the new count or the load in ChangeVideoClip throws.
        Video_Paths = new List<string>();

        Debug.Log("li.Count: " + li.Count);
        

        for (int i = 0; i < li.Count; i++)
        {

            Debug.Log("777777777777777777777777777777777777777777777 Add "+li[i]);

            Video_Paths.Add(li[i]); //filter and get 
        }
        Debug.Log("Video_Paths Count: " + Video_Paths.Count);

        videoIsStarted = false;
        videoIsPlaying = false;
        ChangeVideoClip();
       
    }


    //=========================================================================================== Controles
    //Play the list

    public void IntializeVedio()
    {
        StartCoroutine(PerPare_Video());
    }


    public void pause()
    {
        Video_Player.Pause();
        videoIsPlaying = false;
    }

    public void stop()
    {
        Video_Player.Stop();
        videoIsPlaying = false;
        Vid_Slider.value = 0;
    }

    public void play()
    {
        // Before preparation finishes this reloads and prepares the current entry instead of
        // playing; PerPare_Video calls play again once ready, and the next check starts video and
        // audio only if they are not already running.
        if (!videoIsStarted)
        {
            ChangeVideoClip();
            return;
        }

        if (!videoIsPlaying)
        {
            Video_Player.Play();
            Audio_Source.Play();
            videoIsPlaying = true;
        }
    }


    public void DreagSlider()
    {
        SlidrIsDraging = true;
    }
    public void ReleaseSlider()
    {
      
        SlidrIsDraging = false;
        // Seeks to the slider value times frameCount, truncated: 0.5 of a 3000-frame clip gives
        // frame 1500.
        GoToFramePostion(CurrentFrame_Culculate());

    }
    public void OnVlaueChangeSlider()
    {
        

    }


    public void GoToFramePostion(long _Frame)
    {
        Video_Player.frame = _Frame;
    }

    //=============================================================================================
    public void EnableLoop(bool _IsLoop)
    {     
        IsLoop = _IsLoop;
        Video_Player.isLooping = IsLoop;
    }


    private void ChangeVideoClip()
    {
        // These run before the empty check, so an empty list still resets and enables the slider
        // while loading nothing.
        Vid_Slider.value = 0;
        Vid_Slider.interactable = true;
        if (Video_Paths.Count == 0)
        {
            Debug.Log("***WARNING YOU TYR TO PLAY EMPTY VIDEO LIST****");
            return;
        }
         
        try
        {
            UnloadPlayedVideo();
        }
        catch (System.Exception)
        {
         
        }

        try
        {
            Resources.UnloadAsset(Video_Clip);
            Debug.Log("********************  -----  Unload Video_Clip");
        }
        catch (System.Exception)
        {
            Debug.Log("********************  ----- Cant Unload Video_Clip");
        }
       
        // A path that does not name a VideoClip yields null through the as cast, and that null is
        // what the coroutine then assigns to the player.
        Video_Clip = Resources.Load(Video_Paths[CurrentVedioID], typeof(VideoClip)) as VideoClip;
         
        // The coroutine only starts here, so the buttons below are set before the clip is
        // prepared.
        IntializeVedio();
        //check prev and next lists
        if (Video_Paths.Count == 1)
        {//Only 1 item
            nextBoutn.interactable = false;
            prevBoutn.interactable = false;
            return;
        }

        if (CurrentVedioID == 0)
        {
            prevBoutn.interactable = false;
        }
        else
        {
            prevBoutn.interactable = true;
        }


        // With three paths, index 0 disables previous and enables next, index 2 does the reverse,
        // and index 1 enables both.
        if (CurrentVedioID >= Video_Paths.Count - 1)
        {
            nextBoutn.interactable = false;
        }
        else
        {
            nextBoutn.interactable = true;
        }

    }


    public void NextVideoClip()
    { 
        if (CurrentVedioID < Video_Paths.Count - 1)
        {
            CurrentVedioID++;

            ChangeVideoClip();

        }
      

    }

    public void PreVideoClip()
    {
        if (CurrentVedioID > 0)
        {
            CurrentVedioID--;

            ChangeVideoClip();

        }
      

    }


    private IEnumerator PerPare_Video()
    {
        // Assign the Clip to the VideoPlayer

       
        Video_Player.clip = Video_Clip;

        // Set audio output to AudioSource
        Video_Player.audioOutputMode = VideoAudioOutputMode.AudioSource;

        // Assign the Audio from Video to AudioSource to be played
        Video_Player.SetTargetAudioSource(0, Audio_Source);

        // Prepare the video to prevent Buffering
        Video_Player.Prepare();

        // Preparation is polled once a second, so a ready clip can wait up to a second before its
        // texture is shown and playback starts.
        WaitForSeconds waitTime = new WaitForSeconds(1);
        while (!Video_Player.isPrepared)
        {
            yield return waitTime;

        }


        // Assign the Texture from Video to RawImage to be displayed
        Video_Port.texture = Video_Player.texture;

        videoIsStarted = true;


        EnableLoop(IsLoop);

        play();
    }


    private void UnloadPlayedVideo()
    {
        Debug.Log("6666666666666666666666666666 TRY UNLOAD CLIP");
        stop();

        videoIsStarted = false;
        videoIsPlaying = false;


        Debug.Log("6666666666666666666666666666 TRY UNLOAD CLIP DONE");
    }

    void Update()
    {
        if (hideOnEnd && !Video_Player.isPlaying && videoIsStarted && videoIsPlaying)
        {
            HideVideo();
        }
        if (videoIsPlaying && !SlidrIsDraging)
        {
            Vid_Slider.value = currntFramPercenage();
        }

      

    }


    private float currntFramPercenage()
    {
      
     
        // The cast makes this a floating-point division: frame 750 of 3000 gives 0.25 for the
        // slider.
        return (float) Video_Player.frame/ Video_Player.frameCount; 
    }


    private long CurrentFrame_Culculate()
    {
        return (long)(Vid_Slider.value * Video_Player.frameCount);
    }


    public void HideVideo()
    {
        Video_Player.Stop();
        Audio_Source.Stop();
        Video_Port.gameObject.SetActive(false);
    }




}
