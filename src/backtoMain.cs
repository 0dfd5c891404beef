/*
 * Loads the scene named Main when called from the UI, calling OrientationModify.LandscapeLeft
 * first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class backtoMain : MonoBehaviour
{
    private string MainSeneName = "Main";


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void load_Main_Scene()
    {
        Debug.Log("Back to main.............");
        OrientationModify.LandscapeLeft();
        SceneManager.LoadScene(MainSeneName);
    }



}
