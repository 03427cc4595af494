// Stand-in for Google Play game services: sign-in always fails, achievements do nothing.
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Manager
{
	/// <summary>
	/// Google Play ゲームサービス。このビルドにはサービスがないので、サインインはいつも失敗する
	/// </summary>
	public class GpgsManager : Singleton<GpgsManager>
	{
		/// <summary>
		/// サインイン済みか
		/// </summary>
		public bool IsAuthenticate()
		{
			// Always false, so callers never see a signed-in state.
			return false;
		}

		/// <summary>
		/// サインインする。結果(いつも失敗)をcallbackに渡す
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			if (callback != null) {
				// The callback runs synchronously, before Authenticate returns. A null callback is
				// skipped.
				callback(false);
			}
		}

		/// <summary>
		/// 実績画面を開く(サインインしていないので何もしない)
		/// </summary>
		public void ShowAchievements()
		{
		}

		/// <summary>
		/// ミッションの達成を実績に送る(サインインしていないので何もしない)
		/// </summary>
		public void PostAchievement(List<PlayerMissionPacket> playerMissionList, List<MissionSchedulePacket> missionScheduleList)
		{
		}
	}
}
