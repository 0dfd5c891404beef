/*
 * Plays a playlist of audio clips through the AudioSource on the same GameObject, with transport
 * buttons, a time slider and a name label. Clips come from Resources or, when the path looks like
 * a URL, from a WWW download. AddToPlayList clears and refills the parallel path and name lists,
 * and StartPlayList runs StartPlaingNewSong for CurrenSoundID. That coroutine sets the Next and
 * Prev buttons, loads the clip and prepares the slider. Web clips set isWatingForDowenload so that
 * Update starts them once they are ready. Update also moves the slider and, near the end of a
 * clip, advances when the autoplay toggle is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioPlayer : MonoBehaviour {

    //Scene References
    public GameObject ContorllerCopntainer;
    public GameObject TitlePanel;
    /// <summary>
    /// TryToHideGui uses this at the end of Start to show or hide the controls and the title panel
    /// together.
    /// </summary>
    public bool ShowGuiBoutton = true;
    public bool TestSound = true;
    public bool AddHttpToWebPath = true;
    public Button PrevBTN, PlayBTN, PauseBTN, StopBTN, ReapetBTN, NextBTN;
    public Slider TimeSlider;
    public RawImage LoadingSign;
    public Toggle IsAutoPlay;
    public Text SoundNameLable;
	/// <summary>
	/// Read from this GameObject in Start, so an AudioSource must be attached next to this
	/// component.
	/// </summary>
	AudioSource auidoSource;
    AudioClip CurrentAudioclip;


    //Sound
    List<string> PlayListPathes;
    /// <summary>
    /// Kept parallel to PlayListPathes by index, but it may be shorter; setSoundLabe catches the
    /// out-of-range case.
    /// </summary>
    List<string> PlayListNames;
    int CurrenSoundID;


    //Current Player Tracking
    WWW www;
    /// <summary>
    /// True after a web clip loads without error; Update starts playback once the clip is ready and
    /// then clears this flag.
    /// </summary>
    bool isWatingForDowenload;
    /// <summary>
    /// Position in seconds, shared by pause, resume, stop and the slider.
    /// </summary>
    float playingPosition;



    // Use this for initialization
    void Start () {
        
        //initialaze Vars
        auidoSource = this.gameObject.GetComponent<AudioSource>();
        auidoSource.playOnAwake = false;
        PlayListPathes = new List<string>();
        PlayListNames = new List<string>();
        isWatingForDowenload = false;
        CurrenSoundID = 0;
        playingPosition = 0;
        //--------------------------------------------

        HideLoadingSign();
        AddListener();


        // The built-in test list replaces anything already queued and starts playing right away.
        if (TestSound)
        {
            JustTest();
        }


        TryToHideGui();
    }

   public void TryToHideGui()
   {
       ContorllerCopntainer.gameObject.SetActive(ShowGuiBoutton);
       TitlePanel.gameObject.SetActive(ShowGuiBoutton);

   }

    private void JustTest()
    {
        CurrenSoundID = 0;
        string[] soundPathes = { "sounds/JustTestSound/Wor001", "sounds/JustTestSound/Lname1" ,"sounds/JustTestSound/Wor002" , "sounds/JustTestSound/Sname1" , "sounds/JustTestSound/Wor003" , "sounds/JustTestSound/Typ001"
                                , "sounds/JustTestSound/Wor004" , "sounds/JustTestSound/1", "sounds/JustTestSound/0", "sounds/JustTestSound/1", "sounds/JustTestSound/0", "www.publisher.example/QR/Stsounds/5512/p1_p1.mp3" };

        // The test list has twelve paths and four names, so only the first four tracks show a
        // name.
        string[] soundNames = { "Ha2" , "waw" , "ya2", "WebSound" };
        AddToPlayList(soundPathes, soundNames);
        StartPlayList();
    }

    private void AddListener()
    {
        PrevBTN.onClick.AddListener(() => { PrevSound(); });
        PlayBTN.onClick.AddListener(() => { PLay(); });
        PauseBTN.onClick.AddListener(() => { Pause(); });
        StopBTN.onClick.AddListener(() => { Stop(); });
        ReapetBTN.onClick.AddListener(() => { Repaly(); });
        NextBTN.onClick.AddListener(() => { nextSound(); });

        // Any slider change seeks and plays; UpdateSliderValue uses SetValueWithoutNotify, so the
        // per-frame slider update does not fire this.
        TimeSlider.onValueChanged.AddListener((float a) => { OnRelease_Slider(); });

        
    }

    private void RemoveListener()
    {
        PrevBTN.onClick.RemoveListener(() => { PrevSound(); });
        PlayBTN.onClick.RemoveListener(() => { PLay(); });
        PauseBTN.onClick.RemoveListener(() => { Pause(); });
        StopBTN.onClick.RemoveListener(() => { Stop(); });
        ReapetBTN.onClick.RemoveListener(() => { Repaly(); });
        NextBTN.onClick.RemoveListener(() => { nextSound(); });
        
        TimeSlider.onValueChanged.RemoveListener((float a) => { OnRelease_Slider(); });
    }



    public void StartPlayList()
    {
        StartCoroutine(StartPlaingNewSong());
    }



    void setUpSlider()
    {
        // Slider units are seconds, from 0 to the clip length.
        TimeSlider.maxValue = auidoSource.clip.length;
        UpdateSliderValue();
    }

    void UpdateSliderValue()
    {
        playingPosition = auidoSource.time;
        TimeSlider.SetValueWithoutNotify(playingPosition);
    }

    void GetValueFronSlider()
    {
        // The chained assignment writes the slider value to both the AudioSource time and
        // playingPosition.
        playingPosition =auidoSource.time =TimeSlider.value;
    }

    /// <summary>
    /// Used to set new value in slider "OnRelease_Slider"
    /// </summary>
    public void OnRelease_Slider()
    {
        GetValueFronSlider();
        PLay();
    }


    void HideLoadingSign()
    {
      LoadingSign.gameObject.SetActive(false);
    }
    void ShowLoadingSign()
    {
          LoadingSign.gameObject.SetActive(true);
    }

    public void ClearPlayList()
    {
        Stop();
        PlayListPathes.Clear();
        PlayListNames.Clear();
        CurrenSoundID = 0;
        isWatingForDowenload = false;
        playingPosition = 0;
        HideLoadingSign();

    }

    IEnumerator StartPlaingNewSong()
    {

        // Next is disabled on the last track and Prev on the first; with one track both are
        // disabled. For example, with 12 tracks, ID 11 disables Next.
        if (CurrenSoundID == PlayListPathes.Count - 1)
            {NextBTN.interactable = false;}
        else{ NextBTN.interactable = true;}
        if (CurrenSoundID == 0)
            { PrevBTN.interactable = false; }
        else { PrevBTN.interactable = true; }

        //-------------------------------------------------

        if (IfStringIsURL(PlayListPathes[CurrenSoundID]) )
        {
            //Web Audio Files passing this step

            Debug.Log("Web Sound File Path: " + PlayListPathes[CurrenSoundID]);
            if(AddHttpToWebPath)
            {
                // The prefixed path is written back into the list, so later visits use it
                // unchanged.
                PlayListPathes[CurrenSoundID] = addHttpIfNotFound(PlayListPathes[CurrenSoundID]);
                Debug.Log("We add http:// to path");
            }
            

            #region Read And Download web file
            // Disposes the previous download before starting the next one.
            if (www != null) www.Dispose();
            www = new WWW(PlayListPathes[CurrenSoundID]);
            ShowLoadingSign();
                       yield return www;

            if (!string.IsNullOrEmpty(www.error)) {
                Debug.Log("Web Sound File not found: " + www.error);
                HideLoadingSign();
            }
            else
            {
                Debug.Log("Web Sound Has no Error: " + www.error);

            }
                       

            #endregion

            // The clip is assigned even after an error, but the flag below is then false, so
            // Update never autoplays it.
            auidoSource.clip = www.GetAudioClip();

            isWatingForDowenload = string.IsNullOrEmpty(www.error);
            setUpSlider();

            setSoundLabe();
        }
        else
        {
            Debug.Log("Local Sound File:");
            // The path is relative to a Resources folder without its extension; "as AudioClip"
            // gives null when the asset is not audio.
            CurrentAudioclip = Resources.Load(PlayListPathes[CurrenSoundID]) as AudioClip;
            auidoSource.clip = CurrentAudioclip;

            isWatingForDowenload = false;
            // Local clips start playing at once; only web clips wait for Update.
            PLay();
            setUpSlider();

            setSoundLabe();
        }

        
    }

    private string addHttpIfNotFound(string str)
    {
        string strBuffer = str;
        if ((!strBuffer.Contains("http://")) && (!strBuffer.Contains("https://")))
        {
            strBuffer = "http://" + strBuffer;
        }
        return strBuffer;
    }

    void setSoundLabe()
    {
        try
        {
            SoundNameLable.text = PlayListNames[CurrenSoundID];
        }
        catch(System.Exception)
        {
            Debug.Log("Cant Set Sound Name");
        }

    }

    private bool IfStringIsURL(string str)
    {
        if(str.Contains("https://") || str.Contains("http://") || str.Contains("www.") || str.Contains(".com") || str.Contains(".net")  )
            return true;

        else 
           return false;
    }


    /// <summary>
    /// Add new list to Player
    /// </summary>
    public void AddToPlayList(string[] PathesStrArr ,string[] NamesStrArr , bool IsAutoPaling = true)
    {
        try 
        {
            // Errors while clearing are ignored so the new list can still be filled.
            ClearPlayList();  
        }
        catch(System.Exception)
        {
        }

        IsAutoPlay.isOn = IsAutoPaling;
         

        for (int i = 0; i < PathesStrArr.Length; i++)
        {
            PlayListPathes.Add(PathesStrArr[i]);
            Debug.Log("Sound Path: "+ PathesStrArr[i]);
        }

       
        for (int i = 0; i < NamesStrArr.Length; i++)
        {
            PlayListNames.Add(NamesStrArr[i]);
        }

        Debug.Log("Total Songes in play List is: " + PlayListPathes.Count.ToString());

    }



    // Update is called once per frame
    void Update()
    {

        // This starts a finished web download once the clip reports it is ready to play.
        if (isWatingForDowenload && !auidoSource.isPlaying &&  auidoSource.clip.isReadyToPlay == true)
        {
            Debug.Log("isWatingForDowenload And ready and not play");
            PLay();
            HideLoadingSign();
            isWatingForDowenload = false;
        }

        if (auidoSource.isPlaying )
        {
          
                //Track UpdateSlider and current Sound
                UpdateSliderValue();


                //Check Sound Finish depend on Current Sound
                float trackLenth = FloorToTens(auidoSource.clip.length);
                    trackLenth = trackLenth - .1f;

                if (FloorToTens(auidoSource.time) >= trackLenth)
                {
                   OnCurrentSoundFinish();
                }
            
        }


        





      
    }

    /// <summary>
    /// Floar Input float to Tens
    /// </summary>
    private float FloorToTens(float YFloat)
    {
       // For example, 3.47 becomes 3.4.
       return Mathf.Floor(YFloat*10)/10;   
    }


    void OnCurrentSoundFinish()
    {
        Debug.Log("Curretn Track Finished");
        // On the last track nextSound does nothing, so playback simply ends.
        if (IsAutoPlay.isOn)
        {
            nextSound();
        }
    }

    public void PLay()
    {
        // Calling this while already playing does nothing; otherwise it starts playback and swaps
        // Play for Pause.
        if (!auidoSource.isPlaying)
        {
            auidoSource.Play();
            PlayBTN.gameObject.SetActive(false);
            PauseBTN.gameObject.SetActive(true);
        }
    }

    public void Pause()
    {
        if (auidoSource.isPlaying)
        {
            Debug.Log("Called..........PauseSound @: " + playingPosition.ToString());
            // Stop is used instead of AudioSource.Pause, so the time is saved first and written
            // back afterwards; the next PLay then resumes from it.
            playingPosition = auidoSource.time;
            StopingCase();
            auidoSource.time = playingPosition;
           
        }
    }

    void StopingCase()
    {
        auidoSource.Stop();
        PlayBTN.gameObject.SetActive(true);
        PauseBTN.gameObject.SetActive(false);

    }

    public void Stop()
    {
        // Any exception here is swallowed, so Stop can run while no clip is assigned.
        try{
       
        Debug.Log("Called..........StopSound and playingPosition: " + playingPosition.ToString());
        playingPosition = 0;
        auidoSource.time = playingPosition;
        UpdateSliderValue();
        HideLoadingSign();
        StopingCase();
        }
        catch (System.Exception ) {; }

    }
   
    public void continuePlaing()
    {
        auidoSource.time = playingPosition;
        PLay();
        Debug.Log("Called..........continuePlaing from: " + playingPosition.ToString());
       
    }

    /// <summary>
    /// Seeks to the slider's position by pausing, storing the slider value and resuming from it.
    /// </summary>
    private void JumbToPosition()
    {
        Pause();
        playingPosition = TimeSlider.value;
        continuePlaing();
    }

    public void Repaly()
    {
        Stop();
        PLay();
    }

    public void nextSound()
    {
        // On the last track this does nothing; otherwise it stops, moves on and loads the new
        // track.
        if (CurrenSoundID < (PlayListPathes.Count - 1))
        {
            Stop();
            CurrenSoundID++;
            StartCoroutine(StartPlaingNewSong());
        }
    }

    public void PrevSound()
    {
        if (CurrenSoundID > 0) {
            Stop();
            CurrenSoundID--; 
            StartCoroutine(StartPlaingNewSong());
        }
    }

}
