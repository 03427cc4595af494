using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// 遷移先コードと遷移先シーンの対応
	/// </summary>
	public static class TransViewDefine
	{
		/// <summary>
		/// 遷移先コードごとの遷移先シーン(ここにないコードは遷移できない)
		/// </summary>
		public static readonly Dictionary<TransViewCode, SceneNameDefine.SCENE> TransViewDictionary = new Dictionary<TransViewCode, SceneNameDefine.SCENE>
		{
			// ホーム画面
			{TransViewCode.HOME_TOP, SceneNameDefine.SCENE.MENU_HOME},
			{TransViewCode.HOME_MAIL_BOX, SceneNameDefine.SCENE.MAIN_HOME_MAILBOX_TOP},
			{TransViewCode.HOME_MISSION, SceneNameDefine.SCENE.MAIN_HOME_MISSION_TOP},
			// レース画面
			{TransViewCode.RACE_TOP, SceneNameDefine.SCENE.MAIN_RACE_TOP},
			{TransViewCode.RACE_STAGE, SceneNameDefine.SCENE.MAIN_RACE_STAGE_SELECT},
			{TransViewCode.RACE_FRIEND_MATCH_TOP, SceneNameDefine.SCENE.MAIN_RACE_TOURNAMENT_ENTRY_SELECT},
			{TransViewCode.RACE_PARTY_MATCH_TOP, SceneNameDefine.SCENE.MAIN_RACE_TOURNAMENT_ENTRY_SELECT},
			// モンスター画面
			{TransViewCode.MONSTER_TOP, SceneNameDefine.SCENE.MENU_MONSTER},
			{TransViewCode.MONSTER_TEAM_EDIT, SceneNameDefine.SCENE.MAIN_MONSTER_TEAM_EDIT},
			{TransViewCode.MONSTER_FUSION, SceneNameDefine.SCENE.MAIN_MONSTER_FUSION_TOP},
			{TransViewCode.MONSTER_EVOLUTION, SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_TOP},
			{TransViewCode.MONSTER_SELL, SceneNameDefine.SCENE.MAIN_MONSTER_BOX},
			{TransViewCode.MONSTER_EVOLUTION_ITEM, SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_GOODS},
			{TransViewCode.MONSTER_BEASTIARY, SceneNameDefine.SCENE.MAIN_MONSTER_BOX},
			// ショップ画面
			{TransViewCode.SHOP_TOP, SceneNameDefine.SCENE.MENU_SHOP},
			{TransViewCode.SHOP_CRYSTAL, SceneNameDefine.SCENE.MAIN_SHOP_BUY_BILLING_ITEM},
			{TransViewCode.SHOP_STAMINA_RECOVERY, SceneNameDefine.SCENE.MAIN_SHOP_RECOVERY_STAMINA},
			{TransViewCode.SHOP_MONSTER_BOX_EXTENSION, SceneNameDefine.SCENE.MAIN_SHOP_EXTENSION_MONSTER_BOX},
			{TransViewCode.SHOP_GOLD_EXCHANGE, SceneNameDefine.SCENE.MAIN_SHOP_EXCHANGE_GOLD},
			// ガチャ画面
			{TransViewCode.GACHA, SceneNameDefine.SCENE.MENU_GACHA},
			// フレンド画面
			{TransViewCode.FRIEND_TOP, SceneNameDefine.SCENE.MENU_FRIEND},
			{TransViewCode.FRIEND_LIST, SceneNameDefine.SCENE.MAIN_FRIEND_LIST},
			{TransViewCode.FRIEND_REQUEST_LIST, SceneNameDefine.SCENE.MAIN_FRIEND_REQUEST_LIST},
			{TransViewCode.FRIEND_INVITE, SceneNameDefine.SCENE.MAIN_FRIEND_INVITE},
			// その他画面
			{TransViewCode.OTHERS_TOP, SceneNameDefine.SCENE.MENU_OTHER},
			{TransViewCode.OTHERS_PLAYER_STATUS, SceneNameDefine.SCENE.MAIN_OTHER_RECORD},
			// 外部リンク(WEBビューは呼び出し元で開く)
			{TransViewCode.WEB_VIEW, SceneNameDefine.SCENE.WEB_SITE},
		};
	}
}
