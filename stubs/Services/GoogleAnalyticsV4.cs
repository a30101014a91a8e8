// Stands in for the Google Analytics plugin (GoogleAnalyticsV4): hits queue until DispatchHits logs them.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    private List<string> hits = new List<string>();

    public void StartSession()
    {
        Debug.Log("Analytics: session started");
    }

    public void LogScreen(string title)
    {
        hits.Add("screen \"" + title + "\"");
        Debug.Log("Analytics: queued screen \"" + title + "\"");
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string hit = "event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value;
        hits.Add(hit);
        Debug.Log("Analytics: queued " + hit);
    }

    /// <summary>
    /// Here it only logs and clears the queue; the plugin sends hits to Google Analytics.
    /// </summary>
    public void DispatchHits()
    {
        Debug.Log("Analytics: dispatched " + hits.Count + " hits" + (hits.Count > 0 ? ": " + string.Join("; ", hits) : ""));
        hits.Clear();
    }
}
