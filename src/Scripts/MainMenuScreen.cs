/*
 * Main menu that keeps the screen in landscape-left, hides the loading image, shows the button
 * container and wires two button arrays to scene loads by array index. Interactive buttons load a
 * scene named "InterActive" plus the index. E-book buttons first switch to auto-rotation, then
 * load "EBook" plus the index. Both kinds hide the buttons and show the loading image before
 * calling LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class MainMenuScreen : MonoBehaviour
{
    public GameObject BottonContaner;

    public Button[] StartBton;
    public Button[] EBStartBton;
    public RawImage LoadingSign;

    // Start is called before the first frame update
    void Start()
    {
        OrientationModify.LandscapeLeft();

        Debug.Log("With name of the god");
        LoadingSign.gameObject.SetActive(false);
        
        BottonContaner.gameObject.SetActive(true);


        AddListener();
    }

    void AddListener()
    {

        for (int i = 0; i < StartBton.Length; i++)
        {
            // The loop variable i is shared across iterations, so each lambda captures this
            // per-iteration copy; capturing i itself would hand every button the value Length.
            int tempI = i;
            StartBton[tempI].onClick.AddListener(() => load_EL_Scene(tempI));
        }

        for (int i = 0; i < EBStartBton.Length; i++)
        {
            int tempI = i;
            EBStartBton[tempI].onClick.AddListener(() => load_EB_Scene(tempI));
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void load_EL_Scene(int SceneID)
    {
        Debug.Log("working.............");
        BottonContaner.gameObject.SetActive(false);
        LoadingSign.gameObject.SetActive(true);
        // The index is zero-based, so the first button in the array loads "InterActive0".
        SceneManager.LoadScene("InterActive" + SceneID.ToString());

    }

    public void load_EB_Scene(int SceneID)
    {
        Debug.Log("working.............");
        OrientationModify.AutoRotation();
        BottonContaner.gameObject.SetActive(false);
        LoadingSign.gameObject.SetActive(true);
        SceneManager.LoadScene("EBook" + SceneID.ToString());
        
    }

    public void CloseApp()
    {
        Application.Quit();
    }
}
