// Stand-in for the Adad ad network's Android plug-in, ir.adad.client.AdadUnityPlugin (not Adad
// itself), reached through the Android bridge: banner calls are logged, and an interstitial
// prepared with a listener reports onAdLoaded on a later frame.
using System.Runtime.CompilerServices;
using UnityEngine;

class AdadUnityPlugin : AndroidJavaObject
{
    static readonly AdadUnityPlugin instance = new AdadUnityPlugin();

    AdadUnityPlugin() : base("ir.adad.client.AdadUnityPlugin") { }

    [ModuleInitializer]
    internal static void Serve() { Register("ir.adad.client.AdadUnityPlugin", () => instance); }

    public override void Call(string methodName, params object[] args)
    {
        base.Call(methodName, args);
        if (methodName == "prepareInterstitial" && args[0] is AndroidJavaProxy listener)
            EngineHost.Later(() => listener.Invoke("onAdLoaded", new object[0]));
    }
}
