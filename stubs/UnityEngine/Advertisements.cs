// A stand-in of Unity Ads (UnityEngine.Advertisements), an ad service: Show shows nothing and
// only counts, so the host can read how many ads were asked for. Not the ad service itself.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shown;
        public static void Show() => shown++;
    }
}
