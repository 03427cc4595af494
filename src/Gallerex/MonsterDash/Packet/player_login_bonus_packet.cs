/*
 * Two packets for the login bonus: an outer one with the first-login-of-the-day flag and an
 * optional detail. The detail holds day counts, reward names, texts and per-day entries. After
 * deserialization each one passes the call down its chain.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Models;

namespace Gallerex.MonsterDash.Packet
{
    // プレイヤーログインボーナスを包括するパケットクラス
    public class PlayerLoginBonusPacket : ApiPacket
    {
        public PlayerLoginBonusPacket()
        {
        }

        /// <summary>
        /// Kept apart from the detail, so it can be read even when no detail is sent.
        /// </summary>
        public bool isFirstLoginInDay { get; set; }

        public PlayerLoginBonusDetailPacket playerLoginBonusDetailPacket { get; set; }

        public override void OnDeserialized()
        {
            // Unlike the detail's own list, the detail itself is optional and is skipped when
            // null.
            if(playerLoginBonusDetailPacket != null)
            {
                playerLoginBonusDetailPacket.OnDeserialized();
            }
        }
    }


    // プレイヤーログインボーナス詳細のパケットクラス
    public class PlayerLoginBonusDetailPacket : ApiPacket
    {
        public PlayerLoginBonusDetailPacket()
        {
        }

        /// <summary>
        /// loginBonusDay and straightLoginBonusDay are two separate counts; no code here relates
        /// them.
        /// </summary>
        public int loginBonusDay { get; set; }
        public int straightLoginBonusDay { get; set; }
        public List<string> rewardItemNameList { get; set; }
        public string loginBonusName { get; set; }
        public string loginBonusText { get; set; }
        public List<LoginBonusPacket> loginBonusPacketList { get; set; }

        public override void OnDeserialized()
        {
            // Once a detail is present, its entry list must be too, since it is not null-checked.
            loginBonusPacketList.ForEach(loginBonusPacket => loginBonusPacket.OnDeserialized());
        }
    }
}
