// Stand-in for the Tapligh rewarded-video SDK (not Tapligh itself): loads answer ready, or a
// no-internet error when the device is offline; a shown ad answers viewed completely. Each answer
// comes on a later frame, never inside the call.
using System;
using UnityEngine;

public class TaplighInterface
{
    public static TaplighInterface Instance = new TaplighInterface();

    bool initialized;
    public Action<TokenResult> OnTokenVerifyFinishedListener;
    public Action<string, string> OnLoadReadyListener;
    public Action<string, LoadErrorStatus> OnLoadErrorListener;
    public Action<AdResult, string> OnAdListener;

    public void InitializeTapligh(string token) { initialized = true; Debug.Log("Tapligh initialized"); }
    public void SetTestEnable(bool enable) { }
    public bool IsInitializeDone() { return initialized; }

    public void LoadAd(string unitCode)
    {
        Debug.Log("Tapligh.LoadAd " + unitCode);
        bool online = Application.internetReachability != NetworkReachability.NotReachable;
        EngineHost.Later(() =>
        {
            if (online) OnLoadReadyListener(unitCode, "token-" + EngineHost.Frame);
            else OnLoadErrorListener(unitCode, LoadErrorStatus.NO_INTERNET_ACCSSES);
        });
    }

    public void ShowAd(string unitCode)
    {
        Debug.Log("Tapligh.ShowAd " + unitCode + ": the video plays to the end");
        EngineHost.Later(() => OnAdListener(AdResult.AD_VIEWED_COMPLETELY, "token-" + EngineHost.Frame));
    }
}
