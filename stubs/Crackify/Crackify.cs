// Stand-in for Crackify, the device check for a modified (rooted) OS: this machine's OS is not modified.
public static class Crackify
{
    public static bool IsBan() { return false; }
}
