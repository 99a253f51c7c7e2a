// Stand-in for the Leadbolt AppTracker plug-in (AppTrackerUnitySDK): no ad is fetched or drawn.
// Caching a placement makes it ready and raises onModuleCachedEvent; loading a ready one writes
// so, raises onModuleLoadedEvent and uses it up.
using System;
using System.Collections.Generic;

namespace AppTrackerUnitySDK;

public static class AppTrackerAndroid
{
    public static Action<string> onModuleLoadedEvent, onModuleClosedEvent, onModuleCachedEvent;
    public static Action<string, string, bool> onModuleFailedEvent;
    public static Action<bool> onMediaFinishedEvent;
    static readonly HashSet<string> cached = new HashSet<string>();

    public static void startSession(string sdkKey) { }
    public static bool isAdReady(string placement) => cached.Contains(placement);

    public static void loadModuleToCache(string placement)
    {
        cached.Add(placement);
        onModuleCachedEvent?.Invoke(placement);
    }

    public static void loadModule(string placement)
    {
        if (!cached.Remove(placement)) onModuleFailedEvent?.Invoke(placement, "not cached", false);
        else
        {
            Console.WriteLine("Leadbolt " + placement + " shown");
            onModuleLoadedEvent?.Invoke(placement);
        }
    }
}
