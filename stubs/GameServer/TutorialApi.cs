// Stand-in for the game server: tutorial-api (the tutorial's status).
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class TutorialApi
    {
        /// <summary>
        /// tutorial-api?cmd=tutorial-status (TutorialStatusPacket) -> PlayerStatusPacket: the player's tutorial status becomes
        /// the one sent (the client completes the tutorial after the tutorial race); an unknown status is refused.
        /// </summary>
        public static JObject Status(ApiRequest request)
        {
            string code = (string)request.Packet["tutorialStatusCode"];
            if (code != "TUTORIAL_RACESERIES_END" && code != "COMPLETE") throw new ApiError(400, 0, "bad tutorial status " + code);
            var status = (JObject)request.Player["playerStatusPacket"];
            status["tutorialStatusCode"] = code;
            return (JObject)status.DeepClone();
        }
    }
}
