/*
 * Lets the user into the app only when a saved, encrypted activation record matches this device
 * and app, and otherwise asks for a serial and checks it with a web service. Start calls
 * StartActivation, which reads the record through ReadWrtieTextFile, decrypts it with EncryptSys
 * and compares its underscore-separated fields with the device MAC addresses and the app ID. On a
 * match, StartApp hides the panel and can load OtherScene. Otherwise the Activate button path
 * runs: SendSerialFromGUI, then the SendToWS coroutine, then IsValidSerial, which saves the record
 * on success. Deactivation sends the stored fields to a second address, overwrites the record and
 * restarts activation. SendingData_To_WS and RecivingData_From_WS are shared between the methods
 * that build requests and the coroutines that send them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Activation : MonoBehaviour {

    /// <summary>
    ///  UI OBJECT
    /// </summary>
    public GameObject ActivationPanel;
    public GameObject MSG_Text_Object, DEBUG_MSG_Text_Object;
    /// <summary>
    /// Filled in Start from the two objects above, so both objects need a Text component;
    /// Send_MSG_TO_GUI and Send_MSG_TO_DEBUG write through these.
    /// </summary>
    Text MSG_Text, DEBUG_MSG_Text;
    /// <summary>
    /// The four serial segments, joined with "-" by GetSerialFromGUI.
    /// </summary>
    public InputField Serial_TextOB_1, Serial_TextOB_2, Serial_TextOB_3, Serial_TextOB_4;
    public GameObject Activate_Button, DeActivate_Button, DeactivateConfirmationPanel;

    /// <summary>
    /// Global Variables
    /// </summary>
    public bool LoadOtherSceneOnEnd = true;
    public string OtherScene = "IntroScene";
    /// <summary>
    /// When false, Start skips every check and goes straight to hiding the panel, loading
    /// OtherScene if LoadOtherSceneOnEnd is set.
    /// </summary>
    public bool SerialIsMust = true;
    /// <summary>
    /// SavedFileName is the name passed to ReadWrtieTextFile for the activation record; the two
    /// Data fields hold the encrypted text last read or written.
    /// </summary>
    string  Data_From_WriteFile, Data_To_WriteFile,SavedFileName = "Data";

    /// <summary>
    /// Set in StartActivation; IsFileValid accepts a match on any entry, while the request URL and
    /// the saved record use index 0 only.
    /// </summary>
    string[] AllMacAdress;
    string AppID, SerialFromUser;
    
    /// <summary>
    /// Raw reply text from the last web request, read by IsValidSerial.
    /// </summary>
    string RecivingData_From_WS;
    /// <summary>
    /// Counts "0000" replies; IntialzidVar resets it, so every StartActivation starts the count
    /// again.
    /// </summary>
    int numberOftry;

    /// <summary>
    /// Activation Variables
    /// </summary>
    public string ActivationWebAdress = "https://activation.example/AcSys/ws_javaScript.php?";
    public string DeactivationWebAdress = "https://activation.example/AcSys/wsD_javaScript.php?";
    /// <summary>
    /// Full request URL, rebuilt by SendSerialFromGUI or DeActive right before each request and
    /// then read by the coroutine.
    /// </summary>
    string SendingData_To_WS = "";


    /// <summary>
    /// Load
    /// </summary>
    void Start () {
        Debug.Log("------------------> With the name of the GOD ............................. Activation class started");

        MSG_Text = MSG_Text_Object.GetComponent<Text>();
        DEBUG_MSG_Text = DEBUG_MSG_Text_Object.GetComponent<Text>();
        // Must follow the two GetComponent calls, because IntialzidVar clears the text through
        // MSG_Text and DEBUG_MSG_Text.
        HideDeActivePanel();       
        IntialzidVar();




        if (SerialIsMust)
        {
            StartActivation();   
        }
        else
        {
            HideDeactivateBtn();
            HideActivationElements();
        }
 
    }


  // --------------------------------------  UI METHODE -----------------------------------
    public void HideActivationElements()
    {
        this.ActivationPanel.gameObject.SetActive(false);
        if(LoadOtherSceneOnEnd)
        {
            // LoadSceneMode.Single replaces the current scene, so the activation panel goes away
            // with it.
            loadOterScene();
        }
    }


    public void ShowActivationElements()
    {
        // Keeps the Deactivate button hidden whenever the activation panel is shown, so only one
        // of the two actions is offered.
        HideDeactivateBtn();
        this.ActivationPanel.gameObject.SetActive(true);
    }

    public void HideDeactivateBtn()
    {
        this.DeActivate_Button.gameObject.SetActive(false);
    }

    public void ShowDeactivateBtn()
    {
        this.DeActivate_Button.gameObject.SetActive(true);
    }

 




    // --------------------------------------  Process METHODE -----------------------------------

    void IntialzidVar()
    {
        // Returns inputs, messages and the try counter to their empty state before a new
        // activation attempt.
        numberOftry = 0;
        SerialFromUser = "";
        MSG_Text.text = "";
        DEBUG_MSG_Text.text = "";
        Serial_TextOB_1.text = "";
        Serial_TextOB_2.text = "";
        Serial_TextOB_3.text = "";
        Serial_TextOB_4.text = "";
        Send_MSG_TO_GUI("");
        Send_MSG_TO_DEBUG("");
        HideDeactivateBtn();
    }
    public void StartActivation()
    {
        IntialzidVar();
        ShowActivationElements();
        IntialzidVar();
        ShowActivateBoutton();

        // The MAC list and AppID must be set before IsFileValid compares against them and before
        // SendSerialFromGUI builds the URL.
        AllMacAdress = GetMacAdress();

        AppID = GetAppID.GetID();



        
        // There are three outcomes: no record, a record whose fields do not match (both wait for a
        // serial), or a matching record, which opens the app at once.
        if (If_File_Found())
        {
            
            if (IsFileValid())
            {
                 Debug.Log("------------------> File Found and Valid <-----------------");
                 Send_MSG_TO_DEBUG("File Found and Valid");
                 StartApp();
            }
            else
            {
                 Debug.Log("------------------> File Found and Invalid <-----------------");
                 Send_MSG_TO_DEBUG("File Found and Invalid");

                 WaiteForSerialFromUser();
            }
        }
        else
        {
             Debug.Log("------------------> File Not Found <-----------------");
             Send_MSG_TO_DEBUG("File Not Found");
             WaiteForSerialFromUser();
        }
    }



    /// <summary>
    /// The body is empty; activation continues when SendSerialFromGUI is called with the entered
    /// serial.
    /// </summary>
    private void WaiteForSerialFromUser()
    {
        /// <summary>
        /// user will send the serial thru GUI and class will send this number
          /// to the method SendToWS
        /// </summary>
    }

	// Update is called once per frame
	void Update () {
	
	}





    /// <summary>
    /// Helper Methode to get Mac
    /// </summary>
    private string[] GetMacAdress()
    {
       return NetworkInfo.GetAllMacAddress();
    }


    /// <summary>
    /// Check File Exsist
    /// </summary>
    private bool If_File_Found()
    {
       return ReadWrtieTextFile.IsFileFound(SavedFileName);
    }


    /// <summary>
    /// Read Activated app saved file
    /// </summary>
    void ReadFile()
    {
         Debug.Log("------------------> Read Data from file<------------------ ");
         Send_MSG_TO_DEBUG("Read Data from file");
        // This keeps the encrypted text as stored; callers decrypt it themselves.
        Data_From_WriteFile = ReadWrtieTextFile.ReadTxtFile(SavedFileName);

         Send_MSG_TO_DEBUG("We read: " + Data_From_WriteFile );

    }

    /// <summary>
    /// Write Activated App to saved file 
    /// </summary>
    void WriteInfoFile()
    {
         Debug.Log("------------------> Saving Data <------------------ ");
         Send_MSG_TO_DEBUG("Saving Data");
        // The record is "MAC_AppID_Serial", for example "AA-BB-CC-DD-EE-FF_My
        // App_1111-2222-3333-4444". GetAppID turns underscores into spaces and the serial uses
        // "-", so splitting on '_' gives back three fields.
        Data_To_WriteFile = EncryptSys.Encrypt(AllMacAdress[0] + "_" + AppID + "_" + SerialFromUser);

        ReadWrtieTextFile.WriteTxtFile(SavedFileName, Data_To_WriteFile);
        Send_MSG_TO_DEBUG("Data Saved Sucsess");
    }



    /// <summary>
    /// Check the correct of captured data 
    /// </summary>
    private bool IsFileValid()
    {
        ReadFile();
       
        bool ValidOrNO = false;
        // After the split, index 0 is the MAC, 1 the AppID and 2 the serial.
        string[] str = Decrypt(Data_From_WriteFile).Split(new char[] {'_'});

        Send_MSG_TO_DEBUG("Data  Decrypted sucsess:");
        Send_MSG_TO_DEBUG(Decrypt(Data_From_WriteFile), true );



        // The loop does not stop early: the record is valid if any current MAC equals the stored
        // one and the AppID matches. The stored serial is not compared.
        for (int i = 0; i < AllMacAdress.Length; i++)
        {
            if (AllMacAdress[i] == str[0] && (AppID == str[1]))
            {
                ValidOrNO = true;

            }
        }

        Send_MSG_TO_DEBUG("ValidOrNO: " + ValidOrNO.ToString() );

        return ValidOrNO;
    }




    /// <summary>
    /// used by GUI
    /// </summary>
    public void SendSerialFromGUI()
    {
        Debug.Log("------------------> You Click On Activate Boutton <------------------ ");
        
        Send_MSG_TO_DEBUG("You Click On Activate Boutton");
        GetSerialFromGUI();

        // "---" is what GetSerialFromGUI builds from four empty fields, so this only catches a
        // fully empty serial; partly filled serials go on.
        if (SerialFromUser=="---")
        { 
            Send_MSG_TO_GUI("Pls. Enter Serial Number");
            return;
        }

        Send_MSG_TO_DEBUG("Try to check internet");
        // CheckNow makes a blocking HTTP request, so the frame waits until it answers or fails.
        if (NetChcker.CheckNow())
        {
            Send_MSG_TO_DEBUG("Net Check sucsess");
            // Hiding the button stops a second request while one is running; IsValidSerial and the
            // error branch of SendToWS show it again.
            HideActivateBoutton();
            Send_MSG_TO_DEBUG("Hide Boutton sucsess");
            Send_MSG_TO_DEBUG("WebAdress: " + ActivationWebAdress);
            Send_MSG_TO_DEBUG("SerialFromUser: " + SerialFromUser);
            Send_MSG_TO_DEBUG("AllMacAdress[0]: " + AllMacAdress[0]);
            Send_MSG_TO_DEBUG("AppID: " + AppID);

            // For example: ActivationWebAdress followed by
            // "serial=1111-2222-3333-4444&macAddrss=<first MAC>&AppID=<app id>".
            SendingData_To_WS = ActivationWebAdress + "serial=" + SerialFromUser + "&macAddrss=" + AllMacAdress[0] + "&AppID=" + AppID;
            Send_MSG_TO_DEBUG("Try to send: " + SendingData_To_WS);


            StartCoroutine(SendToWS());
        }
        else
        {
            Send_MSG_TO_GUI("Pls. connect to Internet");
        }

    }

    void GetSerialFromGUI()
    {

        // For example, fields "12", "34", "56", "78" give "12-34-56-78".
        SerialFromUser = Serial_TextOB_1.text.ToString()
                        + "-" + Serial_TextOB_2.text.ToString()
                        + "-" + Serial_TextOB_3.text.ToString()
                        + "-" + Serial_TextOB_4.text.ToString();
    }


    void ShowActivateBoutton()
    {
        Activate_Button.SetActive(true);
    }

    void HideActivateBoutton()
    {
        Activate_Button.SetActive(false);
    }




    /// <summary>
    /// The reply is tested by substring in this order and the first match wins. A reply containing
    /// "TRUE" counts as success even if it also contains a code.
    /// </summary>
    bool IsValidSerial()
    {
        Send_MSG_TO_DEBUG(RecivingData_From_WS);
        if (RecivingData_From_WS.Contains("TRUE"))
        {
            WriteInfoFile();
                StartApp();
            return true;

        }
        else if (RecivingData_From_WS.Contains("0000"))
        {
            numberOftry++;
            Send_MSG_TO_GUI("Invalid Serial number.. Try: " + numberOftry.ToString());
            // The counter starts at 0, so the first three "0000" replies only show a message and
            // the fourth quits the app.
            if(numberOftry>3)
            {
                CloseApp();
            }
        }
        else if (RecivingData_From_WS.Contains("0020"))
        {
            Send_MSG_TO_GUI("No Avilable Device for this serial");
        }
        else if (RecivingData_From_WS.Contains("0022"))
        {
            Send_MSG_TO_GUI("No Avilable Application for this serial");
        }
        else if (RecivingData_From_WS.Contains("0023"))
        {
            Send_MSG_TO_GUI("No Avilable Application for this serial");
        }
        else if (RecivingData_From_WS.Contains("0002"))
        {
            Send_MSG_TO_GUI("Expired Serial number..");
        }
        else
        {
            Send_MSG_TO_GUI("Try another one");
            Send_MSG_TO_DEBUG("Try to send to web service: " + SendingData_To_WS);

        }
            // Every reply that is not a success ends here: the Activate button comes back and
            // false is returned.
            ShowActivateBoutton();
        return false;
    }


    void CloseApp()
    {
         Debug.Log("------------------> App will Close <------------------ ");
        Application.Quit();
    }




    /// <summary>
    /// With Append the message goes on a new line under the current text; otherwise it replaces the
    /// text.
    /// </summary>
    void Send_MSG_TO_GUI(string MSG , bool Append = false)
    {
        if (Append == true)
        { MSG_Text.text += "\n" + MSG; }
        else
        { MSG_Text.text = MSG; }
    }

    void Send_MSG_TO_DEBUG(string MSG, bool Append = false)
    {
        if (Append == true)
        { DEBUG_MSG_Text.text += "\n" + MSG; }
        else
        { DEBUG_MSG_Text.text = MSG; }
    }

    void StartApp()
    {
        Debug.Log("------------------> Done App will Open <------------------ ");
        Send_MSG_TO_DEBUG("Done App will Open");
        // Hiding the elements may start the scene load before the Deactivate button is shown.
        HideActivationElements();
        ShowDeactivateBtn();
    }


    string Encrypt(string str)
    {
      return  EncryptSys.Encrypt(str);
    }

    string Decrypt(string str)
    {
        return EncryptSys.Decrypt(str);
    }






    /// <summary>
    /// The coroutine waits for the download to finish. On a transport error it only logs the error
    /// and brings the button back; otherwise it hands the reply text to IsValidSerial.
    /// </summary>
    public IEnumerator SendToWS()
    {
        Send_MSG_TO_DEBUG("Try to send to web service: " + SendingData_To_WS);
        Debug.Log("Try to send to web service: " + SendingData_To_WS);

        WWW www = new WWW(SendingData_To_WS);
        yield return www;
        yield return (2);
        RecivingData_From_WS = www.text;

        if (!string.IsNullOrEmpty(www.error))
        {
           Debug.Log(www.error);
            Send_MSG_TO_DEBUG("WEBSERVICE ERROR: " +  www.error);
            ShowActivateBoutton();
        }
        else
        {
            Debug.Log("------------------> WEBSERVICE .................:\n " + www.text);
            Send_MSG_TO_DEBUG("WEBSERVICE: " + www.text);
            IsValidSerial();

        }
    }

    #region DeactivationSection

        public void OpenDeActivePanel()
        {
            // A confirmation step shown before ConfirmDeActive runs DeActive.
            this.DeactivateConfirmationPanel.SetActive(true);
        }

        public void HideDeActivePanel()
        {
            this.DeactivateConfirmationPanel.SetActive(false);
        }

        public void ConfirmDeActive()
        {
            DeActive();
        }

        public void DeActive()
        {
             HideDeActivePanel();
            Debug.Log("------------------> You Click On Deactivate Boutton <------------------ ");
            Send_MSG_TO_DEBUG("------------------> You Click On Deactivate Boutton <------------------ ");
        
            // The request uses the stored MAC, AppID and serial from the record, not the current
            // inputs or device values.
            ReadFile();

            string[] str = Decrypt(Data_From_WriteFile).Split(new char[] { '_' });

            Send_MSG_TO_DEBUG("Data  Decrypted sucsess:");
            Send_MSG_TO_DEBUG(Decrypt(Data_From_WriteFile), true);

            Send_MSG_TO_DEBUG("Try to check internet");
            if (NetChcker.CheckNow())
            {
                Send_MSG_TO_DEBUG("Net Check sucsess");
                HideDeactivateBtn();
                Send_MSG_TO_DEBUG("Hide Boutton sucsess");
                Send_MSG_TO_DEBUG("WebAdress: " + DeactivationWebAdress);
                Send_MSG_TO_DEBUG("SerialFromUser: " + str[2]);
                Send_MSG_TO_DEBUG("AllMacAdress[0]: " + str[0]);
                Send_MSG_TO_DEBUG("AppID: " + str[1]);

                SendingData_To_WS = DeactivationWebAdress + "serial=" + str[2] + "&macAddrss=" + str[0] + "&AppID=" + str[1];
                Send_MSG_TO_DEBUG("Try to send: " + SendingData_To_WS);


                StartCoroutine(SendToWS_D());
            }
            else
            {
                Send_MSG_TO_GUI("Pls. connect to Internet");
            }
        }

        /// <summary>
        /// On a reply without error, the record is overwritten with a fixed encrypted placeholder
        /// rather than removed. If_File_Found therefore still finds it, and StartActivation decides
        /// through IsFileValid's field comparison.
        /// </summary>
        public IEnumerator SendToWS_D()
        {

            WWW www = new WWW(SendingData_To_WS);
            yield return www;
            RecivingData_From_WS = www.text;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                Send_MSG_TO_DEBUG("WEBSERVICE ERROR: " + www.error);
                ShowDeactivateBtn();
            }
            else
            {
                Debug.Log("------------------> WEBSERVICE .................:\n " + www.text);
                Send_MSG_TO_DEBUG("WEBSERVICE: " + www.text);
                //Save Empty File
                string DataEmptyDeActive = "00-00-00-00-00-00_iiiii_00-00-00-00-00-00";
                DataEmptyDeActive = EncryptSys.Encrypt(DataEmptyDeActive);
               ReadWrtieTextFile.WriteTxtFile(SavedFileName, DataEmptyDeActive);
                StartActivation();

            }
        }
    #endregion





    private void loadOterScene()
    {
        Debug.Log("GoTo to main............." );
        SceneManager.LoadScene(OtherScene,LoadSceneMode.Single);
    }

}
