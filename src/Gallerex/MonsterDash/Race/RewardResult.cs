/*
 * Shows one allocated reward for the current user on the race series result screen: a win reward,
 * a first-clear reward or a first-gold reward. Play finds the user's entry in the cached series
 * end result, turns on the matching header object, fills the icon and label from the chosen reward
 * box, and starts the base animation. Item and monster textures that are not yet loaded are
 * applied by Update once ready. OnFinish sets the mode to Wait, and only then does TapNextProc
 * hide the panel and hand control back to BonusResultUI. Start must run before Play, since it
 * fetches the resource manager that SetRewordBonus uses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Race
{
    using Gallerex.MonsterDash.Codes;
    using Gallerex.MonsterDash.Common.Data;
    using Gallerex.MonsterDash.Manager;
    using Gallerex.MonsterDash.Packet;
    using Gallerex.Sdk.NguiEx;

    /// <summary>
    /// リザルト：振分報酬表示.
    /// </summary>
    public class RewardResult : MonoBehaviour 
    {
        /// <summary>
        /// Only Invalid and Wait are assigned in this class, and Wait is the one state TapNextProc
        /// acts on.
        /// </summary>
        public enum Mode
        {
            Invalid = -1,
            WinStart,
            WinWait,
            FirstClearStart,
            FirstClearWait,
            FirstGoldStart,
            FirstGoldWait,
            Wait
        }

        /// <summary>
        /// Chooses which header object Play enables and which reward box, if any, it reads from the
        /// user's result entry.
        /// </summary>
        public enum RewardType
        {
            Win,
            FirstClear,
            FirstGold,
        }
        #region SerializeField
        [SerializeField]
        private GameObject baseObject; // UI基本オブジェクト.
        [SerializeField]
        private Animator baseAnimator; // UI基本オブジェクト-アニメーター.

        // WIN用.
        [SerializeField]
        private GameObject winObject; // 勝利表示オブジェクト.

        // 初回クリア/初回GOLD用.
        [SerializeField]
        private GameObject firstClearObject; // 初回報酬オブジェクト：初回WIN.
        [SerializeField]
        private GameObject firstGoldObject; // 初回報酬オブジェクト：初回GOLD.

        [SerializeField]
        private UITexture itemTexture; // アイテムテクスチャ.
        [SerializeField]
        private UITexture monsterTexture; // モンスターテクスチャ.
        [SerializeField]
        private GameObject crystalObject; // クリスタルオブジェクト.
        [SerializeField]
        private UILabel rewardLabel; // 報酬ラベル.
        #endregion
        #region Member
        // テクスチャー用.
        private bool isItemLoad;
        private bool isMonsterLoad;
        private ResourceManager resMng;
        /// <summary>
        /// Invalid from Awake until OnFinish sets Wait; TapNextProc resets it, so later taps are
        /// ignored until the next OnFinish.
        /// </summary>
        private Mode mode = Mode.Invalid;
        string itemTextureName = string.Empty;
        string monsterTextureName = string.Empty;

        [SerializeField]
        private BonusResultUI bonusResultUI;
        #endregion
        #region MonoBehaviour Functions
        /// <summary>
        /// 開始前の初期化.
        /// </summary>
        void Awake()
        {
            mode = Mode.Invalid;
            // The panel stays hidden until Play fills it and starts its animation.
            baseObject.SetActive(false);
        }

        /// <summary>
        /// 開始.
        /// </summary>
        void Start()
        {
            resMng = ResourceManager.Instance;
        }

        /// <summary>
        /// 更新.
        /// </summary>
        void Update()
        {
            // Item and monster loads are polled independently. Each one applies its texture and
            // releases its bundle once its load state reaches END, then stops polling.
            if (isItemLoad)
            {
                if (resMng.GetLoadState(itemTextureName) == ResourceManager.LoadState.END)
                {
                    itemTexture.mainTexture = resMng.GetTexture(itemTextureName);
                    resMng.ReleaseAssetBundle(itemTextureName);

                    isItemLoad = false;
                }
            }

            if (isMonsterLoad)
            {
                if (resMng.GetLoadState(monsterTextureName) == ResourceManager.LoadState.END)
                {
                    monsterTexture.mainTexture = resMng.GetTexture(monsterTextureName);
                    resMng.ReleaseAssetBundle(monsterTextureName);

                    isMonsterLoad = false;
                }
            }
        }
        #endregion
        #region UserFunctions
        /// <summary>
        /// 演出再生.
        /// </summary>
        public void Play(RewardType type)
        {
            List<RaceSeriesEndResultDetailPacket> list = RaceDataCache.GetInstance().RaceSeriesEndResult.raceSeriesEndResultDetailPacketList;

            // ユーザーの演出データを探す.
            RaceSeriesEndResultDetailPacket detailPacket = null;
            // Picks the first entry whose playerId matches the user. detailPacket stays null if
            // none matches, and the FirstGold and Win branches read from it.
            foreach (RaceSeriesEndResultDetailPacket packet in list)
            {
                if (packet.playerId == PlayerObject.getInstance().PlayerId)
                {
                    detailPacket = packet;
                    break;
                }
            }

            switch (type)
            {
                // 初回クリア.
                case RewardType.FirstClear:
                    winObject.SetActive(false);
                    firstClearObject.SetActive(true);
                    firstGoldObject.SetActive(false);

                    itemTexture.gameObject.SetActive(false);
                    monsterTexture.gameObject.SetActive(false);
                    crystalObject.gameObject.SetActive(true);
                    // First clear shows a fixed crystal label with a count of 1 and reads nothing
                    // from the packet.
                    rewardLabel.text = ExLocalization.Get("Race_Result_Up_Crystal") + " x1";
                    break;

                // 初回Gold.
                case RewardType.FirstGold:
                    winObject.SetActive(false);
                    firstClearObject.SetActive(false);
                    firstGoldObject.SetActive(true);

                    itemTexture.gameObject.SetActive(false);
                    monsterTexture.gameObject.SetActive(false);
                    crystalObject.gameObject.SetActive(false);
                    
                    // All icons were hidden just above, so only the one SetRewordBonus enables for
                    // the first-gold trophy box is shown.
                    SetRewordBonus(detailPacket.firstGoldTrophyRewardBoxPacket);
                    break;

                // 勝利表示.
                case RewardType.Win:
                    winObject.SetActive(true);
                    firstClearObject.SetActive(false);
                    firstGoldObject.SetActive(false);

                    itemTexture.gameObject.SetActive(false);
                    monsterTexture.gameObject.SetActive(false);
                    crystalObject.gameObject.SetActive(false);

                    // The win display takes its icon and label from the multi-win reward box.
                    SetRewordBonus(detailPacket.multiWinRaceSeriesRewardBoxPacket);
                    break;
            }

            baseObject.SetActive(true);
            // TapNextProc still does nothing after this until OnFinish sets the Wait mode.
            baseAnimator.Play("RewardResult");
        }

        /// <summary>
        /// 報酬ボーナスコンテンツ設定.
        /// </summary>
        /// <param name="rewardBoxPacket">報酬Box.</param>
        private void SetRewordBonus(RaceSeriesRewardBoxPacket rewardBoxPacket)
        {
            Debug.Log("rewardTypeCode:" + rewardBoxPacket.rewardTypeCode);

            // Each handled type enables its own icon and writes a name to the label. Any other
            // type enables nothing and leaves the label's current text, to which the amount is
            // still appended.
            switch (rewardBoxPacket.rewardTypeCode)
            {
                case RewardTypeCode.EVOLUTION_GOODS:
                    Debug.Log("rewardBox:eg " + rewardBoxPacket.evolutionGoodsId);
                    // The id is zero-padded to five digits, e.g. id 42 gives eg00042, which names
                    // both the bundle and the texture.
                    itemTextureName = "eg" + rewardBoxPacket.evolutionGoodsId.ToString("00000");

                    // A texture that is already loaded is applied immediately; otherwise it is
                    // cleared and loading starts, and Update assigns it once the load finishes.
                    if (resMng.GetLoadState(itemTextureName) == ResourceManager.LoadState.END)
                    {
                        itemTexture.mainTexture = resMng.GetTexture(itemTextureName);
                        resMng.ReleaseAssetBundle(itemTextureName);

                        isItemLoad = false;
                    }
                    else
                    {
                        itemTexture.mainTexture = null;
                        resMng.LoadAssetBundleData("data/", itemTextureName, 0);
                        resMng.LoadTexture(string.Empty, itemTextureName, itemTextureName, 0);

                        isItemLoad = true;
                    }
                    itemTexture.gameObject.SetActive(true);

                    // 名称取得.
                    rewardLabel.text = MasterDataContainer.GetInstance().EvolutionGoodsDictionary[rewardBoxPacket.evolutionGoodsId].evolutionGoodsName;
                    break;

                case RewardTypeCode.MONSTER:
                    Debug.Log("rewardBox:mons " + rewardBoxPacket.monsterId);
                    // モンスター表示.
                    MasterDataContainer masterContainer = MasterDataContainer.GetInstance();
                    Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterContainer.MonsterMasterDictionary;

                    // The texture name comes from the monster's model id, not its monster id,
                    // padded to five digits, so model id 7 gives md00007. The monster id must be a
                    // key of this dictionary or the indexer throws KeyNotFoundException.
                    monsterTextureName = "md" + monsterMasterDictionary[rewardBoxPacket.monsterId].modelId.ToString("00000");

                    if (resMng.GetLoadState(monsterTextureName) == ResourceManager.LoadState.END)
                    {
                        monsterTexture.mainTexture = resMng.GetTexture(monsterTextureName);
                        resMng.ReleaseAssetBundle(monsterTextureName);

                        isMonsterLoad = false;
                    }
                    else
                    {
                        monsterTexture.mainTexture = null;
                        resMng.LoadAssetBundleData("data/", monsterTextureName, 0);
                        resMng.LoadTexture(string.Empty, monsterTextureName, monsterTextureName, 0);

                        isMonsterLoad = true;
                    }
                    monsterTexture.gameObject.SetActive(true);

                    // 名称取得.
                    rewardLabel.text = monsterMasterDictionary[rewardBoxPacket.monsterId].monsterName;
                    break;

                case RewardTypeCode.CRYSTAL:
                    crystalObject.gameObject.SetActive(true);
                    rewardLabel.text = ExLocalization.Get("Race_Result_Up_Crystal");
                    break;
            }

            // The amount is appended to whatever the switch wrote, so a name N with amount 3
            // becomes "N x3".
            rewardLabel.text += " x" + rewardBoxPacket.amount;
        }

        /// <summary>
        /// Raceリザルト再生終了メッセージ.
        /// </summary>
        public void OnFinish()
        {
            mode = Mode.Wait;
        }

        /// <summary>
        /// 表示デバイスのタップAPI.
        /// </summary>
        public void TapNextProc()
        {
            // Taps are ignored until OnFinish. The panel is hidden before BonusResultUI is told,
            // and the mode returns to Invalid so a second tap does nothing.
            if (mode == Mode.Wait)
            {
                baseObject.SetActive(false);
                bonusResultUI.OnRewardEndEvent();
                mode = Mode.Invalid;
            }
        }
        #endregion
    }
}
