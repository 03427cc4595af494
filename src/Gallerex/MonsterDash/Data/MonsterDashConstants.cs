using System;

namespace Gallerex.MonsterDash.Data
{
    /// <summary>
    /// モンスターダッシュ共有定数クラス
    /// </summary>
    public sealed class MonsterDashConstants
    {
        #region 汎用

        /// <summary>
        /// 利用できないID
        /// </summary>
        public const int INVALID_ID = -1;

        /// <summary>
        /// 利用できないMUID
        /// </summary>
        public const long INVALID_MUID = -1;

        #endregion

        #region 対戦・プレイ関連

        /// <summary>
        /// 1レースのエントリー数
        /// </summary>
        public const int NUM_ENTRY_PER_RACE = 4;

        /// <summary>
        /// 1チーム当たりのモンスター数
        /// </summary>
        public const int NUM_MONSTER_PER_TEAM = 5;

        /// <summary>
        /// デッキ数の上限
        /// </summary>
        public const int MAX_MONSTER_TEAM = 5;

        #endregion
        
        #region プロフィール関連

        //-------- レベル --------
        /// <summary>
        /// レベルの無効値
        /// </summary>
        public const int INVALID_LEVEL = -1;

        /// <summary>
        /// レベルの最小値
        /// </summary>
        public const int MIN_LEVEL = 1;

        /// <summary>
        /// レベルの最大値
        /// </summary>
        public const int MAX_LEVEL = 999;
        //-----------------------
        
        //-------- 経験値 --------
        /// <summary>
        /// 経験値の最小値
        /// </summary>
        public const int MIN_EXP = 0;

        /// <summary>
        /// 経験値の最大値
        /// </summary>
        public const int MAX_EXP = 2147483647;
        //----------------------------

        //-------- ガチャポイント --------
        /// <summary>
        /// ガチャポイントの最小値
        /// </summary>
        public const int MIN_GACHA_POINT = 0;

        /// <summary>
        /// ガチャポイントの最大値
        /// </summary>
        public const int MAX_GACHA_POINT = 2147483647;
        //-------------------------------
        
        //-------- クリスタル --------
        /// <summary>
        /// クリスタルの最小値
        /// </summary>
        public const int MIN_CRYSTAL = 0;

        /// <summary>
        /// クリスタルの最大値
        /// </summary>
        public const int MAX_CRYSTAL = 2147483647;
        //----------------------------

        //-------- ダッシュ --------
        /// <summary>
        /// ダッシュの最小値
        /// </summary>
        public const int MIN_DASH = 1;

        /// <summary>
        /// ダッシュの最大値
        /// </summary>
        public const int MAX_DASH_LEVEL = 6;
        //-------------------------

        //-------- メダル --------
        /// <summary>
        /// メダルの最小値
        /// </summary>
        public const int MIN_MEDAL = 0;

        /// <summary>
        /// メダルの最大値
        /// </summary>
        public const int MAX_MEDAL = 2147483647;
        //-----------------------------

        #endregion
    }

    /// <summary>
    /// モンスターダッシュ用のバリデーター
    /// </summary>
    public sealed class Validator
    {
        /// <summary>
        /// <paramref name="id"/>が有効なID値か判定する。
        /// </summary>
        /// <param name="id">判定するID値</param>
        /// <returns>有効なID値ならtrue、無効ならfalse</returns>
        /// <see cref="MonsterDashConstants.INVALID_ID"/>
        public static bool isValidId(int id)
        {
            // Strictly greater than INVALID_ID, so 0 counts as valid and every value below -1 is
            // rejected too. For example, isValidId(0) is true and isValidId(-5) is false.
            return MonsterDashConstants.INVALID_ID < id;
        }

        /// <summary>
        /// <paramref name="muid"/>が有効なMUIDか判定する。
        /// </summary>
        /// <param name="muid">判定するMUID値</param>
        /// <returns>有効なMUIDならtrue、無効ならfalse</returns>
        /// <see cref="MonsterDashConstants.INVALID_MUID"/>
        public static bool isValidMuid(long muid)
        {
            // Same rule on long: 0 up to long.MaxValue pass, -1 and lower fail. INVALID_ID and
            // INVALID_MUID are separate constants that are both -1, so changing one leaves the
            // other as it is.
            return MonsterDashConstants.INVALID_MUID < muid;
        }
    }

    /// <summary>
    /// スケジュールの日時
    /// </summary>
    public class ScheduleDateTime
    {
        /// <summary>
        /// 開始日時
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// 終了日時
        /// </summary>
        public DateTime EndDateTime { get; set; }
    }

}
