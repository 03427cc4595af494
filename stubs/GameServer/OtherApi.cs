// Stand-in for the game server: the other menu's cmds (name change, invite and serial codes, data migration codes).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class OtherApi
    {
        /// <summary>
        /// player-api?cmd=name-change (PlayerNameChangePacket) -> PlayerProfilePacket: the new name, 1 to 12 characters.
        /// </summary>
        public static JObject NameChange(ApiRequest request)
        {
            var profile = request.Player["playerProfilePacket"];
            string name = (string)request.Packet["playerName"];
            SystemApi.CheckWord(name);
            profile["playerName"] = name;
            return (JObject)profile.DeepClone();
        }

        /// <summary>
        /// system-api?cmd=invite (PlayerInviteFriendPacket) -> PlayerInviteFriendResultPacket: another player's invite code (its
        /// player id, as the invite screen shares it, or its profile's inviteCode) gives both players the invite mail (server.json
        /// "inviteRewardMail") and makes the caller's parentPlayerId the inviter; the reply carries the caller's mails. One's own
        /// or an unknown code, or a second code of the same player, answers an error.
        /// </summary>
        public static JObject Invite(ApiRequest request)
        {
            var player = request.Player;
            string code = (string)request.Packet["inviteCode"];
            int playerId;
            var inviter = int.TryParse(code, out playerId) ? request.State.Player(playerId)
                : request.State.Players.FirstOrDefault(p => string.Equals((string)p["playerProfilePacket"]["inviteCode"], code, StringComparison.OrdinalIgnoreCase));
            if (inviter == null || inviter == player) throw new ApiError(304, 0, "not another player's invite code");
            if ((int?)player["parentPlayerId"] > 0) throw new ApiError(305, 0, "an invite code was entered already");
            player["parentPlayerId"] = inviter["playerProfilePacket"]["playerId"];
            AddMail(inviter, request.State.InviteRewardMail, request.Now);
            AddMail(player, request.State.InviteRewardMail, request.Now);
            return new JObject { ["mailPacketList"] = MailApi.MailList(player) };
        }

        /// <summary>
        /// serial-api?cmd=reward (SerialRequestPacket) -> SerialResultPacket: a serial code of server.json "serialCodes" gives
        /// its mails, once a player; the reply carries the player's mails. An unknown or used code answers an error.
        /// </summary>
        public static JObject SerialReward(ApiRequest request)
        {
            var player = request.Player;
            string code = (string)request.Packet["serialCodeId"];
            var serial = request.State.SerialCodes.FirstOrDefault(s => (string)s["serialCodeId"] == code);
            if (serial == null) throw new ApiError(306, 0, "unknown serial code");
            var used = Own(player, "usedSerialCodes");
            if (used.Any(c => (string)c == code)) throw new ApiError(307, 0, "serial code used already");
            used.Add(code);
            foreach (var mail in serial["mails"]) AddMail(player, mail, request.Now);
            return new JObject { ["mailPacketList"] = MailApi.MailList(player) };
        }

        /// <summary>
        /// system-api?cmd=data-save (DataSavePacket) -> DataSaveResultPacket: keeps the caller's save data under a new code for
        /// 7 days (dataSave {serialCodeId, limitDate, saveData}, which system-api?cmd=data-migration takes over); the packet
        /// names the caller.
        /// </summary>
        public static JObject DataSave(ApiRequest request)
        {
            var player = request.Player;
            var playerId = player["playerProfilePacket"]["playerId"];
            if ((int)request.Packet["playerId"] != (int)playerId) throw new ApiError(400, 0, "not the calling player");
            var save = new JObject
            {
                ["serialCodeId"] = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(),
                ["limitDate"] = request.Now.AddDays(7),
                ["saveData"] = request.Packet["saveData"],
            };
            player["dataSave"] = save;
            return new JObject { ["playerId"] = playerId, ["serialCodeId"] = save["serialCodeId"], ["limitDate"] = save["limitDate"] };
        }

        /// <summary>
        /// system-api?cmd=data-migration-info (form field player-id) -> DataMigrationInfoPacket: whether that player has saved
        /// data within its limit, and its save data.
        /// </summary>
        public static JObject DataMigrationInfo(ApiRequest request)
        {
            int playerId;
            int.TryParse(request.Form["player-id"], out playerId);
            var player = request.State.Player(playerId);
            var save = player == null ? null : player["dataSave"];
            bool saved = save != null && (DateTime)save["limitDate"] >= request.Now;
            return new JObject
            {
                ["isMigrationData"] = saved,
                ["dataMigrationResultPacket"] = saved ? new JObject { ["playerId"] = playerId, ["saveData"] = save["saveData"] } : null,
            };
        }

        /// <summary>
        /// A new unread mail with its present (rewards, received by mail-api?cmd=mail-open).
        /// </summary>
        private static void AddMail(JObject player, JToken mail, DateTime now)
        {
            var mails = Own(player, "mailPacketList");
            mails.Add(new JObject
            {
                ["mluid"] = mails.Select(m => (long)m["mluid"]).DefaultIfEmpty(0).Max() + 1,
                ["mailStatusCode"] = "UNREAD",
                ["mailAttachmentStatusCode"] = "ATTACHED",
                ["mailTitle"] = mail["mailTitle"],
                ["mailtext"] = mail["mailtext"],
                ["deliveryDate"] = now,
                ["present"] = mail["present"],
            });
        }

        /// <summary>
        /// A list of the player's state, added when the files leave it out.
        /// </summary>
        private static JArray Own(JObject player, string name)
        {
            if (!(player[name] is JArray)) player[name] = new JArray();
            return (JArray)player[name];
        }
    }
}
