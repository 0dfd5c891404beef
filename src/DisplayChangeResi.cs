using UnityEngine;

public class DisplayChangeResi : MonoBehaviour
{
    public int width = 1440;
    public int hieght = 900;
   
    // Start is called before the first frame update
    void Start()
    {
        // Applied once at startup; true requests fullscreen at this size.
        Screen.SetResolution(width, hieght, true);
        Debug.Log("Ris Changed");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
