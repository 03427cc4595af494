// Stand-in for Metaps Analytics: its calls do nothing but return.
public static class MetapsAnalyticsScript
{
    public static void TrackEvent(string category, string name) { }
}
