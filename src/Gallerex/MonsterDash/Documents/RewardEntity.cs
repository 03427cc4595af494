/*
 * Groups one nested class per reward kind, each a bare set of public fields with no constructors
 * or checks; the outer class has no members of its own. Int and float fields that are never set
 * read as 0.
 */
namespace Gallerex.MonsterDash.Documents
{
    /// <summary>
    /// 報酬情報のエンティティ
    /// </summary>
    public class RewardEntity
    {

        /// <summary>
        /// クリスタルが報酬として与えられる情報
        /// </summary>
        public class RewardCrystal
        {
            /// <summary>
            /// Not bounded here; MonsterDashConstants gives the crystal range as MIN_CRYSTAL to
            /// MAX_CRYSTAL.
            /// </summary>
            public int crystal;
        }
        /// <summary>
        /// ゴールドが報酬として与えられる情報
        /// </summary>
        public class RewardGold
        {
            public int gold;
        }
        /// <summary>
        /// ガチャポイントが報酬として与えられる情報
        /// </summary>
        public class RewardGachaPoint
        {
            public int gachaPoint;
        }
        /// <summary>
        /// 進化素材が報酬として与えられる情報
        /// </summary>
        public class RewardEvolutionGoods
        {
            /// <summary>
            /// Identifies the goods, while numEvolutionGoods holds how many are granted.
            /// </summary>
            public int evolutionGoodsId;
            public int numEvolutionGoods;
        }
        /// <summary>
        /// アイテムが報酬として与えられる情報
        /// </summary>
        public class RewardItem
        {
            public int itemId;
            public int numItem;
        }
        /// <summary>
        /// モンスターが報酬として与えられる情報
        /// </summary>   
        public class RewardMonster
        {
            public int monsterId;
            public int level;
            /// <summary>
            /// Float, unlike the other reward amounts, so fractional power-up values are kept.
            /// </summary>
            public float speedPowerUp;
            public float staminaPowerUp;
            public int actionSkillLevel;
            public int dash;
            /// <summary>
            /// Count of monsters granted, separate from the per-monster fields above.
            /// </summary>
            public int numMonster;
            public int dashLevel;
        }
        /// <summary>
        /// 経験値が報酬として与えられる情報
        /// </summary>
        public class RewardExp
        {
            public int exp;
        }
        /// <summary>
        /// メダルが報酬として与えられる情報
        /// </summary>
        public class RewardMedal
        {
            public int medal;
        }
    }
}
