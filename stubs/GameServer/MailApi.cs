// Stand-in for the game server: mail-api (open a mail and receive its present, delete mails).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class MailApi
    {
        /// <summary>
        /// mail-api?cmd=mail-open (MailOpenPacket {mluidList}) -> MailOpenResultPacket: each unread mail becomes read and its
        /// present ("present": rewards) goes to the player; the reply carries the player's crystals, PlayerPacket and mails.
        /// An unknown or deleted mail answers an error.
        /// </summary>
        public static JObject Open(ApiRequest request)
        {
            var player = request.Player;
            foreach (var mail in Mails(request, player))
            {
                if ((string)mail["mailStatusCode"] != "UNREAD") continue;
                mail["mailStatusCode"] = "READ";
                if ((string)mail["mailAttachmentStatusCode"] == "ATTACHED") Rewards.Grant(player, mail["present"]);
            }
            return new JObject
            {
                ["crystalEntity"] = player["crystalEntity"],
                ["playerPacket"] = LoginApi.PlayerPacket(request.State, player),
                ["mailPacketList"] = MailList(player),
            };
        }

        /// <summary>
        /// mail-api?cmd=mail-delete (MailDeletePacket {mluidList}) -> MailDeleteResultPacket {mailPacketList}: the read mails
        /// are deleted; an unread one (its present not received), an unknown or a deleted one answers an error.
        /// </summary>
        public static JObject Delete(ApiRequest request)
        {
            var player = request.Player;
            var mails = Mails(request, player);
            if (mails.Any(m => (string)m["mailStatusCode"] != "READ")) throw new ApiError(400, 1, "an unread mail cannot be deleted");
            foreach (var mail in mails) mail["mailStatusCode"] = "DELETE";
            return new JObject { ["mailPacketList"] = MailList(player) };
        }

        /// <summary>
        /// The player's mails that are not deleted, as the client lists them.
        /// </summary>
        public static JArray MailList(JObject player)
        {
            return new JArray(ServerState.List(player, "mailPacketList").Where(m => (string)m["mailStatusCode"] != "DELETE"));
        }

        private static JObject[] Mails(ApiRequest request, JObject player)
        {
            var all = ServerState.List(player, "mailPacketList");
            return request.Packet["mluidList"].Select(id =>
                all.FirstOrDefault(m => (long)m["mluid"] == (long)id && (string)m["mailStatusCode"] != "DELETE") as JObject
                ?? throw new ApiError(400, 1, "no mail " + id)).ToArray();
        }
    }
}
