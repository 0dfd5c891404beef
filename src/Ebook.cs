/*
 * Shows a picture book one page at a time from Resources, reading the sprite
 * "<AllDataFolderName>/pages/p_<n>" for page n and an optional clip
 * "<AllDataFolderName>/sounds/s_<n>", so with the defaults page 3 is "ebook0/pages/p_3". Start
 * chooses the desktop or mobile layout, shows page 1 and hooks the go-to field. Update switches
 * the portrait and landscape containers on mobile and counts the pages once. currentPageID is the
 * shared state: NextPage, PrevPage, OpenPage, DragingCase and the delayed go-to each change it and
 * then call LoadPage, which redraws both images, the counter, the frames and the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ebook : MonoBehaviour
{

    public string AllDataFolderName = "ebook0";
    string PagesFolderName = "pages";
    string SoundFolderName = "sounds";
    string PrefixPageName = "p_";
    string PrefixSoundName = "s_";

    public Text CounterText;

    public InputField GotoInputField;
    public Text GotoTextField;
    /// <summary>
    /// Upper bound for navigation; it keeps its serialized value until CountAllPages runs on the
    /// first Update.
    /// </summary>
    public int totalPagesCounter;
    public int currentPageID;
    public GameObject Contaner_Portrate_CurrentPageImage;
    public Image Portrate_CurrentPageImage;

    public GameObject Contaner_LandSceap_CurrentPageImage;
    public Image LandSceap_CurrentPageImage;
    public AspectRatioFitter _AspectRatioFitter;


    public AudioPlayer _AudioPlayer;

    public Image[] frames;


    // calculated in OnStopDragHorizontal.cs sensitive to horizontal dragging
    public float FilpPageON = 0.8f;
    /// <summary>
    /// DragingCase turns a page only when the horizontal scrollbar size is below FilpPageON and the
    /// vertical size is above this value.
    /// </summary>
    public float NotFilpOn_V = 0.35f;




    bool _portrate = true;
    bool _windows = true;
    bool IsCounted = false;
    /// <summary>
    /// Update decrements this once, from 5 to 4, and since 4 is above zero the pages are counted on
    /// the very first frame, after which IsCounted stops any further counting.
    /// </summary>
    int CountAter = 5;
    // Start is called before the first frame update
    void Start()
    {
        //allow Screen Autorotation 
        OrientationModify.AutoRotation();


        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            _windows = false;
        }
        else
        {
            _windows = true;
        }

        Debug.Log("is _windows: " + _windows);
        firstTimeHide();

        changeWindowsLayOut();


        Debug.Log("Ebook Started successfully");

        currentPageID = 1;



        LoadPage();

        // Each edit starts its own coroutine, so typing "12" schedules two checks, and both read
        // the text two seconds later.
        GotoInputField.onValueChange.AddListener(delegate {
            ValueChangeCheck();
        });

    }




    void changeWindowsLayOut()
    {
        RectTransform _Porter_RectTransform = Portrate_CurrentPageImage.GetComponent<RectTransform>();
        AspectRatioFitter _Porter_AspectRatioFitter = Portrate_CurrentPageImage.GetComponent<AspectRatioFitter>();

        // Desktop anchors the portrait image to a vertical strip at the horizontal centre so its
        // AspectRatioFitter decides the width; mobile turns the fitter off and stretches the image
        // over its whole parent.
        if (_windows)
        {
            _Porter_RectTransform.anchorMin = new Vector2(0.5f, 0f);
            _Porter_RectTransform.anchorMax = new Vector2(0.5f, 1f);
        }
        else
        {
            _Porter_AspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.None;
            _Porter_RectTransform.anchorMin = new Vector2(0, 0);
            _Porter_RectTransform.anchorMax = new Vector2(1f, 1f);
        }
        

    }

    private void CountAllPages()
    {
        // Every sprite in the pages folder counts, whatever its name, so the folder must hold
        // exactly p_1 to p_N for the count to match the reachable pages; the array is then dropped
        // and unused assets released.
        var loadedTempObjects = Resources.LoadAll<Sprite>(AllDataFolderName+"/" + PagesFolderName);

        totalPagesCounter = loadedTempObjects.Length;
        loadedTempObjects = null;
        Resources.UnloadUnusedAssets();
        UpdateTextPageCounter();
    }

    private void UpdateTextPageCounter()
    {
        CounterText.text = currentPageID.ToString() + " - " + totalPagesCounter.ToString();
    }


    //Main Method Change Currnt Page from resouces 
    private void LoadPage()
    {
        Sprite spr = Resources.Load<Sprite>(AllDataFolderName + "/" + PagesFolderName + "/" + PrefixPageName + currentPageID.ToString());
        //updat image port
        Portrate_CurrentPageImage.sprite = spr;
        LandSceap_CurrentPageImage.sprite = spr;


        // A 1200 by 1600 page gives 0.75; spr must exist, because a missing page sprite makes
        // spr.texture throw and the counter, frames and sound are then not updated.
        _AspectRatioFitter.aspectRatio = CalcAspect(spr.texture.width, spr.texture.height);

        UpdateTextPageCounter();




        // Hide frames from first illuastration
        if (currentPageID == 1)
        {
            for (int i = 0; i < frames.Length; i++)
            {
                frames[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < frames.Length; i++)
            {
                frames[i].gameObject.SetActive(true);
            }
        }


        tryToLoadSound();

    }

    public void tryToLoadSound()
    { 
        string TempSoundLocation = AllDataFolderName + "/" + SoundFolderName + "/" + PrefixSoundName + currentPageID.ToString();

        if (ifSoundFileFound(TempSoundLocation))
        {
            string[] SoundsPlye = new string[1];
            SoundsPlye[0] = TempSoundLocation;

            string[] SoundsPlyeName = new string[1];
            SoundsPlyeName[0] = "Sound";

            _AudioPlayer.ShowGuiBoutton = true;
            _AudioPlayer.TryToHideGui();

            _AudioPlayer.AddToPlayList(SoundsPlye, SoundsPlyeName, true);


            _AudioPlayer.StartPlayList();
        }
        else
        {
            HideSoundPlayer();

        }

    }

    private void HideSoundPlayer()
    {
        _AudioPlayer.Stop();
        _AudioPlayer.ShowGuiBoutton = false;
        _AudioPlayer.TryToHideGui();
    }

    public bool ifSoundFileFound(string path)
    {
        // A missing asset gives null and false; the probe clip's audio data is released here
        // because only the path is passed on to _AudioPlayer.
        AudioClip temAudioClip = (AudioClip)Resources.Load(path);

        if (temAudioClip)
        {
            temAudioClip.UnloadAudioData();
            return true;
        }
        else
        {
            return false;
        }

    }



    public void OpenPage(int PageID)
    {
        // Clamps into 1..totalPagesCounter: 0 or -4 become 1, and 40 with 12 pages becomes 12; the
        // upper clamp runs last, so with a total of 0 the page becomes 0.
        if (PageID <= 0)
        {
            PageID = 1;
        }
        if (PageID > totalPagesCounter)
        {
            PageID = totalPagesCounter;
        }
        currentPageID = PageID;

        LoadPage();
    }

    void ValueChangeCheck()
    {
        StartCoroutine(DelayedValueChangeCheck());
    }
    private IEnumerator DelayedValueChangeCheck()
    {
        // Waits two seconds, then parses GotoTextField; text that is not an integer or overflows
        // int makes int.Parse throw, which is caught and logged with the page left unchanged.
        yield return new WaitForSeconds(2);
        if (GotoTextField.text.Length > 0)
        {
            Debug.Log("Value Changed");
            try
            {
                int page = int.Parse(GotoTextField.text);
                OpenPage(page);
            }
            catch (System.Exception)
            {
                Debug.Log("Cant Convert to int");
            }


        }

    }

    float CalcAspect(float widt, float hight)
    {
      return widt / hight;
    }

    //for OnStopDragHorizontal.cs sensitive to horizontal dragging
    public void DragingCase(float Val, float Size, float VSize)
    {
        // a spaceholder for filp
        if (Size < FilpPageON && VSize > NotFilpOn_V)
        {

            // Only the exact ends of the horizontal scrollbar flip a page: value 0 moves forward,
            // value 1 moves back, and anything in between does nothing.
            if (Val == 0)
            {
                NextPage();
            }else if (Val == 1)
        {
            PrevPage();
        }
        }
      
    }


    public void NextPage()
    {
        if (currentPageID < totalPagesCounter)
        {
            currentPageID++;
            LoadPage();
        }
    }

    public void PrevPage()
    {
        if (currentPageID > 1)
        {
            currentPageID--;
            LoadPage();
        }
    }


    // Update is called once per frame
    void Update()
    {
        UpdateLayout();

        if (!IsCounted)
        {
            CountAter--;
            if (CountAter > 0)
            {
                IsCounted = true;

                CountAllPages();
            }
        }
    }

    void firstTimeHide()
    {
        Contaner_Portrate_CurrentPageImage.gameObject.SetActive(_windows);
        Contaner_LandSceap_CurrentPageImage.gameObject.SetActive(!_windows);
    }


    void UpdateLayout()
    {
        if (_windows)
        {
            return;
        }

        // Portrate based on screen sizes
        if (Screen.width < Screen.height )
        {
            _portrate = true;
        }
        else
        {
            _portrate = false;
        }


        // _windows is always false here, so exactly one container is active: portrait when width
        // is less than height, landscape otherwise, including a square screen.
        Contaner_Portrate_CurrentPageImage.gameObject.SetActive(_portrate || _windows);
        Contaner_LandSceap_CurrentPageImage.gameObject.SetActive(!_portrate && !_windows);
    }



}
