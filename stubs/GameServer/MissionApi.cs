// Stand-in for the game server: mission-api (the reward of an achieved mission).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class MissionApi
    {
        private static readonly string[] TermLists = { "dailyPlayerTermMissionPacketList", "weeklyPlayerTermMissionPacketList", "seasonPlayerTermMissionPacketList" };

        /// <summary>
        /// mission-api?cmd=mission-reward (MissionRequestPacket {missionId, dateId}) -> MissionResultPacket {crystalEntity,
        /// playerPacket}: the player's mission (a term mission of that dateId when it is 0 or more) that is achieved (CLEAR)
        /// pays the mission master's "reward" and is received (RECIEVED). A mission not achieved or already received answers
        /// error 400 at level 0 (the screen shows it); an unknown one at level 1.
        /// </summary>
        public static JObject Reward(ApiRequest request)
        {
            var player = request.Player;
            int missionId = (int)request.Packet["missionId"];
            int dateId = (int?)request.Packet["dateId"] ?? -1;
            var missions = dateId < 0 ? ServerState.List(player, "playerMissionPacketList")
                : TermLists.SelectMany(list => ServerState.List(player, list)).Where(m => (int)m["dateId"] == dateId);
            var mission = missions.FirstOrDefault(m => (int)m["missionId"] == missionId);
            var master = ServerState.List(request.State.Master, "m13").FirstOrDefault(m => (int)m["missionId"] == missionId);
            if (mission == null || master == null) throw new ApiError(400, 1, "no mission " + missionId + " of date " + dateId);
            switch ((string)mission["missionStatusCode"])
            {
                case "CLEAR": break;
                case "RECIEVED": throw new ApiError(400, 0, "the reward of mission " + missionId + " is already received");
                default: throw new ApiError(400, 0, "mission " + missionId + " is not achieved");
            }
            Rewards.Grant(player, master["reward"]);
            mission["missionStatusCode"] = "RECIEVED";
            return new JObject { ["crystalEntity"] = player["crystalEntity"], ["playerPacket"] = LoginApi.PlayerPacket(request.State, player) };
        }
    }
}
