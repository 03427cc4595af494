// Stand-in for the native device plugin (NativePlugin): this device has no status bar.
public static class NativePlugin
{
    public static float GetStatusBarHeight(int manualWidth) { return 0f; }
}
