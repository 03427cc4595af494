/*
 * Draws stamina as a slider with a number, and animates large changes over STAMINA_RECOVERY_TIME
 * using a second effect slider. Public SetStamina compares the new fraction with the stored one.
 * If the difference reaches STAMINA_RECOVERY_EFFECT_CHECK and an effect slider exists, Recovery
 * stores the target and Update steps the private SetStamina each frame until the time runs out.
 * Otherwise the private overload stores the values and draws them, but it skips drawing while an
 * animation is running.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
	/// <summary>
	/// スタミナゲージ.
	/// </summary>
	public class StaminaGauge : MonoBehaviour 
	{
		// sprite
		[SerializeField]
		private UISlider gauge;
		[SerializeField]
		private UISlider effectGauge;
		[SerializeField]
		private UILabel param;
		// スタミナ回復中 or スタミナ消費中のフラグ
		private bool isRecovery;
		// 計算誤差修正用（スタミナ回復または減少数）
		private float addValue;
		/// <summary>
		/// The last values given. During an animation staminaValue already holds the target.
		/// </summary>
		private float staminaValue;
		private float maxValue;
		// スタミナ回復起動時にスタミナ残量演出用の数値計算を行う為のパラメーター
		private float effectValue;
		/// <summary>
		/// Elapsed animation time, clamped to STAMINA_RECOVERY_TIME.
		/// </summary>
		private float recoveryTime;
		private float downRate;
		void Start()
		{
			if(effectGauge != null)
			{
				effectGauge.value = 0;
			}
		}
		
		void Update()
		{
			if(isRecovery)
			{
				recoveryTime += Time.deltaTime;
				if(recoveryTime >= RaceConstants.STAMINA_RECOVERY_TIME)
				{
					// isRecovery is cleared before the call below, so the final frame takes the
					// plain path and draws the exact target.
					recoveryTime = RaceConstants.STAMINA_RECOVERY_TIME;
					effectGauge.value = 0;
					isRecovery = false;
				}
				
				// 演出用数値計算
				float value = recoveryTime / RaceConstants.STAMINA_RECOVERY_TIME * addValue;
				// Trailing value. Going from 80 to 50 gives addValue -30; halfway, value is -15,
				// so this is 50 - (-30 + 15) = 65.
				float effectValue = staminaValue - (addValue - value);
				SetStamina(staminaValue, maxValue, downRate, true, effectValue);
			}
		}
		
		/// <summary>
		/// スタミナ描写する.
		/// </summary>
		/// <param name='stamina'>
		/// 現在のスタミナ.
		/// </param>
		/// <param name='maxValue'>
		/// 最大スタミナ.
		/// </param>
		public void SetStamina(float staminaValue, float maxValue, float downRate, bool effectCheck = false)
		{
			// effectCheckがtrueの時は演出を行う場合
			if(effectCheck && !isRecovery)
			{
				// Stored 40/100 and new 70/100 differ by 0.3 against the check threshold.
				float oldRate = this.staminaValue / this.maxValue;
				float currentRate = staminaValue / maxValue;
				// 回復演出を行うか判定
				if(Mathf.Abs(currentRate - oldRate) >= RaceConstants.STAMINA_RECOVERY_EFFECT_CHECK && effectGauge != null)
				{
					// Drawing is skipped here, and Update takes over.
					Recovery(staminaValue);
					return;
				}
			}
			
			// 演出を行わない場合
			SetStamina(staminaValue, maxValue, downRate, false, 0.0f);
		}
		
		/// <summary>
		/// スタミナ演出処理部分.
		/// </summary>
		/// <param name='staminaValue'>
		/// Stamina value.
		/// </param>
		/// <param name='maxValue'>
		/// Max value.
		/// </param>
		/// <param name='downRate'>
		/// Down rate.
		/// </param>
		/// <param name='isRecoveryEffect'>
		/// Is recovery effect.
		/// </param>
		/// <param name='effectValue'>
		/// Effect value.
		/// </param>
		private void SetStamina(float staminaValue, float maxValue, float downRate, bool isRecoveryEffect, float effectValue)
		{
			// 回復中かつ回復演出を行う場合
			if(isRecovery && isRecoveryEffect)
			{
				// 回復演出有りの場合は色と表示タイミングが変わる
				if(addValue < 0)
				{
					// 消費中
					gauge.value = staminaValue / maxValue;
					// When losing stamina, the main bar already sits at the target and the effect
					// bar shows the draining trail above it.
					effectGauge.value = effectValue / maxValue;
					effectGauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_LOSE_EFFECT_COLOR;
					// downRate is a fraction, so 0.3 colours the bar at 30% or below.
					if(gauge.value <= downRate)
					{
						// スタミナ残量が下がっていたらバーの色合いも変更する
						gauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_DOWN_COLOR;
					}
					else
					{
						gauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_NORMAL_COLOR;
					}
				}	
				else
				{
					// 回復中
					gauge.value = effectValue / maxValue;
					// When recovering, the main bar climbs with the trail and the effect bar shows
					// the target ahead of it.
					effectGauge.value = staminaValue / maxValue;
					effectGauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_RECOVERY_EFFECT_COLOR;
							
					if(gauge.value <= downRate)
					{
						// スタミナ残量が下がっていたらバーの色合いも変更する
						gauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_DOWN_COLOR;
					}
					else
					{
						gauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_NORMAL_COLOR;
					}
				}
				// スタミナパラメーター表記
				param.text = staminaValue.ToString("0");
			}
			else
			{
				// 回復演出無しの場合
				this.staminaValue = staminaValue;
				this.maxValue = maxValue;
				this.downRate = downRate;
				// 回復演出の対象にならないのにフラグだけ立つ場合があるので
				// その間のスタミナ更新は処理を行わない
				if(!isRecovery)
				{
					// Plain draw, for example 45/150 gives a bar value of 0.3.
					gauge.value = staminaValue / maxValue;
					
					if(gauge.value <= downRate)
					{
						// スタミナ残量が下がっていたらバーの色合いも変更する
						gauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_DOWN_COLOR;
					}
					else
					{
						gauge.foregroundWidget.color = RaceConstants.STAMINA_BAR_NORMAL_COLOR;
					}
					// スタミナパラメーター表記
					param.text = staminaValue.ToString("0");
				}
			}
		}

		public void Init()
		{			
			// Fills the bar and clears the effect bar. The stored values are left untouched.
			gauge.value = 1;
			
			if(effectGauge != null)
			{
				effectGauge.value = 0;
			}
		}
		
		public void Show()
		{			
			gauge.alpha = 1;
			param.enabled = true;
			
			if(effectGauge != null)
			{
				effectGauge.alpha = 1;
			}
		}
		
		public void Hide()
		{
			gauge.alpha = 0;
			param.enabled = false;
			
			if(effectGauge != null)
			{
				effectGauge.alpha = 0;
			}
		}

		/// <summary>
		/// スタミナ回復処理開始.
		/// </summary>
		/// <param name='value'>
		/// Value.
		/// </param>
		public void Recovery(float value)
		{
			// Without an effect slider nothing is stored, and no animation starts.
			if(effectGauge != null)
			{
				isRecovery = true;
				// Signed change: negative means a loss, positive a recovery.
				addValue = value - staminaValue;
				recoveryTime = 0;
				// 回復計算用演出用数値をセット
				effectValue = staminaValue;
				staminaValue = value;
			}
		}
	}
}
