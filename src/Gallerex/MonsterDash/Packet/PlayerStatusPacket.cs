using System;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤーステータスパケット
    /// </summary>
    public class PlayerStatusPacket : ApiPacket
    {
        /// <summary>
        /// プレイヤーＩＤ
        /// </summary>
        /// <value>The player identifier.</value>
        public int playerId { get; set; }
        /// <summary>
        /// レベル
        /// </summary>
        /// <value>The level.</value>
        public int level { get; set; }
        /// <summary>
        /// 合計EXP
        /// </summary>
        /// <value>The total exp.</value>
        public int totalExp { get; set; }
        /// <summary>
        /// レベルのスタートEXP
        /// </summary>
        /// <value>The level start exp.</value>
        public int levelStartExp { get; set; }
        /// <summary>
        /// レベルアップに必要なEXP
        /// </summary>
        /// <value>The level up exp.</value>
        public int levelUpExp { get; set; }
        /// <summary>
        /// 名誉点
        /// </summary>
        /// <value>The honor point.</value>
        public int honorPoint { get; set; }
        /// <summary>
        /// プレイヤーサブランク
        /// </summary>
        /// <value>The player sub rank code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public PlayerSubRankCode PlayerSubRankCode { get; set; }
        /// <summary>
        /// 保有モンスター総数
        /// </summary>
        /// <value>The total monster count.</value>
        public int totalMonsterCount { get; set; }
        /// <summary>
        /// 現在のスタミナ数
        /// </summary>
        /// <value>The now stamina.</value>
        public int nowStamina { get; set; }
        /// <summary>
        /// 最大スタミナ数
        /// </summary>
        /// <value>The max stamina.</value>
        public int maxStamina { get; set; }
        /// <summary>
        /// 最大フレンド数
        /// </summary>
        /// <value>The max friend.</value>
        public int maxFriend { get; set; }
        /// <summary>
        /// 下ろしたチームＩＤ
        /// </summary>
        /// <value>The monster team identifier.</value>
        public int monsterTeamId { get; set; }
        /// <summary>
        /// モンスターボックスサイズ
        /// </summary>
        /// <value>The size of the monster box.</value>
        public int monsterBoxSize { get; set; }
        /// <summary>
        /// ガチャポイント
        /// </summary>
        /// <value>The gacha point.</value>
        public int gachaPoint { get; set; }
        /// <summary>
        /// 累積ガチャポイント
        /// </summary>
        /// <value>The total spend gacha point.</value>
        public int totalSpendGachaPoint { get; set; }
        /// <summary>
        /// ゴールド
        /// </summary>
        /// <value>The gold.</value>
        public int gold { get; set; }
        /// <summary>
        /// 累積ゴールド
        /// </summary>
        /// <value>The total spend gold.</value>
        public int totalSpendGold { get; set; }
        /// <summary>
        /// メダル
        /// </summary>
        /// <value>The medal.</value>
        public int medal { get; set; }
        /// <summary>
        /// 最終スタミナ変動日時
        /// </summary>
        /// <value>The last stamina date.</value>
        public DateTime lastStaminaDate { get; set; }
        /// <summary>
        /// チュートリアルステータス
        /// </summary>
        /// <value>The tutorial status code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public TutorialStatusCode tutorialStatusCode { get; set; }
        /// <summary>
        /// 無料ガチャフラグ
        /// </summary>
        /// <value>The free gacha.</value>
        public bool freeGacha { get; set; }

        /// <summary>
        /// No derived state; every value is used as sent. The sub rank property has the same name
        /// as its type, PlayerSubRankCode, which C# allows. It is written under that capitalized
        /// key, and Json.NET's case-insensitive name matching still accepts a lower-case key when
        /// reading. It and tutorialStatusCode are exchanged as enum names through
        /// StringEnumConverter. nowStamina is not clamped to maxStamina here, and gold, medal and
        /// the gacha points are not checked for sign.
        /// </summary>
        public override void OnDeserialized ()
        {
        }
    }
}
