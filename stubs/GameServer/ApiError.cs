// Stand-in for the game server: a request that answers an ErrorPacket.
using System;

namespace StandIn
{
    public sealed class ApiError : Exception
    {
        public int Code { get; private set; }

        /// <summary>
        /// 1 or more: the client shows its Error scene; 0: the screen handles the code itself.
        /// </summary>
        public int Level { get; private set; }

        public ApiError(int code, int level, string message) : base(message)
        {
            Code = code;
            Level = level;
        }
    }
}
