/*
 * Shows the finished season's number, honor points and rank badge from MenuUIInfo.SeasonResult,
 * then continues to the login bonus or the menu. OnGoNextScene consumes the first-login flag, so
 * the bonus screen is chosen only once.
 */
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Login.SeasonResult
{
	/// <summary>
	/// シーズン結果画面UIマネージャー
	/// </summary>
	public class SeasonResultUIManager : BaseUIManager
	{
		//----- Fields
		// シーズン数
		[SerializeField]
		UILabel seasonLabel;
		// 名誉ポイント
		[SerializeField]
		UILabel honorPointLabel;
		// ボーナス名誉ポイント
		[SerializeField]
		UILabel bonusHonorPointLabel;
		// 階級
		[SerializeField]
		UISprite subRankSprite;

		//----- Methods
		void OnInitialize ()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();

			// 遷移後のシーン名を記録しておく
			menuUIInfo.NowScene = SceneNameDefine.SCENE.SEASON_RESULT;

			SeasonResultPacket seasonResult = menuUIInfo.SeasonResult;
			seasonLabel.text = seasonResult.season.ToString ();
			honorPointLabel.text = MenuUtil.GetReadableNumberText (seasonResult.honorPoint);
			bonusHonorPointLabel.text = MenuUtil.GetReadableNumberText (seasonResult.bonusHonorPoint);
			// Rank code 7 gives the sprite rank_badge07 and code 12 gives rank_badge12, because D2
			// pads to two digits.
			subRankSprite.spriteName = "rank_badge" + string.Format ("{0:D2}", (int)seasonResult.playerSubRankCode);
		}

		/// <summary>
		/// 次へ(タップまたは表示時間の経過で): 本日初ログインならログインボーナスへ、それ以外はメニューへ
		/// </summary>
		public void OnGoNextScene ()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();
			if (menuUIInfo.PlayerLoginBonus.isFirstLoginInDay) {
				// Clearing the flag before switching means a later call goes to Menu.
				menuUIInfo.PlayerLoginBonus.isFirstLoginInDay = false;
				SetMainRootFsmString ("NextSceneName", "LoginBonus");
			} else {
				SetMainRootFsmString ("NextSceneName", "Menu");
			}
			SetMainRootFsmEvent ("DO_SCENE_SWITCH");
		}
	}
}
