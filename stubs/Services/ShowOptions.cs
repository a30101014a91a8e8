// Stands in for Unity Ads' ShowOptions (UnityEngine.Advertisements): the callback told how a shown ad ended.
namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }
}
