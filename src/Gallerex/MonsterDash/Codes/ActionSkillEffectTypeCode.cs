using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// アクションスキルの効果種別のコード
    /// </summary>
    public enum ActionSkillEffectTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,
        /// <summary>
        /// スピードアップ
        /// </summary>
        SPEED_UP = 0,
        /// <summary>
        /// スピードダウン
        /// </summary>
        SPEED_DOWN = 1,
        /// <summary>
        /// スタミナ回復
        /// </summary>
        MEMBER_STAMINA_RECOVERY = 2,
        /// <summary>
        /// 固有アクション回復ゲージ(強力な行動ゲージ)回復
        /// </summary>
        MEMBER_SKILL_GAUGE_RECOVERY = 3,
        /// <summary>
        /// マッチアップ
        /// </summary>
        ATTRIBUTE_MATCH_UP = 4,
        /// <summary>
        /// マッチダウン
        /// </summary>
        ATTRIBUTE_MATCH_DOWN = 5,
        /// <summary>
        /// マッチ反転
        /// </summary>
        ATTRIBUTE_MATCH_REVERSE = 6,
        /// <summary>
        /// スタミナ減少
        /// </summary>
        STAMINA_DRAIN = 7,
        /// <summary>
        /// シールド
        /// </summary>
        SHIELD = 8,
        /// <summary>
        /// 変更ブロック
        /// </summary>
        SWITCH_BLOCK = 9,
        /// <summary>
        /// 固有アクションブロック
        /// </summary>
        SKILL_BLOCK = 10,
        /// <summary>
        /// フリーズ+変更ブロック
        /// </summary>
        FREEZE_AND_SWITCH_BLOCK = 11,
        /// <summary>
        /// バースト
        /// </summary>
        BURST = 12,
        /// <summary>
        /// 解除
        /// </summary>
        DISPEL = 13,
        /// <summary>
        /// オールフリー
        /// </summary>
        ALL_FREE = 14,
        /// <summary>
        /// ロケット
        /// </summary>
        ROCKET = 15,
        /// <summary>
        /// スタミナ減少
        /// </summary>
        STAMINA_DECREASE = 16,
        /// <summary>
        /// スタミナ回復
        /// </summary>
        STAMINA_RECOVERY = 17,
        /// <summary>
        /// 固有アクション回復ゲージ(強力な行動ゲージ)回復
        /// </summary>
        SKILL_GAUGE_RECOVERY = 18,
        /// <summary>
        /// 固有アクション回復ゲージ(強力な行動ゲージ)減少
        /// </summary>
        SKILL_GAUGE_DECREASE = 19,
        /// <summary>
        /// スタミナ消費増加
        /// </summary>
        STAMINA_COUSUME_INCREASE = 20,
        /// <summary>
        /// スタミナ消費ゼロ
        /// </summary>
        STAMINA_COUSUME_ZERO = 21,
        /// <summary>
        /// スキル変更ブロックした後で、スキルブロックに変化する。
        /// スキル変更ブロックの枠＝スキルブロックの枠
        /// </summary>
        SKILL_AND_SWITCH_BLOCK = 22,
        /// <summary>
        /// マッチ均等化
        /// </summary>
        ATTRIBUTE_MATCH_EQUALITY = 23,
        /// <summary>
        /// 自ランク上スピードアップ
        /// </summary>
        RANK_SPEED_UP = 24,
        /// <summary>
        /// 自ランク下スピードダウン
        /// </summary>
        RANK_SPEED_DOWN = 25,
        /// <summary>
        /// 相手ランク上スタミナ減少
        /// </summary>
        RANK_STAMINA_DOWN = 26,
        /// <summary>
        /// スピードアップ+シールド
        /// </summary>
        SPEED_UP_AND_SHIELD = 27,
        /// <summary>
        /// スピードダウン+固有アクションブロック
        /// </summary>
        SPEED_DOWN_AND_SKILL_SWITCH_BLOCK = 28,
        /// <summary>
        /// コース非表示
        /// </summary>
        HIDDEN_COURSE = 29,
        /// <summary>
        /// ナビ非表示
        /// </summary>
        HIDDEN_GUIDANCE = 30,
        /// <summary>
        /// 確率スピードアップ
        /// </summary>
        RANDOM_SPEED_UP = 31,
        /// <summary>
        /// チェックポイント到達したら、ランク更新後にランク上のスピードアップ。
        /// 再取得しなおされるのを待つ。
        /// </summary>
        RANK_UP_SPEED_UP = 32,
        /// <summary>
        /// 全員のスタミナ回復
        /// </summary>
        ALL_STAMINA_RECOVERY = 33,
        /// <summary>
        /// スタミナ+固有アクション回復ゲージ(強力な行動ゲージ)回復
        /// </summary>
        MEMBER_SKILL_AND_STAMINA_RECOVERY = 34,
        /// <summary>
        /// スピードアップを保持する効果
        /// </summary>
        KEEP_SPEED_UP = 35,
        /// <summary>
        /// スピードアップとパワーアップ
        /// </summary>
        SPEED_UP_AND_POWER_UP = 36,
        /// <summary>
        /// スピードアップとスタミナ減少無効
        /// </summary>
        SPEED_UP_AND_ANTI_STAMINA_DOWN = 37,
        /// <summary>
        /// スタミナ消費ゼロ+スピードアップ
        /// </summary>
        SPEED_UP_AND_STAMINA_COUSUME_ZERO = 38,
        /// <summary>
        /// パッシブスキルの無効
        /// </summary>
        DISABLE_PASSIVE_SKILL = 39,
        /// <summary>
        /// マッチ固定
        /// </summary>
        ATTRIBUTE_MATCH_FIX = 40,
        /// <summary>
        /// コース＋ナビ非表示
        /// </summary>
        HIDDEN_COURSE_AND_GUIDANCE = 41,
    }
}
