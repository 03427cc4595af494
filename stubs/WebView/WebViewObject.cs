// Stand-in for the web view plugin: WebViewObject records (and prints) the URL it shows and its visibility.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string Url { get; private set; }

    public bool Visible { get; private set; }

    /// <summary>The page's messages to the game; a page that is not shown sends none.</summary>
    public void Init(Action<string> cb) { }

    public void LoadURL(string url)
    {
        Url = url;
        Console.WriteLine("WebView: " + url);
    }

    public void SetVisibility(bool visibility) { Visible = visibility; }

    public void SetMargins(int left, int top, int right, int bottom) { }

    public void AddHeader(string headerKey, string headerValue) { }

    public void EvaluateJS(string js) { }
}
