/*
 * Configures the shared switch/sort button area for one menu screen. Awake hides the button
 * objects and clears the bottom label. Initialize then takes a button kind and turns on the
 * matching object. For the sort and bulk-reject kinds, it also makes the button tappable or greys
 * it out, depending on list counts held in the MenuUIInfo singleton. The private label setters
 * read the current helper, monster or friend sort kind and write the localized sort-condition text
 * to the bottom label. The component keeps no state beyond its serialized references, so what
 * Initialize shows reflects only the singleton's values at the moment it is called.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Action;
using Gallerex.MonsterDash.Common.Employment;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Common.Player;
using Gallerex.MonsterDash.Common.PhysicalRace;
using Gallerex.MonsterDash.Common.TimeAttack;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Common
{
	public class SwitchButton : MonoBehaviour
	{
		//-----------------------------------------------------------------------
		//	メンバ変数
		//-----------------------------------------------------------------------

		/** 切り替えボタンの種類 */
		public enum SWITCH_BUTTON_KIND
		{
			/// <summary>
			/// NONE (-1) makes Initialize return before logging or touching any object; the other
			/// kinds take consecutive values from 0.
			/// </summary>
			NONE = -1,								/**< なし */
			MISSION,								/**< ミッション受注ボタン */
			RACE_STAGE_SELECT,						/**< レースステージ選択画面の切り替えボタン */
			RACE_HELPER_SELECT,						/**< レースヘルパー選択画面の切り替えボタン */
			/// <summary>
			/// MONSTER_TEAM_EDIT_RESET has no case in Initialize, so passing it turns nothing on.
			/// </summary>
			MONSTER_TEAM_EDIT_RESET,				/**< モンスター編集リセットボタン */
			MONSTER_BOX,							/**< モンスターボックス */
			FRIEND_LIST,							/**< フレンドリスト画面の切り替えボタン */
			FRIEND_ALL_REJECT,						/**< フレンド申請一括拒否 */
			TIME_ATTACK_TOP,						/**< ハイスコアアタック */
			/// <summary>
			/// RANKING_JUMP has an empty case in Initialize, so rankingJumpBtnObj stays hidden
			/// after it.
			/// </summary>
			RANKING_JUMP,							/**< ランキングにジャンプ */
		}

		/// <summary>
		/// Shown by Initialize for MISSION when MissionReceiveKind is NOT_RECEIVING.
		/// </summary>
		[SerializeField]
		private GameObject missionReceivedBtnObj;			/**< 選択中ミッションのボタンオブジェクト */
		/// <summary>
		/// Shown for MISSION when MissionReceiveKind is RECEIVED; the if/else in Initialize turns
		/// on at most one of the two mission objects per call.
		/// </summary>
		[SerializeField]
		private GameObject missionNotReceivingBtnObj;		/**< 選択可能ミッションのボタンオブジェクト */

		/// <summary>
		/// Shown for RACE_STAGE_SELECT during an event race, and the event object below during a
		/// normal race; Awake does not hide either of these two, so their starting state comes from
		/// the scene.
		/// </summary>
		[SerializeField]
		private GameObject raceStageSelectNormalBtnObj;		/**< レースステージ選択通常のボタンオブジェクト */
		[SerializeField]
		private GameObject raceStageSelectEventBtnObj;		/**< レースステージ選択イベントのボタンオブジェクト */

		/// <summary>
		/// Shared by RACE_HELPER_SELECT, MONSTER_BOX and FRIEND_LIST; its BoxCollider2D and
		/// UISprite are switched to make it tappable or greyed out.
		/// </summary>
		[SerializeField]
		private GameObject sortBtnObj;						/**< ソートボタンオブジェクト */

		[SerializeField]
		private GameObject friendAllRejectBtnObj;			/**< フレンド申請一括拒否ボタンオブジェクト */

		/// <summary>
		/// Holds the current sort condition text, or stays empty when there is nothing to sort or
		/// the kind writes no label.
		/// </summary>
		[SerializeField]
		private UILabel switchBtnBottomLabel;				/**< 切り替えボタン下部ラベル */

		/// <summary>
		/// The two time-attack objects are shown crosswise: an OPENED state shows the closed-state
		/// object, and any other state shows this opened-state object.
		/// </summary>
		[SerializeField]
		private GameObject timeAttackOpenedBtnObj;			/**< ハイスコアアタックオープン中ボタンオブジェクト */

		[SerializeField]
		private GameObject timeAttakClosedBtnObj;			/**< ハイスコアアタッククローズ中ボタンオブジェクト */

		[SerializeField]
		private GameObject rankingJumpBtnObj;				/**< ランキングへジャンプ */
		
		//-----------------------------------------------------------------------
		//	メソッド
		//-----------------------------------------------------------------------


		/**
		 * @see MonoBehaviour
		 */
		void Awake()
		{
			// These objects start hidden because Initialize only ever turns objects on; it relies
			// on this so that just one variant appears.
			this.missionReceivedBtnObj.SetActive(false);
			this.missionNotReceivingBtnObj.SetActive(false);
			this.sortBtnObj.SetActive(false);
			this.friendAllRejectBtnObj.SetActive(false);
			this.timeAttackOpenedBtnObj.SetActive(false);
			this.timeAttakClosedBtnObj.SetActive(false);
			this.rankingJumpBtnObj.SetActive(false);
			// Starting empty means kinds that never write the label, such as MISSION, show no text
			// under the button.
			this.switchBtnBottomLabel.text = string.Empty;
		}

		/**
		 * @see MonoBehaviour
		 */
		void Start()
		{
		}

		/**
		 * @see MonoBehaviour
		 */
		void Update()
		{
		}

		/**
		 * 初期化
		 */
		public void Initialize(SWITCH_BUTTON_KIND switchBtnKind)
		{
			// NONE exits before the singleton is fetched, leaving everything as Awake set it.
			if (switchBtnKind == SWITCH_BUTTON_KIND.NONE)
			{
				return;
			}

			Debug.Log("switchBtnKind [" + switchBtnKind + "]");
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			
			// Each case only activates objects and never hides one, so a second call with another
			// kind adds to what an earlier call showed rather than replacing it.
			switch (switchBtnKind)
			{
				case SWITCH_BUTTON_KIND.MISSION :
					// A MissionReceiveKind other than these two values activates neither mission
					// object.
					if (menuInfo.MissionReceiveKind == MenuUIInfo.MISSION_RECEIVE_KIND.NOT_RECEIVING)
					{
						this.missionReceivedBtnObj.SetActive(true);
					}
					else if (menuInfo.MissionReceiveKind == MenuUIInfo.MISSION_RECEIVE_KIND.RECEIVED)
					{
						this.missionNotReceivingBtnObj.SetActive(true);
					}
					break ;

				case SWITCH_BUTTON_KIND.RACE_STAGE_SELECT :
					// The object for the other race type is shown: a normal race shows the event
					// object, and an event race shows the normal one. Any other RaceKind shows
					// neither.
					if (menuInfo.RaceKind == MenuUIInfo.RACE_KIND.NORMAL_RACE)
					{
						this.raceStageSelectEventBtnObj.SetActive(true);
					}
					else if (menuInfo.RaceKind == MenuUIInfo.RACE_KIND.EVENT_RACE)
					{
						this.raceStageSelectNormalBtnObj.SetActive(true);
					}
					break;

				case SWITCH_BUTTON_KIND.RACE_HELPER_SELECT :
					this.sortBtnObj.SetActive(true);
					// With at least one helper snapshot, the sort button is tappable (collider on,
					// white sprite) and the label names the helper sort. With an empty list, the
					// collider is turned off so taps are ignored, the sprite turns gray and the
					// label is cleared.
					if (menuInfo.ExtraMemberPlayerSnapshotList.Count > 0)
					{
						this.sortBtnObj.GetComponent<BoxCollider2D>().enabled = true;
						this.sortBtnObj.GetComponent<UISprite>().color = Color.white;
						this.SetHelperSortConditionLabel();
					}
					else
					{
						this.sortBtnObj.GetComponent<BoxCollider2D>().enabled = false;
						this.sortBtnObj.GetComponent<UISprite>().color = Color.gray;
						this.switchBtnBottomLabel.text = string.Empty;
					}
					break;

				// MONSTER_BOX leaves the collider and sprite as the scene set them and writes the
				// label without checking any list size.
				case SWITCH_BUTTON_KIND.MONSTER_BOX :
					this.sortBtnObj.SetActive(true);
					this.SetMonsterSortConditionLabel();
					break;

				case SWITCH_BUTTON_KIND.FRIEND_ALL_REJECT :
					this.friendAllRejectBtnObj.SetActive(true);
					// Takes the first UILabel found on the object or its children and resets its
					// text from localization on every call.
					UILabel label = this.friendAllRejectBtnObj.GetComponentInChildren<UILabel>();
					label.text = ExLocalization.Get("Menu_Friend_All_Reject");
					// Bulk rejection is tappable only while friend requests are pending; with
					// none, the collider is disabled and both the sprite and the text go gray.
					if (menuInfo.PlayerFriend.friendRequestList.Count > 0)
					{
						this.friendAllRejectBtnObj.GetComponent<BoxCollider2D>().enabled = true;
						this.friendAllRejectBtnObj.GetComponent<UISprite>().color = Color.white;
						label.color = Color.white;
					}
					else
					{
						this.friendAllRejectBtnObj.GetComponent<BoxCollider2D>().enabled = false;
						this.friendAllRejectBtnObj.GetComponent<UISprite>().color = Color.gray;
						label.color = Color.gray;
					}
					break;

				case SWITCH_BUTTON_KIND.FRIEND_LIST :
					this.sortBtnObj.SetActive(true);
					// Same enable/disable rule as the helper case, but keyed on the friend list
					// count and labelled by SetFriendSortConditionLabel.
					if (menuInfo.PlayerFriend.friendList.Count > 0)
					{
						this.sortBtnObj.GetComponent<BoxCollider2D>().enabled = true;
						this.sortBtnObj.GetComponent<UISprite>().color = Color.white;
						this.SetFriendSortConditionLabel();
					}
					else
					{
						this.sortBtnObj.GetComponent<BoxCollider2D>().enabled = false;
						this.sortBtnObj.GetComponent<UISprite>().color = Color.gray;
						this.switchBtnBottomLabel.text = string.Empty;
					}
					break;

				case SWITCH_BUTTON_KIND.TIME_ATTACK_TOP :
					// Every value other than OPENED, not only a closed one, falls to the else
					// branch and shows timeAttackOpenedBtnObj.
					if (menuInfo.TimeAttackOpenedKind == MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED)
					{
						this.timeAttakClosedBtnObj.SetActive(true);
					}
					else
					{
						this.timeAttackOpenedBtnObj.SetActive(true);
					}
					break;

				case SWITCH_BUTTON_KIND.RANKING_JUMP :
					// No object is activated for this kind.
					break;
			}
		}

		//---------------------------------------------------------------------------
		// ヘルパー関係
		//---------------------------------------------------------------------------

		/**
		 *  ヘルパー選択画面でのソート条件表示
		 */
		private void SetHelperSortConditionLabel()
		{
			// The label is the name text of the current helper sort kind followed directly by the
			// shared sort-order text, with no separator; for example, RARITY yields the Rarity
			// text then the SortOrder text. PASSIVE_SKILL uses the Property key, and an unlisted
			// kind clears the label.
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			switch (menuInfo.HelperMonsterSortKind)
			{
				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ATTRIBUTE :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Attribute") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.RARITY :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Rarity") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.SPEED :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Speed") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.STAMINA :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Stamina") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Property") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_LeaderSkill") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_ActionSkill") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.DASH_VALUE :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_DashValue") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				default :
					this.switchBtnBottomLabel.text = string.Empty;
					break;
			}
		}

		//---------------------------------------------------------------------------
		// モンスター関係
		//---------------------------------------------------------------------------
		
		/**
		 *  モンスター選択画面でのソート条件表示
		 */
		private void SetMonsterSortConditionLabel()
		{
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			// The monster box takes its mode from MonsterDataCache rather than MenuUIInfo.
			// Beastiary mode reads its own sort kind, whose options here include MONSTER_ID but
			// not DASH_VALUE or MUID; every other mode reads MonsterSortKind.
			MenuConstants.MONSTER_BOX_STATUS monsterBoxStatus = MonsterDataCache.getInstance().MonsterBoxStatus;

			if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.BEASTIARY)
			{
				switch (menuInfo.MonsterBeastiarySortKind)
				{
					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.ATTRIBUTE :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Attribute") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.RARITY :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Rarity") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.SPEED :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Speed") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.STAMINA :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Stamina") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Property") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.LEADER_SKILL :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_LeaderSkill") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.ACTION_SKILL :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_ActionSkill") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case MonsterBeastiaryComparer.MONSTER_SORT_KIND.MONSTER_ID :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_MonsterId") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					default :
						this.switchBtnBottomLabel.text = string.Empty;
						break;
				}
			}
			else
			{
				switch (menuInfo.MonsterSortKind)
				{
					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ATTRIBUTE :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Attribute") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.RARITY :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Rarity") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.SPEED :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Speed") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.STAMINA :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Stamina") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Property") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_LeaderSkill") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_ActionSkill") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					// MUID is the only case that writes the name text alone, without the
					// sort-order suffix.
					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.MUID :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_MuId");
						break;

					case PlayerMonsterPacketComparer.MONSTER_SORT_KIND.DASH_VALUE :
						this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_DashValue") + ExLocalization.Get("Menu_Common_SortOrder");
						break;

					default :
						this.switchBtnBottomLabel.text = string.Empty;
						break;
				}
			}
		}

		//---------------------------------------------------------------------------
		// フレンド関係
		//---------------------------------------------------------------------------

		/**
		 *  フレンド選択画面でのソート条件表示
		 */
		private void SetFriendSortConditionLabel()
		{
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			// Friend sort kinds add player rank, last play and player level to the monster-stat
			// options. Each label is the kind's text plus the sort-order suffix, and an unlisted
			// kind clears the label.
			switch (menuInfo.FriendSortKind)
			{
				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ATTRIBUTE :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Attribute") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.RARITY :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Rarity") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.SPEED :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Speed") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.STAMINA :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Stamina") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_Property") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_LeaderSkill") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_ActionSkill") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PLAYER_RANK :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_PlayerRank") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LAST_PLAY :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_LastPlay") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.DASH_VALUE :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_DashValue") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PLAYER_LEVEL :
					this.switchBtnBottomLabel.text = ExLocalization.Get("Menu_Common_PlayerLevel") + ExLocalization.Get("Menu_Common_SortOrder");
					break;

				default :
					this.switchBtnBottomLabel.text = string.Empty;
					break;
			}
		}
	}
}
