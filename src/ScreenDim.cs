using UnityEngine;

public class ScreenDim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Stops the device screen from dimming or sleeping while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
