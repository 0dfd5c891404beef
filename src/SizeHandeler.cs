using UnityEngine;
using UnityEngine.UI;

public class SizeHandeler : MonoBehaviour
{
    public int CurrentSize;
    public Scrollbar _scrollbar;
    public Text ValText;

    // Start is called before the first frame update
    void Start()
    {
        UpdateValue();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateValue()
    {
        // The scrollbar value from 0 to 1 is truncated: 0.57 gives 5, and only 1.0 gives 10.
        CurrentSize = (int)(_scrollbar.value * 10);
        ValText.text = $"{CurrentSize}";
    }
    

    

}
