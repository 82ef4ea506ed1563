/*
 * Shrinks the current screen size by the smallest tried divisor that brings the width to 1280 or
 * less, keeps the aspect ratio, and applies it in fullscreen; the second overload also passes a
 * refresh rate.
 */
using UnityEngine;

namespace os_system
{
    public class screen_plugin
    {
        public void AutoResolution()
        {
            int width = Screen.width;
            int height = Screen.height;
            // The divisor steps 1.0, 1.1, up to 2.9; 1920x1080 first fits at 1.5, giving 1280x720.
            for (int i = 0; i < 20; i++)
            {
                float divisor = 1f + i * 0.1f;
                if (width / divisor <= 1280f)
                {
                    // A width above 3712 never fits, so the size is reapplied unchanged.
                    width = (int)(width / divisor);
                    height = (int)(height / divisor);
                    break;
                }
            }
            Screen.SetResolution(width, height, fullscreen: true);
        }
        
        public void AutoResolution(int preferredRefreshRate)
        {
            int width = Screen.width;
            int height = Screen.height;
            for (int i = 0; i < 20; i++)
            {
                float divisor = 1f + i * 0.1f;
                if (width / divisor <= 1280f)
                {
                    width = (int)(width / divisor);
                    height = (int)(height / divisor);
                    break;
                }
            }
            // Same search as above; only this call differs.
            Screen.SetResolution(width, height, fullscreen: true, preferredRefreshRate);
        }
    }
}
