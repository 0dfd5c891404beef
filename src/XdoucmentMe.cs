/*
 * Loads the XML text asset at the Resources path xml/UnitsData. It then writes the number of Unit
 * elements under the root, and each unit's U_Name, to the log and to the on-screen text.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Xml.Linq;
using System.Linq;

public class XdoucmentMe : MonoBehaviour
{
    public Text TraceTXT;

    // Start is called before the first frame update
    void Start()
    {
        

        string F_url = "xml/UnitsData";
        TextAsset xmlTextAsset = Resources.Load<TextAsset>(F_url);
        // Each Unit must have a U_Name child; Element returns null otherwise and reading Value
        // throws.
        XDocument Xdoc = XDocument.Parse(xmlTextAsset.text);
        Trace(Xdoc.Root.Elements("Unit").Count().ToString());

        foreach (var element in Xdoc.Root.Elements("Unit"))
        {
            Trace(element.Element("U_Name").Value);


        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Appends a line to TraceTXT, with no leading newline when the text is empty.
    /// </summary>
    void Trace(string txt)
    {
        Debug.Log(txt);
        if (TraceTXT.text == "")
        {
            TraceTXT.text = txt;
        }
        else
        {
            TraceTXT.text = $"{TraceTXT.text}\n{txt}";
        }
    }
}
