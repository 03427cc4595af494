/*
 * Shows a monster's stamina as a number label over a base gauge, with optional power-up, fusion
 * and fusion-power-up layers that each extend the running total. Initialize records the incoming
 * values, looks up the monster in the master data to set the stamina ceiling, and caps the
 * power-up at the master limit. Update rebuilds all label text and sprite widths from the stored
 * fields each frame, and because of ExecuteInEditMode it also does this in the editor. A scale
 * tween plays once per Initialize request, and SetColorActive swaps the whole block between normal
 * and dimmed colors.
 */
using UnityEngine;

using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// 体力の情報を表示する.
    /// </summary>
    [ExecuteInEditMode]
    public class StaminaInfo : MonoBehaviour
    {
        /// <summary>
        /// 体力タイトル
        /// </summary>
        [SerializeField]
        private UISprite staminaTitle;

        /// <summary>
        /// 体力ゲージ
        /// </summary>
        [SerializeField]
        private UISprite staminaGauge;

        /// <summary>
        /// 体力強化付与ゲージ
        /// </summary>
        [SerializeField]
        private UISprite staminaFusionUpGauge;

        /// <summary>
        /// 体力強化ゲージ
        /// </summary>
        [SerializeField]
        private UISprite staminaPowerUpGauge;

        /// <summary>
        /// 体力強化付与強化ゲージ
        /// </summary>
        [SerializeField]
        private UISprite staminaFusionPowerUpGauge;

        /// <summary>
        /// 体力最大ゲージ
        /// </summary>
        [SerializeField]
        private UISprite staminaMaxGauge;

        /// <summary>
        /// 体力値
        /// </summary>
        [SerializeField]
        private UILabel staminaValueLabel;

        /// <summary>
        /// 体力強化値
        /// </summary>
        [SerializeField]
        private UILabel staminaPowerUpValueLabel;

        /// <summary>
        /// 体力付与値
        /// </summary>
        [SerializeField]
        private UILabel staminaFusionUpValueLabel;

        /// <summary>
        /// 体力付与強化値
        /// </summary>
        [SerializeField]
        private UILabel staminaFusionPowerUpValueLabel;

        /// <summary>
        /// 強化値アクティブ時色
        /// </summary>
        [SerializeField]
        private Color staminaPowerUpLabelActiveColor = Color.white;

        /// <summary>
        /// 強化値効果アクティブ時色
        /// </summary>
        [SerializeField]
        private Color staminaPowerUpLabelEffectActiveColor = Color.black;

        /// <summary>
        /// 強化値非アクティブ時色
        /// </summary>
        [SerializeField]
        private Color staminaPowerUpLabelInactiveColor = MenuConstants.HELPER_INFO_INACTIVE_COLOR;

        /// <summary>
        /// 強化値効果非アクティブ時色
        /// </summary>
        [SerializeField]
        private Color staminaPowerUpLabelEffectInactiveColor = Color.black;

        /// <summary>
        /// ゲージ最小サイズ.
        /// ＊ゲージの中身が0でも、この分のサイズのゲージは表示される.
        /// </summary>
        [SerializeField]
        private float minGaugeSize = 64;

        /// <summary>
        /// ゲージ最大サイズ.
        /// </summary>
        [SerializeField]
        private float maxGaugeSize = 300;

        /// <summary>
        /// 最大値.
        /// </summary>
        [SerializeField]
        private float maxValue = 2700;

        /// <summary>
        /// モンスターID
        /// </summary>
        private int monsterId = 0;

        /// <summary>
        /// 体力
        /// </summary>
        [SerializeField]
        private float stamina = 0;

        /// <summary>
        /// 体力強化
        /// </summary>
        [SerializeField]
        private float staminaPowerUp = 0;

        /// <summary>
        /// 体力強化上限
        /// </summary>
        private float staminaPowerUpLimit = 0;

        /// <summary>
        /// 体力最大値
        /// </summary>
        [SerializeField]
        private float staminaMax = 0;

        /// <summary>
        /// アニメーション実行フラグ
        /// </summary>
        private bool isPlayAnimation = false;

        /// <summary>
        /// 体力付与
        /// </summary>
        [SerializeField]
        private float staminaFusionUp = 0;

        /// <summary>
        /// 体力付与強化
        /// </summary>
        [SerializeField]
        private float staminaFusionPowerUp = 0;



        /// <summary>
        /// Initialize this instance.
        /// </summary>
        private void Awake()
        {
        }

        /// <summary>
        /// Use this for initialization
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// 更新やで
        /// </summary>
        private void Update()
        {
            // ゲージ幅
            float gaugeWidth = maxGaugeSize - minGaugeSize;

            //--------------------
            // 通常ゲージ
            //--------------------
            // 体力値 > 0
            if (this.stamina > 0)
            {
                // 体力が0でない
                this.staminaValueLabel.text = string.Format("{0:D}", (int)stamina);

                // Each width is minGaugeSize plus the value's fraction of maxValue times the span
                // between the min and max sizes; with the defaults (64, 300, 2700), stamina 900
                // gives 900/2700*236 = 78.7, truncated to 78, so the width is 142. Values above
                // maxValue are not clamped and draw wider than maxGaugeSize.
                float staminaGaugeVal;
                // 体力強化ゲージのあるなし
                if (this.staminaPowerUpGauge != null)
                {
                    // A separate power-up gauge takes over the power-up part, so the base gauge
                    // shows stamina alone.
                    staminaGaugeVal = this.stamina / maxValue * gaugeWidth;
                }
                else
                {
                    // Without a power-up gauge, the power-up joins the base; each term is
                    // truncated to an int before adding, and the float maxValue keeps the division
                    // fractional.
                    staminaGaugeVal = ((int)this.stamina + (int)this.staminaPowerUp) / maxValue * gaugeWidth;
                }
                // ゲージの横幅を変更
                staminaGauge.width = (int)this.minGaugeSize + (int)staminaGaugeVal;
            }
            else
            {
                // 体力が0
                staminaValueLabel.text = string.Empty;
                // Zero or negative stamina hides the base gauge instead of drawing the minimum
                // size, and every layer that falls back to this width disappears too.
                staminaGauge.width = 0;
            }


            //--------------------
            // 強化ゲージ
            //--------------------
            // 体力強化ゲージにコンポーネントあり
            if (this.staminaPowerUpGauge != null)
            {
                // 体力強化値 > 0
                if (this.staminaPowerUp > 0)
                {
                    // This layer spans stamina plus power-up: 900 plus 180 gives 1080/2700*236 =
                    // 94.4, so the width is 64+94 = 158, which is 16 past the base.
                    float staminaPowerUpGaugeVal = ((int)this.stamina + (int)this.staminaPowerUp) / maxValue * gaugeWidth;

                    // ゲージの横幅を変更
                    staminaPowerUpGauge.width = (int)this.minGaugeSize + (int)staminaPowerUpGaugeVal;
                }
                else
                {
                    // With no power-up, the layer sits exactly under the base gauge and shows
                    // nothing extra.
                    staminaPowerUpGauge.width = staminaGauge.width;
                }
            }

            // 体力強化値ラベルにコンポーネントあり
            if (this.staminaPowerUpValueLabel != null)
            {
                // 体力強化値 > 0
                if (this.staminaPowerUp > 0)
                {
                    // The cast truncates, so a power-up of 42.9 is shown as "+42".
                    this.staminaPowerUpValueLabel.text = "+" + string.Format("{0:D}", (int)this.staminaPowerUp);
                }
                else
                {
                    this.staminaPowerUpValueLabel.text = string.Empty;
                }
            }

            // 体力付与ゲージにコンポーネントあり && 体力付与値ラベルにコンポーネントあり
            if (this.staminaFusionUpGauge != null && this.staminaFusionUpValueLabel != null)
            {
                // This block runs only when both the fusion gauge and its label are assigned; if
                // either is missing, both are left as they are.
                if (this.staminaFusionUp > 0)
                {
                    this.staminaFusionUpValueLabel.text = "+" + string.Format("{0:D}", (int)this.staminaFusionUp);
                    // The fusion layer adds onto stamina and power-up: a fusion value of 270 in
                    // the example gives 1350/2700*236 = 118, so the width is 182.
                    float staminaFusionUpGaugeVal = ((int)this.stamina + (int)this.staminaPowerUp + (int)this.staminaFusionUp) / maxValue * gaugeWidth;
                    
                    // ゲージの横幅を変更
                    staminaFusionUpGauge.width = (int)this.minGaugeSize + (int)staminaFusionUpGaugeVal;
                }
                else
                {
                    this.staminaFusionUpValueLabel.text = string.Empty;
                    // With no fusion bonus, this layer falls back to the base gauge width, not to
                    // the power-up layer, even when a power-up is drawn.
                    staminaFusionUpGauge.width = staminaGauge.width;
                }
            }

            // 体力付与強化ゲージにコンポーネントあり && 体力付与強化値ラベルにコンポーネントあり
            if (this.staminaFusionPowerUpGauge != null && this.staminaFusionPowerUpValueLabel != null)
            {
                if (this.staminaFusionPowerUp > 0)
                {
                    this.staminaFusionPowerUpValueLabel.text = "+" + string.Format("{0:D}", (int)this.staminaFusionPowerUp);
                    // The outermost layer sums stamina and all three bonuses: adding 135 gives
                    // 1485/2700*236 = 129.8, so the width is 64+129 = 193.
                    float staminaFusionPowerUpGaugeVal = ((int)this.stamina + (int)this.staminaPowerUp + (int)this.staminaFusionUp + (int)this.staminaFusionPowerUp) / maxValue * gaugeWidth;

                    // ゲージの横幅を変更
                    staminaFusionPowerUpGauge.width = (int)this.minGaugeSize + (int)staminaFusionPowerUpGaugeVal;
                }
                else
                {
                    this.staminaFusionPowerUpValueLabel.text = string.Empty;
                    // With no fusion power-up, this layer also collapses onto the base width.
                    staminaFusionPowerUpGauge.width = staminaGauge.width;
                }
            }



            //--------------------
            // 最大ゲージ
            //--------------------

            if (this.staminaMaxGauge != null)
            {
                // 体力最大値 > 0
                if (this.staminaMax > 0)
                {
                    // This marker shows the ceiling from Initialize: a top level of 2000 plus a
                    // limit of 200 gives 2200/2700*236 = 192.3, so the width is 64+192 = 256.
                    float staminaMaxGaugeVal = this.staminaMax / maxValue * gaugeWidth;

                    // ゲージの横幅を変更
                    staminaMaxGauge.width = (int)this.minGaugeSize + (int)staminaMaxGaugeVal;
                }
                else
                {
                    // A non-positive staminaMax, such as its initial 0 when no master entry
                    // matched, makes the marker match the base gauge.
                    staminaMaxGauge.width = staminaGauge.width;
                }
            }

            // This runs once after the widths are set in the same frame, and it restarts the
            // TweenScale found on each gauge's own GameObject; unassigned gauges and gauges
            // without a tween are skipped.
            if (this.isPlayAnimation)
            {
                if (this.staminaGauge != null)
                {
                    TweenScale staminaGaugeTween = this.staminaGauge.gameObject.GetComponent<TweenScale>();
                    if (staminaGaugeTween != null)
                    {
                        staminaGaugeTween.enabled = true;
                        // Resetting before playing forward makes each request start the tween from
                        // its beginning, even after a finished run.
                        staminaGaugeTween.ResetToBeginning();
                        staminaGaugeTween.PlayForward();
                    }
                }

                if (this.staminaPowerUpGauge != null)
                {
                    TweenScale staminaPowerUpGaugeTween = this.staminaPowerUpGauge.gameObject.GetComponent<TweenScale>();
                    if (staminaPowerUpGaugeTween != null)
                    {
                        staminaPowerUpGaugeTween.enabled = true;
                        staminaPowerUpGaugeTween.ResetToBeginning();
                        staminaPowerUpGaugeTween.PlayForward();
                    }
                }

                if (this.staminaFusionUpGauge != null)
                {
                    TweenScale staminaFusionUpGaugeTween = this.staminaFusionUpGauge.gameObject.GetComponent<TweenScale>();
                    if (staminaFusionUpGaugeTween != null)
                    {
                        staminaFusionUpGaugeTween.enabled = true;
                        staminaFusionUpGaugeTween.ResetToBeginning();
                        staminaFusionUpGaugeTween.PlayForward();
                    }
                }

                if (this.staminaFusionPowerUpGauge != null)
                {
                    TweenScale staminaFusionPowerUpGaugeTween = this.staminaFusionPowerUpGauge.gameObject.GetComponent<TweenScale>();
                    if (staminaFusionPowerUpGaugeTween != null)
                    {
                        staminaFusionPowerUpGaugeTween.enabled = true;
                        staminaFusionPowerUpGaugeTween.ResetToBeginning();
                        staminaFusionPowerUpGaugeTween.PlayForward();
                    }
                }

                // The flag is consumed here, so the tweens are not retriggered every frame;
                // another Initialize call with isPlayAnimation true starts them again.
                this.isPlayAnimation = false;
            }
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="monsterId">モンスターID.</param>
        /// <param name="stamina">体力値.</param>
        /// <param name="staminaPowerUp">体力強化値.</param>
        /// <param name="isPlayAnimation">アニメーションが実行されるのか判定フラグ</param>
        /// <param name="staminaFusionUp">キャラ合成用体力成長値。</param>
        /// <param name="staminaFusionPowerUp">キャラ合成用体力強化値。</param>
        public void Initialize(int monsterId, float stamina, float staminaPowerUp, bool isPlayAnimation = false, float staminaFusionUp = 0f, float staminaFusionPowerUp = 0f)
        {
            Debug.Log("StaminaInfo.Initialize() : monsterId [" + monsterId + "], stamina [" + stamina + "], staminaPowerUp [" + staminaPowerUp + "], staminaFusionUp [" + staminaFusionUp + "], staminaFusionPowerUp [" + staminaFusionPowerUp + "]");

            // Nothing is drawn here; the next Update reads these fields and applies them to the
            // labels and sprites.
            this.monsterId = monsterId;
            this.stamina = stamina;
            this.staminaPowerUp = staminaPowerUp;
            this.isPlayAnimation = isPlayAnimation;
            this.staminaFusionUp = staminaFusionUp;
            this.staminaFusionPowerUp = staminaFusionPowerUp;


            // マスタデータ取得
            System.Collections.Generic.Dictionary<int, MonsterMasterPacket> monsterMasterDic = MasterDataContainer.GetInstance().MonsterMasterDictionary;
            // When the master dictionary is null or the monster ID is absent, staminaPowerUpLimit
            // and staminaMax keep their previous values and the power-up is not capped.
            if (monsterMasterDic != null)
            {
                if (monsterMasterDic.ContainsKey(monsterId))
                {
                    MonsterMasterPacket monsterMasterPacket = monsterMasterDic[monsterId];

                    // 最大値を算出する
                    int maxLevel = monsterMasterPacket.staminaEachLevelList.Count;
                    this.staminaPowerUpLimit = monsterMasterPacket.staminaPowerUpLimit;
                    // The ceiling is the last staminaEachLevelList entry plus the power-up limit,
                    // which requires a non-empty list; e.g. 2000 and 200 give 2200.
                    this.staminaMax = monsterMasterPacket.staminaEachLevelList[maxLevel - 1] + this.staminaPowerUpLimit;

                    // Only the power-up is capped, e.g. 250 against a limit of 200 becomes 200;
                    // the fusion values are kept as passed in.
                    if (this.staminaPowerUp > this.staminaPowerUpLimit)
                    {
                        this.staminaPowerUp = this.staminaPowerUpLimit;
                    }
                }
            }
        }

        /// <summary>
        /// ColorのTrue,Falseを設定.
        /// </summary>
        public void SetColorActive(bool isActive)
        {
            Color activeColor;
            Color powerUpLabelColor;
            Color powerUpLabelEffectColor;

            // When active, the title, the value label, the fusion labels and the gauges become
            // white, and the power-up label uses its serialized active colors for its text and
            // outline effect.
            if (isActive == true)
            {
                activeColor = Color.white;
                powerUpLabelColor = this.staminaPowerUpLabelActiveColor;
                powerUpLabelEffectColor = this.staminaPowerUpLabelEffectActiveColor;
            }
            else
            {
                // When inactive, everything except the power-up label takes the shared inactive
                // menu color; the power-up label uses its own serialized inactive pair.
                activeColor = MenuConstants.HELPER_INFO_INACTIVE_COLOR;
                powerUpLabelColor = this.staminaPowerUpLabelInactiveColor;
                powerUpLabelEffectColor = this.staminaPowerUpLabelEffectInactiveColor;
            }

            // The title, the value label and the base gauge are set without null checks and must
            // be assigned in the Inspector; the optional parts are checked first.
            this.staminaTitle.color = activeColor;
            this.staminaValueLabel.color = activeColor;
            if (this.staminaPowerUpValueLabel != null)
            {
                this.staminaPowerUpValueLabel.color = powerUpLabelColor;
                this.staminaPowerUpValueLabel.effectColor = powerUpLabelEffectColor;
            }
            if (this.staminaFusionUpValueLabel != null)
            {
                this.staminaFusionUpValueLabel.color = activeColor;
            }
            if (this.staminaFusionPowerUpValueLabel != null)
            {
                this.staminaFusionPowerUpValueLabel.color = activeColor;
            }
            // staminaMaxGauge is left out of recoloring and keeps its own color in both states.
            this.staminaGauge.color = activeColor;
            if (this.staminaPowerUpGauge != null)
            {
                this.staminaPowerUpGauge.color = activeColor;
            }
            if (this.staminaFusionUpGauge != null)
            {
                this.staminaFusionUpGauge.color = activeColor;
            }
            if (this.staminaFusionPowerUpGauge != null)
            {
                this.staminaFusionPowerUpGauge.color = activeColor;
            }
        }
    }
}
