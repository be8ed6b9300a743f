using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Builds scene objects as a host does (made inactive, components added, fields set, then activated)
// and keeps the log of each test.
static class SceneKit
{
    public static List<string> Log = new List<string>();

    public static void Reset()
    {
        StandIn.Reset();
        Log = new List<string>();
        Application.logMessageReceived += (m, s, t) => Log.Add(m);
        GVAdsManager.instance = new GVAdsManager();
        GVAnalyticsManager.instance = new GVAnalyticsManager();
        adsController.instance = null;
        statics_.music = statics_.sound = true;
    }

    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    public static bool Logged(string text) { return Log.Any(l => l.Contains(text)); }
}
