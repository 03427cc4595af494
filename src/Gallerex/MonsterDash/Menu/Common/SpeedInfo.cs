/*
 * Draws a monster's speed as a number label plus layered gauge sprites, with the power-up and
 * fusion bonuses stacked on top of the base value. Initialize stores the values and uses the
 * monster master data to derive the highest possible speed and to clamp the power-up. Update then
 * recomputes every label and gauge width from those fields each frame. Because the class runs in
 * edit mode and the values are serialized, Update also previews Inspector values in the editor. A
 * one-shot scale tween plays after Initialize requests it, and SetColorActive switches the block
 * between active and dimmed colors.
 */
using UnityEngine;

using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// 速さの情報を表示する.
    /// </summary>
    [ExecuteInEditMode]
    public class SpeedInfo : MonoBehaviour
    {
        /// <summary>
        /// 速さタイトル
        /// </summary>
        [SerializeField]
        private UISprite speedTitle;

        /// <summary>
        /// 速さゲージ
        /// </summary>
        [SerializeField]
        private UISprite speedGauge;

        /// <summary>
        /// 速さ強化付与ゲージ
        /// </summary>
        [SerializeField]
        private UISprite speedFusionUpGauge;

        /// <summary>
        /// 速さ強化ゲージ
        /// </summary>
        [SerializeField]
        private UISprite speedPowerUpGauge;

        /// <summary>
        /// 速さ強化付与強化ゲージ
        /// </summary>
        [SerializeField]
        private UISprite speedFusionPowerUpGauge;

        /// <summary>
        /// 速さ最大ゲージ
        /// </summary>
        [SerializeField]
        private UISprite speedMaxGauge;

        /// <summary>
        /// 速さ値
        /// </summary>
        [SerializeField]
        private UILabel speedValueLabel;

        /// <summary>
        /// 速さ強化値
        /// </summary>
        [SerializeField]
        private UILabel speedPowerUpValueLabel;

        /// <summary>
        /// 速さ付与値
        /// </summary>
        [SerializeField]
        private UILabel speedFusionUpValueLabel;

        /// <summary>
        /// 速さ付与強化値
        /// </summary>
        [SerializeField]
        private UILabel speedFusionPowerUpValueLabel;

        /// <summary>
        /// 強化値アクティブ時色
        /// </summary>
        [SerializeField]
        private Color speedPowerUpLabelActiveColor = Color.white;

        /// <summary>
        /// 強化値効果アクティブ時色
        /// </summary>
        [SerializeField]
        private Color speedPowerUpLabelEffectActiveColor = Color.black;

        /// <summary>
        /// 強化値非アクティブ時色
        /// </summary>
        [SerializeField]
        private Color speedPowerUpLabelInactiveColor = MenuConstants.HELPER_INFO_INACTIVE_COLOR;

        /// <summary>
        /// 強化値効果非アクティブ時色
        /// </summary>
        [SerializeField]
        private Color speedPowerUpLabelEffectInactiveColor = Color.black;
        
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
        private float maxValue = 1300;

        /// <summary>
        /// モンスターID
        /// </summary>
        private int monsterId = 0;

        /// <summary>
        /// 速さ
        /// </summary>
        [SerializeField]
        private float speed = 0;

        /// <summary>
        /// 速さ強化
        /// </summary>
        [SerializeField]
        private float speedPowerUp = 0;

        /// <summary>
        /// 速さ強化上限
        /// </summary>
        private float speedPowerUpLimit = 0;

        /// <summary>
        /// スピード最大値
        /// </summary>
        [SerializeField]
        private float speedMax = 0;

        /// <summary>
        /// アニメーション実行フラグ
        /// </summary>
        private bool isPlayAnimation = false;

        /// <summary>
        /// 速さ付与
        /// </summary>
        [SerializeField]
        private float speedFusionUp = 0;

        /// <summary>
        /// 速さ付与強化
        /// </summary>
        [SerializeField]
        private float speedFusionPowerUp = 0;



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
            // 速さ値 > 0
            if (this.speed > 0)
            {
                // 速さが0でない
                this.speedValueLabel.text = string.Format("{0:D}", (int)speed);

                // Each gauge width is minGaugeSize plus the value's share of maxValue, scaled onto
                // the span between the min and max sizes; with the defaults (64, 300, 1300), speed
                // 650 gives 650/1300*236 = 118, so the width is 182. Nothing clamps that share, so
                // values above maxValue draw wider than maxGaugeSize.
                float speedGaugeVal;
                // 速さ強化ゲージのあるなし
                if (this.speedPowerUpGauge != null)
                {
                    // With a separate power-up gauge, the base gauge shows speed alone and the
                    // power-up layer shows the increase above it.
                    speedGaugeVal = this.speed / maxValue * gaugeWidth;
                }
                else
                {
                    // Without that gauge, the power-up is folded into the base gauge; the int
                    // casts drop fractions before adding, and dividing by the float maxValue keeps
                    // the share fractional.
                    speedGaugeVal = ((int)this.speed + (int)this.speedPowerUp) / maxValue * gaugeWidth;
                }
                // ゲージの横幅を変更
                speedGauge.width = (int)this.minGaugeSize + (int)speedGaugeVal;
            }
            else
            {
                // 速さが0
                speedValueLabel.text = string.Empty;
                // Zero or negative speed hides the gauge completely instead of drawing the minimum
                // size, and the layers that copy this width in their else branches disappear with
                // it.
                speedGauge.width = 0;
            }


            //--------------------
            // 強化ゲージ
            //--------------------
            // 速さ強化ゲージにコンポーネントあり
            if (this.speedPowerUpGauge != null)
            {
                // 速さ強化値 > 0
                if (this.speedPowerUp > 0)
                {
                    // This layer spans speed plus power-up: speed 650 and power-up 130 give
                    // 780/1300*236 = 141.6, truncated to 141, so the width is 205, 23 wider than
                    // the base 182.
                    float speedPowerUpGaugeVal = ((int)this.speed + (int)this.speedPowerUp) / maxValue * gaugeWidth;

                    // ゲージの横幅を変更
                    speedPowerUpGauge.width = (int)this.minGaugeSize + (int)speedPowerUpGaugeVal;
                }
                else
                {
                    // With no power-up, this layer matches the base width, so none of it shows
                    // past the base gauge.
                    speedPowerUpGauge.width = speedGauge.width;
                }
            }

            // 速さ強化値ラベルにコンポーネントあり
            if (this.speedPowerUpValueLabel != null)
            {
                // 速さ強化値 > 0
                if (this.speedPowerUp > 0)
                {
                    // The cast truncates, so a power-up of 25.7 shows as "+25".
                    this.speedPowerUpValueLabel.text = "+" + string.Format("{0:D}", (int)this.speedPowerUp);
                }
                else
                {
                    this.speedPowerUpValueLabel.text = string.Empty;
                }
            }

            // 速さ付与ゲージにコンポーネントあり && 速さ付与値ラベルにコンポーネントあり
            if (this.speedFusionUpGauge != null && this.speedFusionUpValueLabel != null)
            {
                // The fusion layer is updated only when both its gauge and its label are assigned;
                // if only one of them is set, neither is touched.
                if (this.speedFusionUp > 0)
                {
                    this.speedFusionUpValueLabel.text = "+" + string.Format("{0:D}", (int)this.speedFusionUp);
                    // This layer stacks on the power-up: adding a fusion value of 65 to the
                    // example gives 845/1300*236 = 153.4, so the width is 64+153 = 217.
                    float speedFusionUpGaugeVal = ((int)this.speed + (int)this.speedPowerUp + (int)this.speedFusionUp) / maxValue * gaugeWidth;

                    // ゲージの横幅を変更
                    speedFusionUpGauge.width = (int)this.minGaugeSize + (int)speedFusionUpGaugeVal;
                }
                else
                {
                    this.speedFusionUpValueLabel.text = string.Empty;
                    // With no fusion bonus, this layer collapses to the base gauge width, not to
                    // the power-up layer, even when a power-up is showing.
                    speedFusionUpGauge.width = speedGauge.width;
                }
            }

            // 速さ付与強化ゲージにコンポーネントあり && 速さ付与強化値ラベルにコンポーネントあり
            if (this.speedFusionPowerUpGauge != null && this.speedFusionPowerUpValueLabel != null)
            {
                if (this.speedFusionPowerUp > 0)
                {
                    this.speedFusionPowerUpValueLabel.text = "+" + string.Format("{0:D}", (int)this.speedFusionPowerUp);
                    // The outermost layer draws speed plus all three bonuses, which is the full
                    // stacked total; with no fusion power-up it collapses onto the base width,
                    // like the fusion layer does.
                    float speedFusionPowerUpGaugeVal = ((int)this.speed + (int)this.speedPowerUp + (int)this.speedFusionUp + (int)this.speedFusionPowerUp) / maxValue * gaugeWidth;

                    // ゲージの横幅を変更
                    speedFusionPowerUpGauge.width = (int)this.minGaugeSize + (int)speedFusionPowerUpGaugeVal;
                }
                else
                {
                    this.speedFusionPowerUpValueLabel.text = string.Empty;
                    speedFusionPowerUpGauge.width = speedGauge.width;
                }
            }



            //--------------------
            // 最大ゲージ
            //--------------------

            if (this.speedMaxGauge != null)
            {
                // 速さ最大値 > 0
                if (this.speedMax > 0)
                {
                    // This marker shows the ceiling computed in Initialize: top-level speed 1000
                    // plus a limit of 100 gives 1100/1300*236 = 199.7, so the width is 64+199 =
                    // 263.
                    float speedMaxGaugeVal = this.speedMax / maxValue * gaugeWidth;

                    // ゲージの横幅を変更
                    speedMaxGauge.width = (int)this.minGaugeSize + (int)speedMaxGaugeVal;
                }
                else
                {
                    // When speedMax is not positive, for instance when no master entry was found
                    // and it still holds its initial 0, the marker matches the base gauge.
                    speedMaxGauge.width = speedGauge.width;
                }
            }

            // The one-shot animation runs in the same frame after the widths are set, and it
            // restarts the TweenScale on each gauge's own GameObject; unassigned gauges and gauges
            // without a tween are skipped.
            if (this.isPlayAnimation)
            {
                if (this.speedGauge != null)
                {
                    TweenScale speedGaugeTween = this.speedGauge.gameObject.GetComponent<TweenScale>();
                    if (speedGaugeTween != null)
                    {
                        speedGaugeTween.enabled = true;
                        // ResetToBeginning before PlayForward restarts the tween from its start
                        // values even if an earlier run has finished.
                        speedGaugeTween.ResetToBeginning();
                        speedGaugeTween.PlayForward();
                    }
                }

                if (this.speedPowerUpGauge != null)
                {
                    TweenScale speedPowerUpGaugeTween = this.speedPowerUpGauge.gameObject.GetComponent<TweenScale>();
                    if (speedPowerUpGaugeTween != null)
                    {
                        speedPowerUpGaugeTween.enabled = true;
                        speedPowerUpGaugeTween.ResetToBeginning();
                        speedPowerUpGaugeTween.PlayForward();
                    }
                }

                if (this.speedFusionUpGauge != null)
                {
                    TweenScale speedFusionUpGaugeTween = this.speedFusionUpGauge.gameObject.GetComponent<TweenScale>();
                    if (speedFusionUpGaugeTween != null)
                    {
                        speedFusionUpGaugeTween.enabled = true;
                        speedFusionUpGaugeTween.ResetToBeginning();
                        speedFusionUpGaugeTween.PlayForward();
                    }
                }

                if (this.speedFusionPowerUpGauge != null)
                {
                    TweenScale speedFusionPowerUpGaugeTween = this.speedFusionPowerUpGauge.gameObject.GetComponent<TweenScale>();
                    if (speedFusionPowerUpGaugeTween != null)
                    {
                        speedFusionPowerUpGaugeTween.enabled = true;
                        speedFusionPowerUpGaugeTween.ResetToBeginning();
                        speedFusionPowerUpGaugeTween.PlayForward();
                    }
                }

                // Clearing the flag stops the tweens from restarting every frame; only another
                // Initialize call with isPlayAnimation true replays them.
                this.isPlayAnimation = false;
            }
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="monsterId">モンスターID.</param>
        /// <param name="speed">速さ値.</param>
        /// <param name="speedPowerUp">速さ強化値.</param>
        /// <param name="isPlayAnimation">アニメーションが実行されるのか判定フラグ</param>
        /// <param name="speedFusionUp">キャラ合成用速さ成長値。</param>
        /// <param name="speedFusionPowerUp">キャラ合成用速さ強化値。</param>
        public void Initialize(int monsterId, float speed, float speedPowerUp, bool isPlayAnimation = false, float speedFusionUp = 0f, float speedFusionPowerUp = 0f)
        {
            Debug.Log("SpeedInfo.Initialize() : monsterId [" + monsterId + "], speed [" + speed + "], speedPowerUp [" + speedPowerUp + "], speedFusionUp [" + speedFusionUp + "], speedFusionPowerUp [" + speedFusionPowerUp + "]");

            // The stored values are drawn only by Update; this method does not touch the sprites
            // or labels directly.
            this.monsterId = monsterId;
            this.speed = speed;
            this.speedPowerUp = speedPowerUp;
            this.isPlayAnimation = isPlayAnimation;
            this.speedFusionUp = speedFusionUp;
            this.speedFusionPowerUp = speedFusionPowerUp;


            // マスタデータ取得
            System.Collections.Generic.Dictionary<int, MonsterMasterPacket> monsterMasterDic = MasterDataContainer.GetInstance().MonsterMasterDictionary;
            // If the master dictionary is null or has no entry for this monster, speedPowerUpLimit
            // and speedMax keep their earlier values and the power-up is not clamped.
            if (monsterMasterDic != null)
            {
                if (monsterMasterDic.ContainsKey(monsterId))
                {
                    MonsterMasterPacket monsterMasterPacket = monsterMasterDic[monsterId];

                    // 最大値を算出する
                    int maxLevel = monsterMasterPacket.speedEachLevelList.Count;
                    this.speedPowerUpLimit = monsterMasterPacket.speedPowerUpLimit;
                    // The ceiling is the last entry of speedEachLevelList plus the power-up limit,
                    // so the list must hold at least one entry; e.g. a last level of 1000 and a
                    // limit of 100 give 1100.
                    this.speedMax = monsterMasterPacket.speedEachLevelList[maxLevel - 1] + this.speedPowerUpLimit;

                    // Only the power-up is clamped to the master limit, e.g. 150 against a limit
                    // of 100 becomes 100; the fusion values pass through unchanged.
                    if (this.speedPowerUp > this.speedPowerUpLimit)
                    {
                        this.speedPowerUp = this.speedPowerUpLimit;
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

            // The active state uses white for the title, the value label, the fusion labels and
            // the gauges, while the power-up label takes its serialized colors for both its text
            // and its outline effect.
            if(isActive == true)
            {
                activeColor = Color.white;
                powerUpLabelColor = this.speedPowerUpLabelActiveColor;
                powerUpLabelEffectColor = this.speedPowerUpLabelEffectActiveColor;
            }
            else
            {
                // The dimmed state uses the shared inactive menu color for everything except the
                // power-up label, which takes its own serialized inactive colors.
                activeColor = MenuConstants.HELPER_INFO_INACTIVE_COLOR;
                powerUpLabelColor = this.speedPowerUpLabelInactiveColor;
                powerUpLabelEffectColor = this.speedPowerUpLabelEffectInactiveColor;
            }

            // The title, the value label and the base gauge are recolored without null checks, so
            // they must be assigned in the Inspector; the optional parts are checked first.
            this.speedTitle.color = activeColor;
            this.speedValueLabel.color = activeColor;
            if (this.speedPowerUpValueLabel != null)
            {
                this.speedPowerUpValueLabel.color = powerUpLabelColor;
                this.speedPowerUpValueLabel.effectColor = powerUpLabelEffectColor;
            }
            if (this.speedFusionUpValueLabel != null)
            {
                this.speedFusionUpValueLabel.color = activeColor;
            }
            if (this.speedFusionPowerUpValueLabel != null)
            {
                this.speedFusionPowerUpValueLabel.color = activeColor;
            }
            // speedMaxGauge is not recolored here and keeps its own color in both states.
            this.speedGauge.color = activeColor;
            if (this.speedPowerUpGauge != null)
            {
                this.speedPowerUpGauge.color = activeColor;
            }
            if (this.speedFusionUpGauge != null)
            {
                this.speedFusionUpGauge.color = activeColor;
            }
            if (this.speedFusionPowerUpGauge != null)
            {
                this.speedFusionPowerUpGauge.color = activeColor;
            }
        }
    }
}
