// Stand-in for LWF: a blank movie that, once loaded, plays through its LWF_* events (one a frame, LWF_END last).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LWF
{
    public delegate void EventHandler(Movie movie, Button button);

    public class LWF
    {
        /// <summary>0: a blank movie has one frame and no labels.</summary>
        public int SearchFrame(Movie movie, string label) { return 0; }
    }

    public class Movie
    {
        public int currentFrame { get; private set; }
        public bool playing { get; private set; } = true;
        public bool visible { get; private set; } = true;

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void GotoFrame(int frameNo) { currentFrame = frameNo; }
        public void GotoAndPlay(int frameNo) { currentFrame = frameNo; playing = true; }
        public void SetVisible(bool visibility) { visible = visibility; }
    }

    public class Button
    {
    }
}

public class LWFObject : MonoBehaviour
{
    public LWF.LWF lwf;
    readonly List<KeyValuePair<string, LWF.EventHandler>> handlers = new List<KeyValuePair<string, LWF.EventHandler>>();
    readonly LWF.Movie movie = new LWF.Movie();
    int played;

    /// <summary>Loads the movie; the data and texture loaders are asked for it, and the art stays blank.</summary>
    public bool Load(string path, string texturePrefix, string fontPrefix, float zOffset, float zRate, int renderQueueOffset,
        Camera renderCamera, Camera inputCamera, bool autoUpdate, bool useAdditionalColor, object lwfDataCallback, object lwfLoadCallback,
        object lwfDestroyCallback, Func<string, byte[]> getBytes, Func<string, Texture2D> getTexture, object getTextureName)
    {
        if (getBytes != null) getBytes(path);
        lwf = new LWF.LWF();
        played = 0;
        return true;
    }

    public void UseCombinedMeshRenderer() { }

    public void FitForWidth(int stageWidth) { }

    public void SetEventHandler(string eventName, LWF.EventHandler eventHandler)
    {
        handlers.Add(new KeyValuePair<string, LWF.EventHandler>(eventName, eventHandler));
    }

    /// <summary>One frame: the next LWF_* event in order of the handlers (LWF_END last, again while the movie plays).</summary>
    public virtual void Update()
    {
        if (lwf == null || !movie.playing) return;
        List<string> events = handlers.Select(h => h.Key).Where(e => e.StartsWith("LWF_") && e != "LWF_END").Distinct().ToList();
        events.Add("LWF_END");
        string next = events[Math.Min(played++, events.Count - 1)];
        foreach (KeyValuePair<string, LWF.EventHandler> h in handlers.ToList()) if (h.Key == next) h.Value(movie, null);
    }
}
