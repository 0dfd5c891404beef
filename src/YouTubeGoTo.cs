using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a scroll list of unit headers and "Part n" buttons from iStaticYouTubeLinks, and opens
/// the chosen link.
/// </summary>
public class YouTubeGoTo : MonoBehaviour
{
    public int CurrentunitID = 0;
    public int CurrentLessonID = 0;

    public Scrollbar Slider_scrollbar;

    /// <summary>
    /// Starts at 0 and grows by BouttomHight for every header and part button.
    /// </summary>
    int ContentVedioHight;
    public int BouttomHight = 60;

    //a prefabs
    public GameObject PrefAppForUnitBttn;
    public GameObject PrefAppForVedioBttn;

    //parent obj
    public GameObject parentGameObject;

    // Start is called before the first frame update
    void Start()
    {
        IntiateResourse();
        
    }

    // get list from staticYouTubeLinks then intiate buttons
    // intiate youtube button etc 
    void IntiateResourse()
    {

        int unitsCount = iStaticYouTubeLinks.UnitsNames.Length;
        // unity list
        for (int i = 0; i < unitsCount; i++)
        {
        
            //intiate physics chooser buttoms
            GameObject NewObj = Instantiate(PrefAppForUnitBttn);

            NewObj.GetComponentInChildren<Text>().text = iStaticYouTubeLinks.UnitsNames[i];

            NewObj.transform.parent = parentGameObject.transform;

            // For example, 2 units with 3 links each give 8 buttons, so 8 × 60 = 480.
            ContentVedioHight = ContentVedioHight + BouttomHight;


            // youtube list in unity list
            for (int j = 0; j < iStaticYouTubeLinks.UnitsVediosLinks[i].Count; j++)
            {

                //intiate youtube chooser buttoms
                GameObject VeiodInUnitBTN = Instantiate(PrefAppForVedioBttn);
              
                // The label is 1-based. The button name set next is "<unit>_<part>", 0-based, and
                // the click handler reads it back, so the name must not change after creation.
                VeiodInUnitBTN.GetComponentInChildren<Text>().text = "Part " + (j+1).ToString();

                //bntn name has id
                VeiodInUnitBTN.name = i.ToString()+"_"+ j.ToString();

                //give onClick function for n button
                VeiodInUnitBTN.
                GetComponent<Button>().
                onClick.
                AddListener
                (() => 
                SetUnitID(VeiodInUnitBTN.name)
                );
             
                //set parent for bntn
                VeiodInUnitBTN.transform.parent = parentGameObject.transform;

                //calc height
                ContentVedioHight = ContentVedioHight + BouttomHight;
            }


        }



        
        // resize codents parent rect transformhight to fit vedios VS height
        RectTransform parentRectTransform = parentGameObject.GetComponent<RectTransform>();
        // The content height is set to the total so the scroll range fits every button. The
        // scrollbar value of 1 then shows the top.
        parentRectTransform.sizeDelta = new Vector2(parentRectTransform.sizeDelta.x, ContentVedioHight);
        

        // Alaways go up from begining
        Slider_scrollbar.value = 1;
    }


    

    // Update is called once per frame
    void Update()
    {
        
    }


    public void SetUnitID(string _Name)
    {
        

        // For example, "2_0" gives unit 2 and lesson 0, the button labelled "Part 1".
        string[] _Names = _Name.Split(char.Parse("_")); 

        CurrentunitID = int.Parse(_Names[0]);
        CurrentLessonID = int.Parse(_Names[1]);
        

        OpenURL();

    }

    public void OpenURL()
    {
        Application.OpenURL(iStaticYouTubeLinks.UnitsVediosLinks[CurrentunitID][CurrentLessonID]);
    }

}
