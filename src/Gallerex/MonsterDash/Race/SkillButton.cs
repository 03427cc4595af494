/*
 * Shows one action skill as a button: cooldown number and gauge, ready icon and blocked overlay,
 * with the button enabled only when the skill can be used. Start hides the parts. Init binds the
 * RaceManager skill delegate and the user player, and SetSkill assigns the skill, picks its
 * sprites and resets the gauge. Update drives updateGauge and then updateIcon during Introduction
 * and Running, unless the race is paused; SetActive and resetGauge also call updateIcon. Init and
 * SetSkill must come before Update, which reads both actionSkill and player.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
	/// <summary>
	/// スキル画面制御.
	/// </summary>
	public class SkillButton : MonoBehaviour
	{
		/// <summary>
		/// The effect code is appended in three digits, so code 7 gives "skill007".
		/// </summary>
		private const string SKILL_SPRITE_NAME = "skill";
		
		// 発動状態
		[SerializeField]
		private UISprite refrainIconSprite;			// 使用不可ステータス
		[SerializeField]
		private UISprite runnerIconSprite;			// 走者ステータス
		[SerializeField]
		private UIButton button;					// ボタン
		[SerializeField]
		private UISprite okSprite;					// 決定ステータス
		[SerializeField]
		private UILabel countParam;					// 数値
		[SerializeField]
		private UISprite countGaugeSprite;			// 数値 ゲージ量
		[SerializeField]
		private GameObject countGaugeObject;		// 数値 ゲージ枠
		[SerializeField]
		private UISprite notSkillIconSprite;		// 発動だめ
		
		[SerializeField]
		private UILabel notSkillCountParam;			// 発動だめ時数値
		
		[SerializeField]
		private ParticleSystem chageEffect;			// 解除エフェクト
		
		private Player player;						// プレイヤー
		private int indexDragUI = -1;				// ドラッグUI index
		
		private float oldtime;						// 最終更新時間
		/// <summary>
		/// Replaced in Start by the sprite's own alpha. The blocked state multiplies it by
		/// NOT_SKILL_ALPHA.
		/// </summary>
		private float countGaugeBaseAlpha = 0.66f;	// ゲージ最大Alpha
		/// <summary>
		/// Set once the cooldown finishes. It is cleared in updateIcon if the cooldown is above
		/// zero again, and in resetGauge.
		/// </summary>
		private bool chage;							// テクニック解除
		/// <summary>
		/// Makes the ready sound and particle effect play once per charge.
		/// </summary>
		private bool chageSe;						// テクニック解除音声
		/// <summary>
		/// Set by SetActive. When false, the button stays disabled.
		/// </summary>
		private bool active;						// 有効にするか
		
		private RaceManager.UseMonsterSkill useMonsterSkill;
		private RaceManager raceManager;
		private ActionSkill actionSkill;	// アクションスキル
		private readonly float NOT_SKILL_ALPHA = 0.6f;	// α値
		
		// start
		private void Start()
		{
			raceManager = RaceManager.Instance;
			
			// 初期化
			refrainIconSprite.enabled = false;
			runnerIconSprite.enabled = false;
			countParam.enabled = false;
			okSprite.enabled = false;
			button.isEnabled = false;
			countGaugeBaseAlpha = countGaugeSprite.alpha;
		}
		
		// update
		private void Update()
		{
			if(!raceManager.Paused)
			{
				switch(raceManager.Status)
				{
					case RaceManager.RaceStatus.Running:
					// With start false, a ready skill can enable the button.
					updateGauge(false);				// ゲージ数値更新
					break;
					
					case RaceManager.RaceStatus.Introduction:
					// With start true, the icon shows readiness but the button stays disabled.
					updateGauge(true);				// ゲージ数値更新
					break;
				}
			}
		}
		
		/// <summary>
		/// ゲージステータス更新.
		/// </summary>
		/// <param name='start'>
		/// Start.
		/// </param>
		private void updateGauge(bool start)
		{
			if(actionSkill.IsCoolDownFinished)
			{
				chage = true;
			}
			else
			{
				// The number is rounded up, so 2.1 shows "3". With a maximum of 10, fillAmount is
				// 0.21, and the gauge shrinks as the cooldown runs down.
				countParam.text = string.Format("{0:D}", Mathf.CeilToInt(actionSkill.CoolTime));
				countGaugeSprite.fillAmount = actionSkill.CoolTime / actionSkill.MaxCoolDownTime;
			}
			
			updateIcon(start);
		}
		
		/// <summary>
		/// アイコン状態更新.
		/// </summary>
		/// <param name='start'>
		/// スタートの時.
		/// </param>
		private void updateIcon(bool start)
		{
			bool flag = active;
			
			if(chage)
			{
				// 開放状態の時
				if(actionSkill.CoolTime > 0)
				{
					// A restarted cooldown drops the ready state.
					chage = false;
				}
				else if(!actionSkill.GetUseRankUpSpeedUp(player.Rank))
				{
					// クールタイム短縮ランクの条件を満たしてない時はisEnabledをfalseにする
					if(flag)
					{
						flag = false;
					}
				}
			}
			
			SkillEffect effect = player.Runner.skillEffect;
			
			// The blocked overlay shows only when the skill is otherwise usable. Its count is the
			// truncated SkillBlockedCount plus one, so 1.4 shows "2".
			if(effect.IsSkillBlocked && flag)
			{
				notSkillIconSprite.enabled = true;
				
				if(notSkillCountParam != null)
				{
					notSkillCountParam.enabled = true;
					notSkillCountParam.text = string.Format("{0:D}", (int)effect.SkillBlockedCount + 1);
				}
				
				refrainIconSprite.alpha = NOT_SKILL_ALPHA;
				okSprite.alpha = NOT_SKILL_ALPHA;
				countParam.alpha = NOT_SKILL_ALPHA;
				countGaugeSprite.alpha = countGaugeBaseAlpha * NOT_SKILL_ALPHA;
			}
			else
			{
				notSkillIconSprite.enabled = false;
				
				if(notSkillCountParam != null)
				{
					notSkillCountParam.enabled = false;
				}
				
				refrainIconSprite.alpha = 1.0f;
				okSprite.alpha = 1.0f;
				countParam.alpha = 1.0f;
				countGaugeSprite.alpha = countGaugeBaseAlpha * 1.0f;
			}
			
			// Only this branch with chage set and no block enables the button. The other branch
			// always disables it, showing okSprite when charged and the gauge otherwise.
			if(flag && !start)
			{
				// 開放状態の時
				if(chage)
				{
					if(!chageSe)
					{
						chageSe = true;
						SoundManager.Instance.PlaySe("se19", false, 1f);
						chageEffect.Play();
					}
					
					countParam.enabled = false;
					countGaugeObject.SetActive(false);
					
					if(effect.IsSkillBlocked)
					{
						refrainIconSprite.enabled = true;
						okSprite.enabled = true;
						runnerIconSprite.enabled = false;
						button.isEnabled = false;
					}
					else
					{
						refrainIconSprite.enabled = false;
						okSprite.enabled = false;
						runnerIconSprite.enabled = true;
						button.isEnabled = true;
					}
				}
				else
				{
					refrainIconSprite.enabled = true;
					runnerIconSprite.enabled = false;
					countParam.enabled = true;
					countGaugeObject.SetActive(true);
					okSprite.enabled = false;
					button.isEnabled = false;
					refrainIconSprite.alpha = NOT_SKILL_ALPHA;
				}
			}
			else
			{
				refrainIconSprite.enabled = true;
				runnerIconSprite.enabled = false;
				
				if(chage)
				{
					if(!chageSe)
					{
						chageSe = true;
						SoundManager.Instance.PlaySe("se19", false, 1f);
						chageEffect.Play();
					}
					
					countParam.enabled = false;
					countGaugeObject.SetActive(false);
					okSprite.enabled = true;
					button.isEnabled = false;
				}
				else
				{
					countParam.enabled = true;
					countGaugeObject.SetActive(true);
					okSprite.enabled = false;
					button.isEnabled = false;
					refrainIconSprite.alpha = NOT_SKILL_ALPHA;
				}
			}
		}
		
		/// <summary>
		/// データ初期化.
		/// </summary>
		public void Init(int indexUI)
		{
			// The delegate and the player are bound once. indexDragUI and chageSe are refreshed on
			// every call.
			if(useMonsterSkill == null)
			{
				useMonsterSkill = new RaceManager.UseMonsterSkill(raceManager.OnSkillButtonClick);
			}
			
			if(player == null)
			{
				player = raceManager.GetUserPlayer();
			}
			
			indexDragUI = indexUI;
			chageSe = false;
		}
		
		/// <summary>
		/// スキルセット.
		/// </summary>
		/// <param name='skill'>
		/// スキル.
		/// </param>
		public void SetSkill(ActionSkill skill)
		{
			actionSkill = skill;
			int code = (int)skill.Packet.actionSkillEffectTypeCode;
			
			string spName = SKILL_SPRITE_NAME + code.ToString("000");
			
			refrainIconSprite.spriteName = spName;
			runnerIconSprite.spriteName = spName;
			
			resetGauge();
		}
		
		/// <summary>
		/// スキル表示切り替え.
		/// </summary>
		/// <param name='active'>
		/// 表示.
		/// </param>
		public void SetActive(bool active)
		{
			this.active = active;
			
			// Pre-race and Finished pass start as true, so the button stays disabled. Unlisted
			// statuses leave the icons as they are.
			switch(raceManager.Status)
			{
				case RaceManager.RaceStatus.Running:
					updateIcon(false);
					break;
				
				case RaceManager.RaceStatus.Introduction:
				case RaceManager.RaceStatus.MoveStartLine:
					updateIcon(true);
					break;
					
				case RaceManager.RaceStatus.Finished:
					updateIcon(true);
					break;
			}
		}
		
		// スキル発動
		public void UseSkill()
		{
			// player stays null until Init has run.
			if(player == null)
			{
				LogUtil.Log(this.name, "playerRunner == null");
				return;
			}
			
			if(useMonsterSkill != null)
			{
				SoundManager.Instance.PlaySe("se00", false, 1f);

				Monster monster = player.Monsters[indexDragUI];
				// The delegate receives the player, and the reset right after disables the button
				// at once.
				useMonsterSkill(player);
				resetGauge();
			}
		}
		
		/// <summary>
		/// ゲージ数値初期化.
		/// </summary>
		private void resetGauge()
		{
			chageSe = false;
			chage = false;
			button.isEnabled = false;
			okSprite.enabled = false;
			countParam.enabled = true;
			// Here the value is truncated, while updateGauge rounds it up.
			countParam.text = string.Format("{0:D}", (int)actionSkill.CoolTime);
			// The gauge stays empty until the next updateGauge.
			countGaugeSprite.fillAmount = 0.0f;
			countGaugeObject.SetActive(true);
			updateIcon(false);
		}
	}
}
