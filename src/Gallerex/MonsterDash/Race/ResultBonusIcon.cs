/*
 * Shows one reward box on the race result screen, from a reward packet through a closed-box start
 * animation to the revealed content. Initialize picks the box sprite, stores the reward type and
 * new-monster flag, and prepares the item texture, monster icon or amount text, then hides all of
 * that content. PlayOpen plays the open animation. OnBonusOpenEndEvent notifies the target object
 * and enables only the parts that belong to the stored reward type. An evolution-goods texture
 * that is not yet loaded is polled in Update until the resource manager reports END, using the
 * manager that Initialize fetched.
 */
using UnityEngine;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// リザルトボーナスアイコン.
    /// </summary>
    public class ResultBonusIcon : MonoBehaviour
    {
        #region SerializeField
        [SerializeField]
        private UISprite bonusSprite; // ボーナススプライト.
        [SerializeField]
        private UITexture itemTexture; // アイテムテクスチャ.
        [SerializeField]
        private UISprite goldSprite; // ゴールドスプライト.
        [SerializeField]
        private UISprite gachaPointSprite; // ガチャポイントスプライト.
        [SerializeField]
        private MonsterIconUI monsterIcon; // モンスターアイコン.
        [SerializeField]
        private GameObject newSpriteObject; // NEWスプライト.
        [SerializeField]
        private UILabel bonusParam; // ボーナスラベル.
        [SerializeField]
        private Animator bonusOpenAnimetor; // ボーナスアニメーター.
        /// <summary>
        /// Receives OnResultBonusIconEnd by SendMessage from OnBonusOpenEndEvent and
        /// OnFinishedFadeOut; when this is null, neither method sends it, and OnFinishedFadeOut
        /// also skips its fade-in.
        /// </summary>
        [SerializeField]
        private GameObject functionTargetObject; // Function-Message用ターゲットオブジェクト.
        #endregion
        #region Member
        private ResourceManager resMng; // Resourceマネージャー.
        /// <summary>
        /// Set from the packet in Initialize and read again in OnBonusOpenEndEvent to decide which
        /// hidden content to reveal; while it is still INVALID, nothing is revealed.
        /// </summary>
        private RewardTypeCode rewardTypeCode = RewardTypeCode.INVALID; // 報酬タイプコード.
        private int monsterId; // モンスターID.
        /// <summary>
        /// Copied from the packet's newMonster flag; the NEW sprite is shown only when this is true
        /// and the reward type is MONSTER.
        /// </summary>
        private bool isNew; // 初取得.
        private string itemTextureName = string.Empty; // アイテムテクスチャ用AB&ファイル名.

        /// <summary>
        /// True while the item texture waits on a load started in Initialize; Update clears it once
        /// the texture has been assigned.
        /// </summary>
        private bool isItemLoad; // アイテムロード中.
        #endregion
        #region MonoBehaviour Functions
        /// <summary>
        /// 開始.
        /// </summary>
        private void Start()
        {

        }

        /// <summary>
        /// 更新.
        /// </summary>
        private void Update()
        {
            // Polled every frame; once the load state reaches END the texture is applied and its
            // asset bundle released, and clearing the flag stops further polling.
            if (isItemLoad)
            {
                if (resMng.GetLoadState(itemTextureName) == ResourceManager.LoadState.END)
                {
                    itemTexture.mainTexture = resMng.GetTexture(itemTextureName);
                    resMng.ReleaseAssetBundle(itemTextureName);

                    isItemLoad = false;
                }
            }
        }
        #endregion
        #region UserFunctions
        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="rewardBoxPacket">報酬box.</param>
        /// <param name="bonusSpriteBox">ボーナススプライトの背景有無.</param>
        public void Initialize(RaceSeriesRewardBoxPacket rewardBoxPacket, bool bonusSpriteBox = true)
        {
            if (bonusSpriteBox == true)
            {
                // The box type's integer value plus one, zero-padded to two digits, picks the
                // sprite, so a value of 2 gives re_box03. With bonusSpriteBox false the sprite
                // keeps its current name but is still enabled below.
                bonusSprite.spriteName = "re_box" + ((int)rewardBoxPacket.rewardBoxTypeCode + 1).ToString("00");
            }
            bonusSprite.enabled = true;
            
            resMng = ResourceManager.Instance;
            rewardTypeCode = rewardBoxPacket.rewardTypeCode;
            isNew = rewardBoxPacket.newMonster;

            newSpriteObject.SetActive(false); // NEWスプライト読み込み待ち.

            switch (rewardTypeCode)
            {
                case RewardTypeCode.EVOLUTION_GOODS:
                    Debug.Log("rewardBox:eg " + rewardBoxPacket.evolutionGoodsId);
                    // The id is zero-padded to five digits, so id 42 becomes eg00042; the same
                    // string names both the asset bundle and the texture.
                    itemTextureName = "eg" + rewardBoxPacket.evolutionGoodsId.ToString("00000");

                    // A texture that is already loaded is applied at once and its bundle released;
                    // otherwise the bundle and texture loads start, the texture is cleared, and
                    // Update applies it when ready.
                    if (this.resMng.GetLoadState(itemTextureName) == ResourceManager.LoadState.END)
                    {
                        this.itemTexture.mainTexture = this.resMng.GetTexture(itemTextureName);
                        this.resMng.ReleaseAssetBundle(itemTextureName);

                        this.isItemLoad = false;
                    }
                    else
                    {
                        this.resMng.LoadAssetBundleData("data/", itemTextureName, 0);
                        this.resMng.LoadTexture(string.Empty, itemTextureName, itemTextureName, 0);
                        this.itemTexture.mainTexture = null;

                        isItemLoad = true;
                    }

                    // Amountが1以下なら表示しない.
                    if (rewardBoxPacket.amount > 1)
                    {
                        bonusParam.text = rewardBoxPacket.amount.ToString();
                    }
                    else
                    {
                        bonusParam.text = string.Empty;
                    }

                    break;

                case RewardTypeCode.GOLD:
                    // Gold and gacha points show the amount even when it is 1, unlike the item and
                    // monster cases.
                    bonusParam.text = rewardBoxPacket.amount.ToString();
                    break;

                case RewardTypeCode.GACHA_POINT:
                    bonusParam.text = rewardBoxPacket.amount.ToString();
                    break;

                case RewardTypeCode.MONSTER:
                    Debug.Log("rewardBox:mons " + rewardBoxPacket.monsterId);
                    Debug.Log("rewardBox:amount : " + rewardBoxPacket.amount);
                    MasterDataContainer masterContainer = MasterDataContainer.GetInstance();
                    this.monsterId = rewardBoxPacket.monsterId;
                    // The icon is set up here, but its object is deactivated after the switch and
                    // stays inactive until OnBonusOpenEndEvent.
                    this.monsterIcon.Initialize(masterContainer.MonsterDictionary[monsterId].Monster);

                    // Amountが1以下なら表示しない.
                    if (rewardBoxPacket.amount > 1)
                    {
                        bonusParam.text = rewardBoxPacket.amount.ToString();
                    }
                    else
                    {
                        bonusParam.text = string.Empty;
                    }

                    break;

                default:
                    break;
            }

            // ボーナスコンテンツを非表示.
            this.itemTexture.enabled = false;
            this.goldSprite.enabled = false;
            this.gachaPointSprite.enabled = false;
            this.bonusParam.enabled = false;
            // Everything prepared in the switch is hidden at this point, so the closed box shows
            // no content until OnBonusOpenEndEvent enables the parts for the reward type.
            this.monsterIcon.gameObject.SetActive(false);

            // Animatorスタート.
            this.bonusOpenAnimetor.Play("bonusIconStart");
        }

        /// <summary>
        /// 箱開け再生.
        /// </summary>
        public void PlayOpen()
        {
            SoundManager.Instance.PlaySe("se57");
            bonusOpenAnimetor.Play("bonusIconOpen");
        }

        /// <summary>
        /// ボーナスOpen再生完了メッセージ.
        /// </summary>
        public void OnBonusOpenEndEvent()
        {
            // ターゲットオブジェクトに完了通知.
            if (functionTargetObject != null)
            {
                // The notice is sent before the content is revealed; SendMessage without options
                // logs an error if no component on the target has a receiver for this method.
                functionTargetObject.SendMessage("OnResultBonusIconEnd");
            }

            // ボーナスコンテンツを表示.
            switch (rewardTypeCode)
            {
                // Item.
                case RewardTypeCode.EVOLUTION_GOODS:
                    this.itemTexture.enabled = true;
                    this.bonusParam.enabled = true;
                    break;

                // Gold.
                case RewardTypeCode.GOLD:
                    this.goldSprite.enabled = true;
                    this.bonusParam.enabled = true;
                    break;

                // Monster.
                case RewardTypeCode.MONSTER:

                    this.monsterIcon.gameObject.SetActive(true);

                    // NEW appears only for monster rewards that the packet flagged as new.
                    if (isNew == true)
                    {
                        newSpriteObject.SetActive(true);
                    }

                    bonusParam.enabled = true;

                    break;

                // GachaCoin.
                case RewardTypeCode.GACHA_POINT:
                    this.gachaPointSprite.enabled = true;
                    this.bonusParam.enabled = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// フェードアウト終了メッセージ.
        /// </summary>
        public void OnFinishedFadeOut()
        {
            // ターゲットオブジェクトに完了通知.
            if (functionTargetObject != null)
            {
                // The screen fade-in starts before the completion notice is sent, and both happen
                // only when a target object is set.
                Common.CommonUIManager.Instance.FadeUI.FadeIn(Menu.Common.MenuConstants.SCENE_FADE_TIME);
                functionTargetObject.SendMessage("OnResultBonusIconEnd");
            }
        }
        #endregion
    }
}
