/*
 * Login response that carries the player's whole starting state: server time, crystals, profile,
 * friends, stage records, mail, login bonus, season result, bestiary, medal data, invite data and
 * gacha records. After deserialization it passes the call down to its nested packets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Models;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class LoginPacket : ApiPacket
    {
        public LoginPacket()
        {
        }


        //------------------------
        // player_data用
        //-------------------------
        public DateTime nowDate { get; set; }
        public CrystalEntity crystalEntity { get; set; }
        public PlayerProfilePacket playerProfilePacket { get; set; }
        public PlayerPacket playerPacket { get; set; }
        public PlayerExtraMemberResultPacket playerExtraMemberResultPacket { get; set; }
        public RaceReturnStatusPacket raceReturnStatusPacket { get; set; }
        public PlayerFriendPacket playerFriendPacket { get; set; }
        public List<PlayerStageRecordPacket> playerStageRecordPacketList { get; set; }
        public List<MailPacket> mailPacketList { get; set; }
        public PlayerLoginBonusPacket playerLoginBonusPacket { get; set; }
        /// <summary>
        /// seasonResultPacket is not visited in OnDeserialized; its own OnDeserialized does
        /// nothing.
        /// </summary>
        public SeasonResultPacket seasonResultPacket { get; set; }
        public AllPlayerBeastiaryPacket allPlayerBeastiaryPacket { get; set; }
        public PlayerMedalExtensionPacket playerMedalExtensionPacket { get; set; }
        public int parentPlayerId { get; set; }
        public int inviteNum { get; set; }
        public List<PlayerGachaPacket> playerGachaPacketList { get; set; }


        /// <summary>
        /// Every member visited here is used without a null check, so each must be in the data.
        /// This also holds for playerLoginBonusPacket, even though that packet's own detail member
        /// may be null.
        /// </summary>
        public override void OnDeserialized()
        {
            playerProfilePacket.OnDeserialized();
            playerPacket.OnDeserialized();

            playerExtraMemberResultPacket.OnDeserialized();
            raceReturnStatusPacket.OnDeserialized();
            playerFriendPacket.OnDeserialized();
            playerStageRecordPacketList.ForEach(playerStageRecordPacket => playerStageRecordPacket.OnDeserialized());
            mailPacketList.ForEach(mailPacket => mailPacket.OnDeserialized());
            playerMedalExtensionPacket.OnDeserialized();
            playerLoginBonusPacket.OnDeserialized();
            allPlayerBeastiaryPacket.OnDeserialized();
            playerGachaPacketList.ForEach(playerGachaPacket => playerGachaPacket.OnDeserialized());
        }
    }
}
