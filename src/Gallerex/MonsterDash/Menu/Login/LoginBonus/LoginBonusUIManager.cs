/*
 * Shows the day's login bonus from MenuUIInfo.PlayerLoginBonus and then moves on to the menu.
 * OnInitialize fills the labels once, and OnGoNextScene fires the scene switch.
 */
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Login.LoginBonus
{
	/// <summary>
	/// ログインボーナス画面UIマネージャー
	/// </summary>
	public class LoginBonusUIManager : BaseUIManager
	{
		//----- Fields
		// ログインボーナス名
		[SerializeField]
		UILabel loginBonusNameLabel;
		// ログインボーナス説明
		[SerializeField]
		UILabel loginBonusTextLabel;
		// ログイン日数
		[SerializeField]
		UILabel loginBonusDayLabel;
		// 連続ログイン日数
		[SerializeField]
		UILabel straightLoginBonusDayLabel;
		// 報酬
		[SerializeField]
		UILabel rewardItemNameLabel;

		//----- Methods
		void OnInitialize ()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();

			// 遷移後のシーン名を記録しておく(ホームでお知らせを表示する)
			menuUIInfo.NowScene = SceneNameDefine.SCENE.LOGIN_BONUS;

			// Assumes PlayerLoginBonus and its detail are set before this screen loads.
			PlayerLoginBonusDetailPacket loginBonus = menuUIInfo.PlayerLoginBonus.playerLoginBonusDetailPacket;
			loginBonusNameLabel.text = loginBonus.loginBonusName;
			loginBonusTextLabel.text = loginBonus.loginBonusText;
			loginBonusDayLabel.text = loginBonus.loginBonusDay.ToString ();
			straightLoginBonusDayLabel.text = loginBonus.straightLoginBonusDay.ToString ();
			// Reward names are joined one per line, so two names become two lines and an empty
			// list leaves the label blank.
			rewardItemNameLabel.text = string.Join ("\n", loginBonus.rewardItemNameList);
		}

		/// <summary>
		/// 次へ(タップまたは表示時間の経過で): メニューへ
		/// </summary>
		public void OnGoNextScene ()
		{
			SetMainRootFsmString ("NextSceneName", "Menu");
			SetMainRootFsmEvent ("DO_SCENE_SWITCH");
		}
	}
}
