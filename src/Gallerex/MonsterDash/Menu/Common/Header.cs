/*
 * Sets up the menu header and sets its title for each menu scene. Awake hides the switch button,
 * gives the title area the same notification object that this class forwards taps to, and sends
 * DO_OBJECT_MOVE_IN to the header's PlayMaker FSM. SetTitleArea reads the current scene from the
 * MenuUIInfo singleton and builds a localized title, sometimes with a mode or state in
 * parentheses. It also picks a switch-button kind and, unless that kind is NONE, shows and
 * initializes the button. Awake must run first, because it wires the title area and hides the
 * button that SetTitleArea may then show.
 */
using UnityEngine;

using Gallerex.Sdk.Util;
using Gallerex.Sdk.Debug;
using Gallerex.Sdk.Exception;
using Gallerex.Sdk.NguiWrap;
using Gallerex.Sdk.NguiEx;
using Gallerex.Sdk.NguiEx.Twn;

using Gallerex.MonsterDash.Menu.Common.Accessor;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// ヘッダークラス
	/// </summary>
	public class Header : MonoBehaviour
	{
//---------------- インスペクタ用変数 ---------------------//
		[SerializeField]
		private PlayMakerFSM			headerFsm;
		/// <summary>
		/// Title label area; it gets the notification object in Awake and is initialized with a
		/// title by each case of SetTitleArea.
		/// </summary>
		[SerializeField]
		private TitleArea				titleArea;
		/// <summary>
		/// Object that receives switch-button taps by message; it is also handed to the title area,
		/// so both share one receiver.
		/// </summary>
		[SerializeField]
		private GameObject				notifyObj;
		/// <summary>
		/// Must carry a SwitchButton component, because SetTitleArea calls
		/// GetComponent&lt;SwitchButton&gt;() on it and uses the result without a null check.
		/// </summary>
		[SerializeField]
		private GameObject				switchBtnObj;

//---------------- プロパティ ---------------------//
		public TitleArea TitleArea
		{
			// Read-only, so other code can call into the title area but cannot swap it for another
			// instance.
			get{ return this.titleArea;}
		}

		/// <summary>
		/// Runs before SetTitleArea can be useful, since it wires the title area and resets the
		/// button that SetTitleArea may later show.
		/// </summary>
		void Awake ()
		{
			// Hidden by default, so only scenes whose case in SetTitleArea picks a switch-button
			// kind will show it.
			this.switchBtnObj.SetActive( false ); // スイッチボタンを非表示に
			this.titleArea.notifyObj = this.notifyObj;
			// The event is matched by name, so this string must equal an event defined on the
			// header FSM.
			this.headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
		}

		void Start ()
		{

		}

		void Update ()
		{
	
		}

		/// <summary>
		/// Public handler for switch-button taps; it only relays the tap to the notification
		/// object.
		/// </summary>
		public void OnTapSwitchBtn()
		{
			// With no receiver set, the tap is dropped instead of calling SendMessage on a null
			// reference.
			if ( this.notifyObj != null )
			{
				// Unity's SendMessage calls OnTapSwitchBtn on every MonoBehaviour of that
				// GameObject; by default it logs an error if none of them has the method.
				this.notifyObj.SendMessage("OnTapSwitchBtn");
			}
		}

		/// <summary>
		/// タイトルエリアをシーンに合わせて初期化する
		/// </summary>
		public void SetTitleArea()
		{
			// Every branch below depends on the scene and state this singleton holds when the call
			// is made, so call it after those values are set.
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

			string titleText = string.Empty;
			// Stays NONE unless a case assigns it; NONE leaves the switch button as it is.
			SwitchButton.SWITCH_BUTTON_KIND switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.NONE;
			switch( menuUIInfo.NowScene )
			{
			// 受取BOX
			case SceneNameDefine.SCENE.MAIN_HOME_MAILBOX_TOP:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Home_MailBox" ), true );
				break;
			// ミッション・トップ
			case SceneNameDefine.SCENE.MAIN_HOME_MISSION_TOP:
				// If MissionReceiveKind is neither NOT_RECEIVING nor RECEIVED, titleText keeps its
				// initial string.Empty.
				switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.MISSION;
				// ミッション受取状態を取得する
				if( menuUIInfo.MissionReceiveKind == MenuUIInfo.MISSION_RECEIVE_KIND.NOT_RECEIVING ) // 未受け取り
				{
					titleText = ExLocalization.Get( "Menu_Home_Mission") + "(" + ExLocalization.Get("Menu_Home_MissionSwitchBtn_NotReceiving") + ")";
				}
				else if( menuUIInfo.MissionReceiveKind == MenuUIInfo.MISSION_RECEIVE_KIND.RECEIVED ) // 受け取り完了
				{
					titleText = ExLocalization.Get( "Menu_Home_Mission") + "(" + ExLocalization.Get("Menu_Home_MissionSwitchBtn_Received") + ")";
				}
				this.titleArea.Initialize( titleText, true );
				break;
			// ミッション詳細
			case SceneNameDefine.SCENE.MAIN_HOME_MISSION_DETAIL:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Home_Mission" ), true );
				break;
			// タイムアタック・トップ
			case SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_TOP:
				switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.TIME_ATTACK_TOP;
				// The base title always gets a suffix: the Open text when OPENED, and the Close
				// text for any other value.
				string openKind = ExLocalization.Get( "Menu_Home_Time_Attack_Top" );
				if ( menuUIInfo.TimeAttackOpenedKind == MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED )
				{
					 openKind = openKind + "(" + ExLocalization.Get( "Menu_Home_Time_Attack_Top_Title_Open" ) + ")";
				}
				else 
				{
					 openKind = openKind + "(" + ExLocalization.Get( "Menu_Home_Time_Attack_Top_Title_Close" ) + ")";
				}
				this.titleArea.Initialize( openKind, true );
				break;
			// タイムアタック・ランキング
			case SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_RANKING:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Home_Time_Attack_Ranking" ), true );
				// Here the title is initialized before the button kind is set; the order has no
				// effect, because the button is only set up after the switch ends.
				switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.RANKING_JUMP;
				break;
			// タイムアタック・ごほうびページ
			case SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_REWARD:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Home_Time_Attack_Reward" ), true );
				break;
			// レーストップ
			case SceneNameDefine.SCENE.MAIN_RACE_TOP:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race" ), true );
				break;
			// メールBOX詳細
			case SceneNameDefine.SCENE.MAIN_HOME_MAIL_BOX_DETAIL:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Home_MailBox" ), true );
				break;
			// トーナメントのコード発行・入力
			case SceneNameDefine.SCENE.MAIN_RACE_TOURNAMENT_CODE_INPUT:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_Title_Tournament_Input_Code" ), true );
				break;
			// トーナメント エントリー選択
			case SceneNameDefine.SCENE.MAIN_RACE_TOURNAMENT_ENTRY_SELECT:
				if( menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.PARTY_PLAY ) // パーティープレイ
				{
					this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_PartyPlay" ), true );
				}
				else// フレンドプレイ
				{
					this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_FriendPlay" ), true );
				}
				break;
			// フレンドプレイ・待機
			case SceneNameDefine.SCENE.MAIN_RACE_FRIEND_MATCHING:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_FriendPlay" ), true );
				break;
			// マルチプレイ（グローバルマッチング）
			case SceneNameDefine.SCENE.MAIN_RACE_GLOBAL_MATCHING:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_MultiPlay" ), true );
				break;
			// ステージ選択
			case SceneNameDefine.SCENE.MAIN_RACE_STAGE_SELECT:
				// Only solo play gets a switch button on this screen; the other modes show a title
				// with no button.
				if( menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.SOLO_PLAY )
				{
					switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.RACE_STAGE_SELECT;
					titleText = ExLocalization.Get( "Menu_Race_SoloPlay" );
				}
				else if( menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY )
				{
					titleText = ExLocalization.Get( "Menu_Race_MultiPlay" );
				}
				else if( menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY )
				{
					titleText = ExLocalization.Get( "Menu_Race_FriendPlay" );
				}
				else if( menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.PARTY_PLAY )
				{
					titleText = ExLocalization.Get( "Menu_Race_PartyPlay" );
				}
				// Only solo play adds the race kind, e.g. SOLO_PLAY with NORMAL_RACE gives the
				// Menu_Race_SoloPlay text followed by "(" + Menu_Race_Normal text + ")", while
				// PARTY_PLAY gives just the Menu_Race_PartyPlay text.
				if( menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.SOLO_PLAY )
				{
					if( menuUIInfo.RaceKind == MenuUIInfo.RACE_KIND.NORMAL_RACE )
					{
						titleText = titleText + "(" + ExLocalization.Get( "Menu_Race_Normal" ) + ")"; // ノーマル
					}
					else if( menuUIInfo.RaceKind == MenuUIInfo.RACE_KIND.EVENT_RACE )
					{
						titleText = titleText + "(" + ExLocalization.Get( "Menu_Race_Event" ) + ")"; // イベント
					}
				}
				// A RaceMode outside the four listed leaves titleText at string.Empty.
				this.titleArea.Initialize( titleText, true );
				break;
			// ヘルパー選択	            
			case SceneNameDefine.SCENE.MAIN_RACE_HELPER_SELECT:
				switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.RACE_HELPER_SELECT;
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_HelperSelect" ), true );
				break;
			// チーム選択
			case SceneNameDefine.SCENE.MAIN_RACE_TEAM_SELECT:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_TeamSelect" ), true );
				break;
			// チーム履歴選択
			case SceneNameDefine.SCENE.MAIN_RACE_TEAM_HISTORY:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_TeamHistorySelect" ), true );
				break;
			// パーティープレイ
			case SceneNameDefine.SCENE.MAIN_RACE_PARTY_PUBLISH_CODE: // コード発行
			// Both party-play screens fall through to one case and share the party-play title.
			case SceneNameDefine.SCENE.MAIN_RACE_PARTY_MATCHING: // パーティー一覧
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Race_PartyPlay" ), true );
				break;
			// モンスター
			case SceneNameDefine.SCENE.MENU_MONSTER:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Monster" ), true );
				break;
			// チーム編集
			case SceneNameDefine.SCENE.MAIN_MONSTER_TEAM_EDIT:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Monster_TeamEdit" ), true );
				break;
			// 合成屋TOP
			case SceneNameDefine.SCENE.MAIN_MONSTER_FUSION_TOP:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Monster_FusionTop" ), true );
				break;
			// 合成実行・結果
			case SceneNameDefine.SCENE.MAIN_MONSTER_FUSION_RESULT:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Monster_FusionResult" ), true );
				break;
			// 進化屋TOP
			case SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_TOP:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Monster_EvolutionTop" ), true );
				break;
			// 倉庫
			case SceneNameDefine.SCENE.MAIN_MONSTER_BOX:
				switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.MONSTER_BOX;

				// The box screen takes its title from the monster cache's box status, not from
				// MenuUIInfo, so that status must be set before this call.
				MenuConstants.MONSTER_BOX_STATUS monsterBoxStatus = Gallerex.MonsterDash.Menu.Monster.Data.MonsterDataCache.getInstance().MonsterBoxStatus;
				string titleString = string.Empty;

				// COLLECT_TEAM_EDIT and TEAM_EDIT give the same title, and both material-selection
				// states share one key.
				switch( monsterBoxStatus )
				{
				// チーム編集
				case MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
					titleString = ExLocalization.Get( "Menu_Monster_TeamEdit" );
					break;
				// チーム編集
				case MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
					titleString = ExLocalization.Get( "Menu_Monster_TeamEdit" );
					break;
				// 合成：ベースモンスター
				case MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER:
					titleString = ExLocalization.Get( "Menu_Monster_Box_TitleSelectFusionBase" );
					break;
				// 合成：素材モンスター
				case MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER:
					titleString = ExLocalization.Get( "Menu_Monster_Box_TitleSelectMaterial" );
					break;
				// 進化：ベースモンスター
				case MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER:
					titleString = ExLocalization.Get( "Menu_Monster_Box_TitleSelectEvolutionBase" );
					break;
				// 進化：素材モンスター
				case MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER:
					titleString = ExLocalization.Get( "Menu_Monster_Box_TitleSelectMaterial" );
					break;
				// 売却
				case MenuConstants.MONSTER_BOX_STATUS.SALE:
					titleString = ExLocalization.Get( "Menu_Monster_Box_TitleSale" );
					break;
				// 図鑑
				case MenuConstants.MONSTER_BOX_STATUS.BEASTIARY:
					titleString = ExLocalization.Get( "Menu_Monster_Box_TitleBeastiary" );
					break;
				// NONE
				case MenuConstants.MONSTER_BOX_STATUS.NONE:
					titleString = ExLocalization.Get( "Menu_Monster_Box_TitleMonsterBox" );
					break;
				// An unlisted status leaves titleString at its initial value, and that value is
				// still passed to Initialize below.
				default:
					break;
				}
				this.titleArea.Initialize( titleString, true );
				break;
			// 進化素材
			case SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_GOODS:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Monster_EvolutionGoods" ), true );
				break;
			// ショップ
			case SceneNameDefine.SCENE.MENU_SHOP:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Shop" ), true );
				break;
			// 課金ショップ
			case SceneNameDefine.SCENE.MAIN_SHOP_BUY_BILLING_ITEM:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Shop_BuyBillingItem" ), true );
				break;
			// セールアイテム
			case SceneNameDefine.SCENE.MAIN_SHOP_SALES_ITEM:
				// The sales-item screen uses the same title key as the billing shop.
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Shop_BuyBillingItem" ), true );
				break;
			// メダル交換
			case SceneNameDefine.SCENE.MAIN_SHOP_EXCHANGE_MEDAL:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Shop_ExchangeMedal_Title" ), true );
				break;
			// アイテム交換
			case SceneNameDefine.SCENE.MAIN_SHOP_EXCHANGE_ITEM:
				// Item exchange uses the same title key as medal exchange.
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Shop_ExchangeMedal_Title" ), true );
				break;
			// ガチャトップ
			case SceneNameDefine.SCENE.MENU_GACHA:
			// The gacha top and confirm screens fall through to one case and share the gacha
			// title.
			case SceneNameDefine.SCENE.MAIN_GACHA_CONFIRM:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Gacha" ), true );
				break;
			// ガチャ結果
			case SceneNameDefine.SCENE.MAIN_GACHA_RESULT:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Gacha_Result" ), true );
				break;
			// フレンド
			case SceneNameDefine.SCENE.MENU_FRIEND:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Friend" ), true );
				break;
			// フレンドリスト
			case SceneNameDefine.SCENE.MAIN_FRIEND_LIST:
				switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.FRIEND_LIST;
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Friend_Top_List" ), true );
				break;
			case SceneNameDefine.SCENE.MAIN_FRIEND_SEARCH:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Friend_Top_Search" ), true );
				break;
			case SceneNameDefine.SCENE.MAIN_FRIEND_REQUEST_LIST:
				switchButtonKind = SwitchButton.SWITCH_BUTTON_KIND.FRIEND_ALL_REJECT;
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Friend_Top_RequestList" ), true );
				break;
			case SceneNameDefine.SCENE.MAIN_FRIEND_INVITE:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Friend_Top_Invite" ), true );
				break;
			case SceneNameDefine.SCENE.MAIN_FRIEND_DETAIL:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Friend_Detail" ), true );
				break;
			// その他
			case SceneNameDefine.SCENE.MENU_OTHER:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Home_Other" ), true );
				break;
			// レコード
			case SceneNameDefine.SCENE.MAIN_OTHER_RECORD:
				this.titleArea.Initialize( ExLocalization.Get( "Menu_Other_UserInfo_Record" ), true );
				break;
			// For any unlisted scene, the title area is not touched and keeps its previous title.
			default:
				break;
			}

			// スウィッチボタンの初期化
			if( switchButtonKind != SwitchButton.SWITCH_BUTTON_KIND.NONE )
			{
				// The button is only ever turned on here, so if a later call picks NONE it stays
				// in whatever state an earlier call left it.
				this.switchBtnObj.SetActive( true ); // スイッチボタンを表示
				// If the object has no SwitchButton, GetComponent returns null and the next line
				// throws a NullReferenceException.
				SwitchButton switchBtn = this.switchBtnObj.GetComponent<SwitchButton>();
				// The button is initialized after it is made active, so it is already visible when
				// it is given its kind.
				switchBtn.Initialize( switchButtonKind );
			}
		}
	}

}
