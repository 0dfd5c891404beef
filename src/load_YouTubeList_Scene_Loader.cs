using UnityEngine;
using UnityEngine.SceneManagement;
public class load_YouTubeList_Scene_Loader : MonoBehaviour
{
    string MainSeneName = "YouTubeList";
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //go to YouTube list
    public void load_YouTubeList_Scene()
    {
        Debug.Log("YouTubeList.............");

        // Orientation is set before LoadScene; Single mode unloads every scene that is currently
        // open.
        OrientationModify.LandscapeLeft();
        SceneManager.LoadScene(MainSeneName, LoadSceneMode.Single);
    }


}
