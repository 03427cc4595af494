// Stand-in for SmartBeat: the crash reporter; its calls do nothing but return.
namespace SmartBeat
{
    public static class SmartBeat
    {
        public static void setUserId(string userId) { }
    }
}
