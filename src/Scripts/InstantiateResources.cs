/*
 * Creates a single child instance under parentObject on demand and destroys it again, with
 * IGammeObject holding that instance. A directly assigned prefab is preferred; otherwise the
 * object is loaded from Resources by joining PrefAppPath and PrefAppName.
 */
using UnityEngine;


public class InstantiateResources : MonoBehaviour
{

    public string PrefAppName = "";
    public string PrefAppPath = "";

    public GameObject parentObject;
    [Header("THE INSTANTIATE OBJECT")]
    public GameObject IGammeObject;


    public GameObject PrefAppGammeObject;
    // Start is called before the first frame update
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InstantiateObj()
    {
        // Unity's overloaded equality treats a destroyed object as null, so once a DestroyObj call
        // has taken effect, a new instance can be created.
        if (IGammeObject==null)
        {
            if (PrefAppGammeObject!=null)
            {
                // With false, the prefab keeps its own local transform relative to parentObject.
                IGammeObject= Instantiate(PrefAppGammeObject, parentObject.transform, false);
            }
           else if (PrefAppName!="")
            {
                // The two strings are joined directly, so PrefAppPath needs its own trailing
                // separator: "UI/" + "Panel" loads "UI/Panel".
                Object prefab = Resources.Load(PrefAppPath+PrefAppName);
                if (prefab != null)
                    IGammeObject = Instantiate(prefab, parentObject.transform, false) as GameObject;
            }
   


        }
        else {
            Debug.Log("You already Istantiate: " + PrefAppPath + PrefAppName);
        }
        // This check runs on both paths. It warns when no source was set or the load returned
        // nothing.
        if (IGammeObject == null)
        {
            Debug.Log("WARINING WE CAN'T ISTANTIATE: " + PrefAppPath + PrefAppName);
        }
    }


    public void DestroyObj()
    {
        if (IGammeObject!=null)
        {
            Destroy(IGammeObject);
        }
        else {
            Debug.Log("You dont Istantiate: " + PrefAppPath + PrefAppName);
        }

    }

}
