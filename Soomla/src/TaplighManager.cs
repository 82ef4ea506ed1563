/*
 * Runs a rewarded-ad flow through the TaplighInterface singleton and reports each outcome in a
 * message panel. LoadAd registers the callbacks, shows the loading panel, loads the ad unit and
 * stores the reward amount as a string. A successful load shows the ad at once, and OnAdResult or
 * OnFailLoad then picks a message from MassageContent. A reward of "0" means the ad buys a retry
 * of the current game instead of coins; both OnAdResult and CloseMassageBox check for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public enum AdResult
{
    NO_INTERNET_ACSSES,
    BAD_TOKEN_USED,
    NO_AD_READY,
    INTERNAL_ERROR,
    AD_AVAILABLE,
    AD_VIEWED_COMPLETELY,
    AD_CLICKED,
    AD_IMAGE_CLOSED,
    AD_VIDEO_CLOSED_AFTER_FULL_VIEW,
    AD_VIDEO_CLOSED_ON_VIEW,
    LOAD_ERROR_STATUS

}


public enum LoadErrorStatus
{
    NO_INTERNET_ACCSSES, 
    BAD_TOKEN_USED,
    AD_UNIT_DISABLED,
    AD_UNIT_NOT_FOUND,
    INTERNAL_ERROR,
    NO_AD_READY,
    AD_UNIT_NOT_READY

}


public enum TokenResult
{
    TOKEN_NOT_FOUND,
    TOKEN_EXPIRED,
    NOT_USED,
    SUCCESS,
    INTERNAL_ERROR

}


public class TaplighManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened component.
    /// </summary>
    public static TaplighManager instanc;
    public enum Content
    {
        NO_INTERNET,
        FAIL,
        COMPELET

    }
    /// <summary>
    /// Indexed by casting a Content value (NO_INTERNET is 0, FAIL is 1, COMPELET is 2), so the
    /// order must match the enum.
    /// </summary>
    string[] MassageContent={"اینترنت خود را چک کنید!",
    "عملیات ناموفق!",
    "موفقیت آمیز!"
    };
    /// <summary>
    /// Reward kept as text from LoadAd. "0" selects the retry path, and any other integer is added
    /// to coins. Because it is parsed with int.Parse, a non-integer string throws FormatException
    /// when a full view is reported.
    /// </summary>
    private string _coinValue;
    public GameObject LoadingPanel;
    public GameObject MassagePanel;
    public Text TextBox;
    public PersianTextRealTime TextBoxSetPersian;
    /// <summary>
    /// Hidden and cleared after one coin reward, so a later reward leaves it alone until
    /// InitializVideoX2 sets it again.
    /// </summary>
    public GameObject VideoX2;




    void Awake()
    {
        instanc = this;
        TaplighInterface.Instance.InitializeTapligh("YOUR_TAPLIGH_APP_TOKEN");
        TaplighInterface.Instance.SetTestEnable(false);
    }


    /// <summary>
    /// Listeners are assigned, not added, so repeated calls replace earlier handlers instead of
    /// stacking them.
    /// </summary>
    public void LoadAd(string Value)
    {

       
        TaplighInterface.Instance.OnTokenVerifyFinishedListener = Verify;
        LoadingPanel.SetActive(true);
        TaplighInterface.Instance.OnLoadReadyListener = OnLoadSecusess;
        TaplighInterface.Instance.OnLoadErrorListener = OnFailLoad;
        // When the SDK is not initialized yet, it is initialized and the load is requested
        // straight after.
        if (TaplighInterface.Instance.IsInitializeDone())
        {
            TaplighInterface.Instance.LoadAd("YOUR_TAPLIGH_AD_UNIT_ID");
        }
        else
        {
            TaplighInterface.Instance.InitializeTapligh("YOUR_TAPLIGH_APP_TOKEN");
            TaplighInterface.Instance.LoadAd("YOUR_TAPLIGH_AD_UNIT_ID");
        }
        _coinValue = Value;
    }

    IEnumerator WaiteToLoad()
    {
        yield return new WaitForSeconds(15);
        ShowMassage(MassageContent[(int)(Content.FAIL)]);
        AdControllerInMenu.Instanc.Restart();
    }

    /// <summary>
    /// There is no prompt between load and display; the result listener is registered just before
    /// ShowAd so the outcome reaches OnAdResult.
    /// </summary>
    private void OnLoadSecusess(string unit, string token)
    {
        Debug.Log("LoadSucsess!>>>>>>>>>>>>>>>>>>" + unit);
        TaplighInterface.Instance.OnAdListener = OnAdResult;
        TaplighInterface.Instance.ShowAd(unit);
    }

    private void OnFailLoad(string unit, LoadErrorStatus errorlist)
    {
        Debug.Log("LoadFail!>>>>>>>>>>>>>>>>>>>>>" + errorlist.ToString());
        switch (errorlist)
        {
            case LoadErrorStatus.NO_INTERNET_ACCSSES:
                // The cast uses the error enum as an index: NO_INTERNET_ACCSSES is 0 and picks the
                // first message, while BAD_TOKEN_USED is 1 and picks the same message as
                // Content.FAIL.
                ShowMassage(MassageContent[(int)(LoadErrorStatus.NO_INTERNET_ACCSSES)]);
                break;

            case LoadErrorStatus.BAD_TOKEN_USED:
                ShowMassage(MassageContent[(int)(LoadErrorStatus.BAD_TOKEN_USED)]);
                break;

            case LoadErrorStatus.NO_AD_READY:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            case LoadErrorStatus.INTERNAL_ERROR:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            case LoadErrorStatus.AD_UNIT_DISABLED:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            case LoadErrorStatus.AD_UNIT_NOT_FOUND:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            case LoadErrorStatus.AD_UNIT_NOT_READY:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

        }
        // The menu ad controller restarts only when one has set its Instanc.
        if (AdControllerInMenu.Instanc != null)
        {
            AdControllerInMenu.Instanc.Restart();
        }
    }

    private void OnAdResult(AdResult result, string token)
    {
        Debug.Log("AdResult!>>>>>>>>>>>>>>>>>>>>>" + result.ToString());
        switch (result)
        {
            case AdResult.NO_INTERNET_ACSSES:
                ShowMassage(MassageContent[(int)(Content.NO_INTERNET)]);
                break;

            case AdResult.BAD_TOKEN_USED:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            case AdResult.NO_AD_READY:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            case AdResult.INTERNAL_ERROR:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            // AD_AVAILABLE arriving as a result is shown with the failure message.
            case AdResult.AD_AVAILABLE:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                // Example: after LoadAd("0") the panels close and GameManager.TryAgain(true) runs;
                // after LoadAd("50") the player gets 50 added to gameCenter.totalCoins and the
                // success message.
                if (int.Parse(_coinValue) == 0)
                {
                    LoadingPanel.SetActive(false);
                    MassagePanel.SetActive(false);
                    GameManager.Instance.TryAgain(true);
                }
                else
                {
                    if (VideoX2 != null)
                    {
                        VideoX2.SetActive(false);
                        VideoX2 = null;
                    }
                    
                    gameCenter.totalCoins +=int.Parse(_coinValue);
                    ShowMassage(MassageContent[(int)(Content.COMPELET)]);
                    // Afterwards the value is "1", so CloseMassageBox skips its retry branch, and
                    // a further full-view report without a new LoadAd adds 1 coin.
                    _coinValue = "1";
                }
                break;

            case AdResult.AD_CLICKED:
                ShowMassage(MassageContent[(int)(Content.COMPELET)]);
                break;

            case AdResult.AD_IMAGE_CLOSED:
                ShowMassage(MassageContent[(int)(Content.COMPELET)]);
                break;

            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                ShowMassage(MassageContent[(int)(Content.COMPELET)]);
                break;

            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                ShowMassage(MassageContent[(int)(Content.FAIL)]);
                break;

            // No message is shown, so the panels stay as they are.
            case AdResult.LOAD_ERROR_STATUS:
                break;

        }
      

    }

    /// <summary>
    /// In retry mode ("0"), closing the box restores play: the menu image fill resets to 1, the
    /// pause-after-loss flag is set, the in-game controller's chekFirst clears, the first game menu
    /// shows, and OSTime.timeScale resumes at 1.
    /// </summary>
    public void CloseMassageBox()
    {
        LoadingPanel.SetActive(false);
        MassagePanel.SetActive(false);
        if(_coinValue =="0")
            {
            GameManager.Instance.gameMenu[2].GetComponent<Image>().fillAmount = 1;
            GameManager.Instance.pauseAfterLost = true;
               AdControllerInGame.Instanc.chekFirst = false;
            GameManager.Instance.gameMenu[0].SetActive(true);
            OSTime.timeScale = 1;
        }
    }


    /// <summary>
    /// Both the plain Text and the PersianTextRealTime component receive the string, and updateText
    /// asks the latter to refresh.
    /// </summary>
    private void ShowMassage(string Value)
    {
        MassagePanel.SetActive(true);
        TextBox.text = Value;
        TextBoxSetPersian.text = Value;
        TextBoxSetPersian.updateText = true;
    }

    public void Verify(TokenResult result)
    {
        switch (result)
        {
            case TokenResult.INTERNAL_ERROR:

                break;

            case TokenResult.NOT_USED:

                break;

            case TokenResult.SUCCESS:

                break;
            case TokenResult.TOKEN_EXPIRED:

                break;

            case TokenResult.TOKEN_NOT_FOUND:

                break;
        }


    }

    /// <summary>
    /// Registers the double-reward object that the next coin reward will hide.
    /// </summary>
    public void InitializVideoX2(GameObject value)
    {
        VideoX2 = value;
    }





}
