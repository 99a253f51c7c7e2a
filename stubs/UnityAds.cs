// Stand-in for Unity Ads (UnityEngine.Advertisements): no video is fetched or played.
// Initializing makes a video ready; showing it writes so, uses it up and reports Finished.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
}

public static class Advertisement
{
    static bool ready;
    public static bool isSupported => true;
    public static void Initialize(string gameId, bool testMode) => ready = true;
    public static bool IsReady() => ready;

    public static void Show(string placementId, ShowOptions options)
    {
        ShowResult result = ready ? ShowResult.Finished : ShowResult.Failed;
        if (ready) Console.WriteLine("Unity Ads video shown");
        ready = false;
        options?.resultCallback?.Invoke(result);
    }
}
