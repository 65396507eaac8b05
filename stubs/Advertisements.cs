// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service: always ready, and every
// video plays to the end; only a test's own call may make it not ready, or report Skipped or Failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    //------------------------------------------------------
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback = null;
    }
    //------------------------------------------------------
    static public class Advertisement
    {
        static public bool ready = true;
        static public ShowResult result = ShowResult.Finished;

        static public bool IsReady() { return ready; }

        static public bool IsReady(string placementId) { return ready; }

        static public void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement: playing " + placementId);
            options.resultCallback(result);
        }
    }
}
