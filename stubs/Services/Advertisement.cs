// Stands in for Unity Ads (UnityEngine.Advertisements.Advertisement): "video" and "rewardedVideo" are ready, and every ad is watched to the end.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            bool ready = placementId == "video" || placementId == "rewardedVideo";
            Debug.Log("Ads: placement " + placementId + (ready ? " is ready" : " is not ready"));
            return ready;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ads: showing " + placementId + ", watched to the end");
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
