/*
 * Opens an app's store page from a Unity game on Android. LaunchComments builds an Android intent
 * through Unity's Java bridge and starts it from the current Unity activity, using the package
 * name held in the static field.
 */
using UnityEngine;

namespace OSAndroidPlugin
{
    public class AndroidClass
    {
        /// <summary>
        /// Must be set before LaunchComments is called; it is appended unchanged to the details
        /// URI.
        /// </summary>
        public static string appPackageName;

        /// <summary>
        /// Opens the store's comment page for appPackageName inside the Bazaar app.
        /// </summary>
        public static void LaunchComments()
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));
            intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=" + appPackageName));
            // setPackage limits the intent to that one app instead of letting Android choose a
            // handler.
            intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }
}
