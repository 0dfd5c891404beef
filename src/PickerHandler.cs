/*
 * Opens and closes a colour picker panel from its label button. It exposes the fill image's colour
 * as CurrentActiveColor, which DrawShape copies when a shape starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickerHandler : MonoBehaviour
{
    public Color CurrentColer;
    public bool OpenCase, RecentClied, ShowHexIputColer;
    public GameObject ColorField_GO, ColorLabel_GO, InputHexColerField_GO, HSVField_GO, Sliders_GO, Presets_GO;
    public Image ColorPicer_BG, FillColoer_IMG;
    public Color CurrentActiveColor;
    
    void Start()
    {
        // Set true and then toggled, so the picker starts closed.
        OpenCase = true;
        OpenCloseColoerPicker();
        InputHexColerField_GO.SetActive(ShowHexIputColer);

        ColorLabel_GO.GetComponent<Button>().onClick.AddListener(() => { OpenCloseColoerPicker(); });

        UpdateCurrentColor();
    }

    /// <summary>
    /// Toggles OpenCase and shows or hides the HSV field, sliders and presets with it; the
    /// background alpha is 100 of 255 when open and 0 when closed.
    /// </summary>
    private void OpenCloseColoerPicker()
    {
        OpenCase = !OpenCase;
        HSVField_GO.SetActive(OpenCase);
        Sliders_GO.SetActive(OpenCase);
        Presets_GO.SetActive(OpenCase);
        if (OpenCase)
        {
            ColorPicer_BG.color = new Color32(255, 255, 225, 100);
        }
        else
        {
            ColorPicer_BG.color = new Color32(255, 255, 225, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Copies the colour currently on the fill image; call this before reading CurrentActiveColor.
    /// </summary>
    public void UpdateCurrentColor()
    {
        CurrentActiveColor = FillColoer_IMG.color;
        Debug.Log("CurrentActiveColor: " + CurrentActiveColor);
    }

}
