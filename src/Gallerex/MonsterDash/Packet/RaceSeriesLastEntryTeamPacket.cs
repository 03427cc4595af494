/*
 * Carries the players' team entity list after a series ends; its hook is empty and does not visit
 * the list.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ終了後に参加したプレイヤーのモンスターとチーム情報を返す
	 * 図鑑未公開モンスターのチェック用
	 * レースシリーズ終了後の遷移先で使用
	 */
	public class RaceSeriesLastEntryTeamPacket: ApiPacket
	{
		/*
		 * PlayerMonsterTeamEntity
		 * マルチのリレー枠対応
		 */
		public List<PlayerMonsterTeamEntity> monsterTeamEntityList {get; set;}

		public override void OnDeserialized(){}
	}
}
