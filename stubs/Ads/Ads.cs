// Stand-in for the ad network: a banner that shows and hides, an interstitial that loads on request and shows once.

namespace Ads
{
    public static class Banner
    {
        static bool IsShowing;

        public static void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            UnityEngine.Device.Print("banner shown");
        }

        public static void Hide()
        {
            if (!IsShowing) return;
            IsShowing = false;
            UnityEngine.Device.Print("banner hidden");
        }

        /// <summary>Host knob: back to no banner, silently.</summary>
        public static void Reset() { IsShowing = false; }
    }

    public static class Interstitial
    {
        public static bool IsLoaded { get; private set; }

        /// <summary>Loads one ad at once; a request while one is loaded does nothing.</summary>
        public static void Request()
        {
            if (IsLoaded) return;
            IsLoaded = true;
            UnityEngine.Device.Print("interstitial loaded");
        }

        /// <summary>Shows the loaded ad, which is then used up; without one, nothing happens.</summary>
        public static void Show()
        {
            if (!IsLoaded) return;
            IsLoaded = false;
            UnityEngine.Device.Print("interstitial shown");
        }

        /// <summary>Host knob: back to nothing loaded, silently.</summary>
        public static void Reset() { IsLoaded = false; }
    }
}
