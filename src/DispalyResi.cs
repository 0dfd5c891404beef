using UnityEngine;

public class DispalyResi : MonoBehaviour
{
  
        public Camera  camera;

    public float orthographicSize = 5f;
    /// <summary>
    /// Default 1.33333 is roughly a 4:3 width-to-height ratio.
    /// </summary>
    public float aspect = 1.33333f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
