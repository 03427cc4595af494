/*
 * Shows one waiting player's slot in the friend-match lobby. A valid player id shows the
 * background, the name and the first-meeting marker; otherwise the background and the marker are
 * hidden, but the name label is still written.
 */
using UnityEngine;

using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Race.StageSelect;
using Gallerex.MonsterDash.Menu.Race.TeamSelect;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Data;
using Gallerex.Coffee.Event;

namespace Gallerex.MonsterDash.Menu.Race.RaceFriendMatching
{
	/// <summary>
	/// フレンドマッチ待機プレイヤー情報クラス.
	/// </summary>
	public class FriendMatchingPlayerInfo : MonoBehaviour
	{
		/// <summary>
		/// 背景.
		/// </summary>
		[SerializeField]
		private UISprite background;
		
		/// <summary>
		/// プレイヤー名ラベル.
		/// </summary>
		[SerializeField]
		private UILabel playerNameLabel;

		/// <summary>
		/// 初戦画像.
		/// </summary>
		[SerializeField]
		private UISprite firstMatchSprite;
		
		
		/// <summary>
		/// 相手選手設定時に必要な選手Id.
		/// </summary>
		private int playerId;
		
		/// <summary>
		/// プレイヤー情報の更新.
		/// </summary>
		/// <param name="playerId">プレイヤーID</param>
		/// <param name="playerName">プレイヤー名</param>
		/// <param name="isFirstMeeting">初戦か</param>
		public void UpdatePlayerInfo(int playerId = -1, string playerName = "", bool isFirstMeeting = false)
		{
			// With NGUI encoding turned off, bracketed colour or markup codes in a player-chosen
			// name are shown as typed and are not interpreted.
			this.playerNameLabel.supportEncoding = false;
			if (Validator.isValidId(playerId))
			{
				this.background.gameObject.SetActive(true);
				this.playerNameLabel.text = playerName;
				this.firstMatchSprite.gameObject.SetActive(isFirstMeeting);
			}
			else
			{
				// The name is written on this branch too. A call with the default arguments
				// therefore replaces any name left from an earlier call with an empty string.
				this.playerNameLabel.text = playerName;
				this.firstMatchSprite.gameObject.SetActive(false);
				this.background.gameObject.SetActive(false);
			}
		}
	}
}
