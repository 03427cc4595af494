/*
 * Drives the monster box screen, which runs in one of several modes read from
 * MonsterDataCache.MonsterBoxStatus: plain box, team edit, collect team edit, fusion base and
 * material pick, evolution base and material pick, sale, and beastiary. Awake gathers owned
 * monsters (or beastiary master entries), sorts and attribute-filters them, builds one
 * MonsterBoxItemData per entry for the mode, and lays them out in rows of five with SetNormalView
 * or SetSkillView. Taps go through OnTapMonster and the button handlers, which edit selection
 * lists mirrored into MonsterDataCache so they survive scene reloads, and raise string events on
 * the FSMs to open dialogs or switch scenes. Sale and team edit are API round trips: an Init
 * handler starts the request, Update polls it, and a Result handler writes the response into
 * PlayerObject. Dialog flow shares dialogKind, yesOrNo and MenuUIInfo.IsButtonTapEnabled, which
 * many handlers clear to block repeat taps until a dialog, list display or fade turns it back on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Codes = Gallerex.MonsterDash.Codes;
using Manager = Gallerex.MonsterDash.Manager;
using Menu = Gallerex.MonsterDash.Menu;
using MenuDialog = Gallerex.MonsterDash.Menu.Monster.Dialog;
using Packet = Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Monster.Data;

namespace Gallerex.MonsterDash.Menu.Monster
{
/// <summary>
/// Members such as commonDialogUIManager, yesOrNo, errKind, errPacket, isMoveInEnabled,
/// isInitializeComplete, isShowInformationPanel, isDialogCloseEventDisabled, uiManagerFsm,
/// headerFsm and the SetUIManagerFsmEvent and SetMainRootFsmEvent helpers are inherited from
/// BaseUIManager. OnError, OnMaintenance, OnTapProc and OnTapDialogProc override it.
/// </summary>
public class MonsterBoxUIManager : Gallerex.MonsterDash.Menu.Common.BaseUIManager
{
		//	定数.

		//	ダイアログイベント.
		private const string DIALOG_EVENT_OPEN = "DIALOG_OPEN";
		private const string DIALOG_EVENT_CLOSE = "DIALOG_CLOSE";



		/** ダイアログ種別. */
		private enum DIALOG_KIND
		{
				/// <summary>
				/// Set by OnShowList whenever the list is shown again; with NONE, a dialog OK tap
				/// in OnTapDialogProc is routed by status instead of by dialog kind.
				/// </summary>
				NONE,					//!< 設定なし.
				MONSTER_BOX,	//!< MonsterBoxDialog.
				SALE,					//!< MonsterSaleConfirm.
				RARE_MONSTER_SALE,		//!< MonsterSaleConfirm（レアリティC以上の売却対象が含まれている場合）.
				SORT,					//!< SortConfirm.
				/// <summary>
				/// Also used for maintenance and for the collect team edit warning, so OK in
				/// OnTapDialogProc closes the common dialog instead of the monster box dialog.
				/// </summary>
				ERROR,								//!< Error.
		}
		/// <summary>
		/// Dimming layer shown while a sort dialog, sale, team edit request or error is up, and
		/// hidden again by the matching close or give-up path.
		/// </summary>
		[SerializeField]
		private UnityEngine.GameObject shadowPanel;
		//	編集項目.

		/** mUIPanel: ScrollView. */
		[SerializeField]
		private UIPanel scrollViewPanel;

		/** MonsterFusionMaterialButtonArea. */
		[SerializeField]
		private GameObject fusionMaterialButtonArea;

		/** MonsterEvolutionMaterialButtonArea. */
		[SerializeField]
		private GameObject evolutionMaterialButtonArea;

		/** MonsterSaleButtonArea. */
		[SerializeField]
		private GameObject saleButtonArea;

		/** CollectTeamEditButtonArea. */
		[SerializeField]
		private CollectTeamEditButtonAreaInfo collectTeamEditArea;

		/** MonsterBoxDialog. */
		[SerializeField]
		private MenuDialog.MonsterBoxDialog monsterBoxDialog;

		/** MonsterBoxDialog camera. */
		[SerializeField]
		private GameObject monsterBoxDialogCameraObj;

		/** MonsterCount. */
		[SerializeField]
		private UILabel monsterCountLabel;

		/** UIScrollBar */
		[SerializeField]
		private GameObject uiScrollBarObj;

		/** UIScrollView. */
		[SerializeField]
		private UIScrollView uiScrollView;
		
		/** UIWidget（ドラッグ領域）. */
		[SerializeField]
		private UIWidget dragArea;

		/** UISprite for scroll up information. */
		[SerializeField]
		private UISprite upSprite;

		/** UISprite for scroll down information. */
		[SerializeField]
		private UISprite downSprite;

		/** ListInformationPanel. */
		[SerializeField]
		private GameObject listInformationPanelObj;

		/** AdvancedListContent. */
		[SerializeField]
		private GameObject advancedListContentObj;

		/** MonsterBoxRowItem. */
		[SerializeField] private UnityEngine.Object monsterBoxRowItemObj;

		/** Grid（属性アイコンを配置する対象）. */
		[SerializeField]
		private UIGrid attributeGrid;

		/** モンスター数の描画情報. */
		[SerializeField]
		private GameObject monsterCountBackgroundObj;

		/** 属性アイコンオブジェクトのリスト. */
		[SerializeField]
		private List<GameObject> attributeSpriteObjList;
		
		//	外部オブジェクト.
		private static MonsterBoxUIManager instance;

		/** Singleton.
		 * @return MonsterBoxUIManager
		 */
		public static MonsterBoxUIManager Instance
		{
				get {
						return instance;
				}
		}

		/** モンスターボックスの状態. */
		public Common.MenuConstants.MONSTER_BOX_STATUS Status
		{
				// Fixed once in Awake from MonsterDataCache; every mode-specific branch in this
				// class switches on it.
				get {
						return status;
				}
		}

		/** 強化素材に選択中のモンスター一覧. */
		public List<long> MonsterFusionMaterialMuIdList
		{
				get {
						// Returns the live list, so a caller that edits it changes this screen's
						// selection; it is only assigned in OnInitialize for
						// FUSION_SELECT_MATERIAL_MONSTER and stays null in other modes.
						return monsterFusionMaterialMuIdList;
				}
		}

		/** 進化素材に選択中のモンスター一覧. */
		public List<long> MonsterEvolutionMaterialMuIdList
		{
				// Live list, assigned only in OnInitialize for EVOLUTION_SELECT_MATERIAL_MONSTER;
				// null in other modes.
				get {
						return monsterEvolutionMaterialMuIdList;
				}
		}

		/** 売却対象に選択中のモンスター一覧. */
		public List<long> MonsterSaleMuIdList
		{
				// Live list, assigned only in OnInitialize for SALE; OnSaleInit sends this same
				// list as the sell request.
				get {
						return monsterSaleMuIdList;
				}
		}

		/** まとめて編成中のモンスター一覧. */
		public List<long> MonsterCollectTeamEditorMuIdList
		{
				// Live list, assigned only in OnInitialize for COLLECT_TEAM_EDIT; it keeps one
				// entry per team slot and uses -1 for an empty slot.
				get {
						return monsterCollectTeamEditorMuIdList;
				}
		}

		/** 詳細表示中のモンスターアイテム. */
		public MonsterBoxItem ShowDetailMonsterBoxItem
		{
				// Set to the tapped item just before the detail view is opened with
				// DO_OBJECT_MOVE_OUT; Awake clears it, and it can be null when a caller omits the
				// item argument.
				get;
				private set;
		}

		//	ワーク.

		/** ソートダイアログ. */
		private Common.Dialog.SortDialog sortDialog;
		private Common.MenuUIManager menuUIManager;
		private Common.MenuConstants.MONSTER_BOX_STATUS status;
		/// <summary>
		/// The two detail targets work as a pair: each tap or hold handler sets one and resets the
		/// other to -1, and OnShowMonsterDetail tries the owned muid first and the master monster
		/// id second.
		/// </summary>
		private long monsterDetailMuId = -1;
		private int monsterDetailMonsterId = -1;
		private MonsterTeamEditData monsterTeamEditSelectedData;
		/// <summary>
		/// Copied from the cache in OnInitialize; OnTapMonster treats a tap on this muid as a
		/// detail request rather than a material pick.
		/// </summary>
		private long monsterFusionMainMuId;
		private List<long> monsterFusionMaterialMuIdList;
		private long monsterEvolutionMainMuId;
		private List<long> monsterEvolutionMaterialMuIdList;
		private List<long> monsterSaleMuIdList;
		private List<long> monsterCollectTeamEditorMuIdList;
		/// <summary>
		/// Assigned only in OnInitialize under TEAM_EDIT; OnTapMonster and OnTapRelease read its
		/// before and after slots, so those paths rely on that mode having run OnInitialize.
		/// </summary>
		private MonsterTeamEditChangeConfirm monsterTeamEditChangeConfirm;
		/// <summary>
		/// Holds MonsterBoxItemData entries in display order as built by the Create...BoxItemList
		/// methods; OnTapMonster searches it by muId to read gray-out and icon status.
		/// </summary>
		private List<System.Object> boxItemList;
		/// <summary>
		/// Recomputed by whichever Create...BoxItemList method ran: owned monsters with
		/// MonsterStatusCode.SET, or the server's beastiary count. It feeds the count label and the
		/// sale footer.
		/// </summary>
		private int monsterCount;
		/// <summary>
		/// Box capacity from PlayerStatus, or the number of beastiary entries in BEASTIARY mode;
		/// the count label shows monsterCount against it.
		/// </summary>
		private int maxPossessionCount;
		/// <summary>
		/// Decides what OnShowDialog opens and how OnTapDialogProc routes an OK tap; set by tap
		/// handlers just before they raise DO_NEXT or open a dialog.
		/// </summary>
		private DIALOG_KIND dialogKind;


		/// <summary>
		/// Set by AsyncSale; while true, Update polls sellMonsterApiClient every frame and clears
		/// the flag once the request reports completion.
		/// </summary>
		private	bool	isSellMonsterAPIConnect = false;
		private Assets.Script.ApiClient.SellMonsterApiClient sellMonsterApiClient;


		//	モンスターチーム編集API.
		private bool isTeamEditApiConnect = false;	//!< モンスターチーム編集API接続中フラグ.
		/// <summary>
		/// Set to Waiting by OnTeamEditInit after StartApi; Update moves it to Finish on a usable
		/// result, or back to Start when the manager asks for a retry.
		/// </summary>
		private Common.MenuConstants.API_STATE teamEditApiState = Common.MenuConstants.API_STATE.Invalid;
		private MonsterDash.Common.TeamEditApiManager teamEditApiManager;	//!< モンスターチーム編集APIマネージャ.
		/// <summary>
		/// Shared cache that holds the mode, selections and in-progress edits across the scene
		/// reloads this screen triggers.
		/// </summary>
		private Data.MonsterDataCache monsterDataCache;

		private MonsterDash.Common.Data.MasterDataContainer masterDataContainer;
		private Manager.SoundManager soundManager;
		private Menu.Common.Data.MenuUIInfo menuUIInfo;
		/// <summary>
		/// Muid of team 0's first slot when the player opened an empty slot of team 0, otherwise
		/// -1; that monster is grayed out in the team edit list and taps on it are ignored.
		/// </summary>
		private	long	team1LeaderMonsterMuid;


		/// <summary>
		/// Runs the whole list build: it reads the mode, collects and sorts data, applies the
		/// attribute filter, builds the item list for the mode, sizes the scroll area for the
		/// footer, and fills the list view and the count label.
		/// </summary>
		void Awake()
		{
				// Published first so Instance already works for anything that reads it after this
				// Awake.
				instance = this;
				//	Manager系取得.
				this.menuUIManager = Common.MenuUIManager.Instance;
				// The sound manager is fetched before preloading se74, which OnSaleResult plays
				// after a successful sale.
				this.soundManager = Manager.SoundManager.Instance;
				//	変更不可なXMLは事前読込.
				this.soundManager.LoadSeData("se74", false, "se74");
				//	シングルトン取得.
				this.sortDialog = Common.MenuUIManager.Instance.MonsterSortDialog;
				//	必要なオブジェクト設定.
				this.sortDialog.DialogParentObj = this.gameObject;	//	コールバックを受け取るオブジェクトを設定.
				// Callbacks from the shared sort dialog are sent to this object, and its open flag
				// starts false so tap guards that check it pass.
				this.sortDialog.isDialogOpen = false;
				//	CommonDialogManager設定.
				this.commonDialogUIManager = CommonDialogUIManager.Instance;
				this.commonDialogUIManager.NotifyObj = this.gameObject;
				this.monsterBoxDialogCameraObj.SetActive (true);		//	非アクティブだと設定に失敗する.
				// Scale zero hides the dialog and all four content panels start inactive;
				// OnShowDialog later turns on only the panel that matches the mode.
				this.monsterBoxDialog.gameObject.transform.localScale = Vector3.zero;
				this.monsterBoxDialog.TeamEdit.SetActive(false);
				this.monsterBoxDialog.Fusion.SetActive(false);
				this.monsterBoxDialog.Evolution.SetActive(false);
				this.monsterBoxDialog.Box.SetActive(false);
				this.monsterBoxDialog.NotifyObj	= this.gameObject;
				this.monsterBoxDialogCameraObj.SetActive (false);		//	初期化したら非アクティブ.

				this.monsterDataCache = Data.MonsterDataCache.getInstance();
				// Read once here; changing the mode requires a reload of the scene, which is how
				// sale results and sort changes take effect.
				this.status = this.monsterDataCache.MonsterBoxStatus;

				this.masterDataContainer = MonsterDash.Common.Data.MasterDataContainer.GetInstance();

				//	各データ受信.
				List<Packet.PlayerMonsterPacket> playerMonsterList = new List<Packet.PlayerMonsterPacket>();
				// Only one of these two lists gets filled: monsterMasterList in BEASTIARY mode,
				// playerMonsterList in every other mode, and only that one is passed to the item
				// builder.
				List<Packet.MonsterMasterPacket>	monsterMasterList = new List<Packet.MonsterMasterPacket>();
				Dictionary<int, Packet.MonsterMasterPacket>	monsterMasterDictionary = this.masterDataContainer.MonsterMasterDictionary;

				this.menuUIInfo = Menu.Common.Data.MenuUIInfo.getInstance();
				this.ShowDetailMonsterBoxItem = null;

				//	各属性アイコンの描画をオフに設定する.
				this.attributeSpriteObjList.ForEach(
						delegate( GameObject attributeSpriteObj ) {
								// Every attribute icon starts hidden; only icons for the selected
								// attribute filter are turned on below.
								attributeSpriteObj.SetActive(false);
						}
				);

				if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY )
				{//	モンスター図鑑.
						Dictionary<int,Packet.MonsterMasterPacket> monsterBeastiaryDictionary = this.masterDataContainer.MonsterBeastiaryDictionary;
						// Capacity in beastiary mode is the total number of beastiary entries, so
						// the label reads found/total.
						this.maxPossessionCount = monsterBeastiaryDictionary.Count;
						foreach( KeyValuePair<int,Packet.MonsterMasterPacket> _keyValuePair in monsterBeastiaryDictionary )
						{
								int _monsterId = _keyValuePair.Key;
								Packet.MonsterMasterPacket _monsterMaster = _keyValuePair.Value;

								// With the passive skill sort, each master entry gets skillId set
								// to its first passive skill id, or -1 when it has none, so the
								// comparer and SetSkillView can group by one skill per monster.
								if( this.menuUIInfo.MonsterBeastiarySortKind == MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL )
								{
										// An entry whose own monsterId is not a key of the
										// beastiary dictionary is added as is, with skillId
										// untouched.
										if( !monsterBeastiaryDictionary.ContainsKey(_monsterMaster.monsterId) )
										{
												monsterMasterList.Add( _monsterMaster );
										}
										else
										{
												List<Packet.MonsterPassiveSkillPacket> _monsterPassiveSkillPacketList = _monsterMaster.passiveSkillPacketList;
												//	モンスターが所持しているパッシブスキルを1つずつモンスターリストに加える.
												if( _monsterPassiveSkillPacketList.Count > 0 )
												{
														foreach( Packet.MonsterPassiveSkillPacket _monsterPassiveSkillPacket in _monsterPassiveSkillPacketList )
														{
																// MonsterMasterPacket is a reference type here, so
																// skillId is written onto the shared master packet
																// held by MasterDataContainer, not onto a copy.
																_monsterMaster.skillId = _monsterPassiveSkillPacket.passiveSkillId;
																monsterMasterList.Add( _monsterMaster );
																break;	//	同じパケットを重ねて加えると全部が最後のスキルになるので、最初のスキルで1つだけ加える.
														}
												}
												else
												{
														// -1 stands for no passive skill: SetSkillView shows
														// the Menu_Common_NonProperty text for it and the
														// ReSort methods put that group last.
														_monsterMaster.skillId = -1;
														monsterMasterList.Add( _monsterMaster );
												}
										}
								}
								else
								{
										monsterMasterList.Add( _monsterMaster );
								}
						}
						Debug.Log("monsterMasterList.Count = "+monsterMasterList.Count);
						// The beastiary comparer gets true only for the rarity, speed and stamina
						// sorts and false for every other sort kind.
						bool _isBeastiaryPassiveSkill = false;
						switch( this.menuUIInfo.MonsterBeastiarySortKind )
						{
								case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.RARITY:
								case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.SPEED:
								case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.STAMINA:
										_isBeastiaryPassiveSkill = true;
										break;
						}
						Dictionary<int,Packet.PlayerBeastiaryPacket>	_playerBeastiaryDictionary
								= this.menuUIInfo.PlayerBeastiaryDictionary;
						IComparer<Packet.MonsterMasterPacket> _monsterMasterComparer
								= new MonsterDash.Common.Monster.MonsterBeastiaryComparer(
										this.menuUIInfo.MonsterBeastiarySortKind, _playerBeastiaryDictionary, _isBeastiaryPassiveSkill );
						// Sorting happens before any attribute regrouping; ReSortMonsterMasterList
						// keeps this order inside each group because it appends entries in list
						// order.
						monsterMasterList.Sort( _monsterMasterComparer );
						//	ソート条件（属性）を更新・反映する.
						if( this.menuUIInfo.IsMonsterMasterSortDialogAttributeAllCheck )
						{//	全選択されていたらすべて有効化する.
								// When all attributes are checked, deactive is cleared on every
								// entry, which also undoes a gray-out left on the shared packets
								// by an earlier filter.
								foreach( Packet.MonsterMasterPacket _monsterMaster in monsterMasterList )
								{
										_monsterMaster.deactive = false;
								}
						}
						else if( this.menuUIInfo.MonsterMasterAttributeTypeCodeList.Count > 0 )
						{//	一つ以上の項目が選択されていたら、invalidなものを後ろに入れる.
								// Reached only when at least one attribute is selected but not
								// all; with no selection and no all-check, the deactive flags stay
								// as they were.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY )
								{
										// The regrouped list replaces the sorted one: entries with
										// a selected attribute come first and the rest are grayed
										// and placed after them, per skill group when a skill sort
										// is active.
										monsterMasterList = ReSortMonsterMasterList(monsterMasterList);
								}
								else
								{
										playerMonsterList = ReSortPlayerMonsterList( playerMonsterList );
								}

								//	属性アイコンの描画対象となる属性コードを設定する.
								foreach( Codes.AttributeTypeCode _attributeTypeCode in this.menuUIInfo.MonsterMasterAttributeTypeCodeList )
								{
										// The attribute code is used as an index into
										// attributeSpriteObjList, so the inspector list must be
										// ordered by AttributeTypeCode value; for example code 2
										// turns on the third icon.
										this.attributeSpriteObjList[(int)_attributeTypeCode].SetActive(true);
								}
								//	ソートする.
								this.attributeGrid.repositionNow	= true;
								// repositionNow plus Reposition makes the grid lay out only the
								// icons that are now active, without waiting a frame.
								this.attributeGrid.Reposition();
						}
				}
				else
				{
						// In every owned-monster mode the capacity is the player's box size from
						// PlayerStatus.
						this.maxPossessionCount = PlayerObject.getInstance().PlayerStatus.monsterBoxSize;
						// Iterates PlayerObject's list directly, so the packets placed in
						// playerMonsterList are the same objects PlayerObject holds.
						foreach( Packet.PlayerMonsterPacket _playerMonster in PlayerObject.getInstance().PlayerMonsterList )
						{
								if( this.menuUIInfo.MonsterSortKind == MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL )
								{
										// An owned monster whose monsterId has no master entry is
										// added with skillId untouched.
										if( !monsterMasterDictionary.ContainsKey(_playerMonster.monsterId) )
										{
												playerMonsterList.Add( _playerMonster );
										}
										else
										{
												Packet.MonsterMasterPacket	_monsterMaster
														= monsterMasterDictionary[_playerMonster.monsterId];
												List<Packet.MonsterPassiveSkillPacket>	_monsterPassiveSkillPacketList
														= _monsterMaster.passiveSkillPacketList;
												//	モンスターが所持しているパッシブスキルを1つずつモンスターリストに加える.
												if( _monsterPassiveSkillPacketList.Count > 0 )
												{
														foreach( Packet.MonsterPassiveSkillPacket _monsterPassiveSkillPacket in _monsterPassiveSkillPacketList )
														{
																// skillId is written onto the player's own packet;
																// ReSortPlayerMonsterList and SetSkillView read it
																// from there to group by passive skill.
																_playerMonster.skillId = _monsterPassiveSkillPacket.passiveSkillId;
																playerMonsterList.Add( _playerMonster );
																break;	//	同じパケットを重ねて加えると全部が最後のスキルになるので、最初のスキルで1つだけ加える.
														}
												}
												else
												{
														// -1 marks a monster with no passive skill, which
														// SetSkillView labels with Menu_Common_NonProperty.
														_playerMonster.skillId = -1;
														playerMonsterList.Add( _playerMonster );
												}
										}
								}
								else
								{
										playerMonsterList.Add( _playerMonster );
								}
						}
						Debug.Log("playerMonsterList.Count = "+playerMonsterList.Count);
						// The owned-monster comparer gets true for the rarity, speed, stamina,
						// muid and dash value sorts and false for the skill and other sorts.
						bool _isDashValueSort = false;
						switch( this.menuUIInfo.MonsterSortKind )
						{
								case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.RARITY:
								case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.SPEED:
								case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.STAMINA:
								case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.MUID:
								case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.DASH_VALUE:
										_isDashValueSort = true;
										break;
						}
						IComparer<Packet.PlayerMonsterPacket> _playerMonsterComparer
								= new MonsterDash.Common.Monster.PlayerMonsterPacketComparer( this.menuUIInfo.MonsterSortKind, _isDashValueSort );
						// Sorted in place before regrouping; ReSortPlayerMonsterList keeps this
						// order inside each group.
						playerMonsterList.Sort( _playerMonsterComparer );

						if( this.menuUIInfo.IsMonsterSortDialogAttributeAllCheck )
						{//	全選択されていたらすべて有効化する.
								foreach( Packet.PlayerMonsterPacket _playerMonster in playerMonsterList )
								{
										// Clearing deactive here undoes a gray-out left on the
										// shared packets by a previous filter, since these are
										// PlayerObject's own packets.
										_playerMonster.deactive = false;
								}
						}
						else if( this.menuUIInfo.MonsterAttributeTypeCodeList.Count > 0 )
						{//	ソート条件（属性）を更新・反映する.
								//	一つ以上の項目が選択されていたら、invalidなものを後ろに入れる.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY )
								{
										monsterMasterList = ReSortMonsterMasterList(monsterMasterList);
								}
								else
								{
										// Matching monsters move to the front and the rest are
										// grayed and moved back, per skill group when a skill sort
										// is active.
										playerMonsterList = ReSortPlayerMonsterList( playerMonsterList );
								}

								//	属性アイコンの描画対象となる属性コードを設定する.
								foreach( Codes.AttributeTypeCode _attributeTypeCode in this.menuUIInfo.MonsterAttributeTypeCodeList )
								{
										// Same index rule as the beastiary branch:
										// AttributeTypeCode value equals the position in
										// attributeSpriteObjList.
										this.attributeSpriteObjList[(int)_attributeTypeCode].SetActive(true);
								}
								//	ソートする.
								this.attributeGrid.repositionNow	= true;
								this.attributeGrid.Reposition();
						}
				}

				this.boxItemList = new List<System.Object>();
				// All footer areas start hidden; the switch below turns on only the one the mode
				// needs and raises the list bottom to make room for it.
				this.fusionMaterialButtonArea.SetActive( false );
				this.evolutionMaterialButtonArea.SetActive( false );
				this.saleButtonArea.SetActive( false );
				this.collectTeamEditArea.gameObject.SetActive( false );

				// Each mode has its own builder, which also resets and recomputes monsterCount;
				// BEASTIARY uses the master list and every other mode the owned list.
				switch( this.status )
				{
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
								this.boxItemList = this.CreateTeamEditBoxItemList(playerMonsterList);
								break;
									case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
											this.collectTeamEditArea.gameObject.SetActive( true );
											this.boxItemList = this.CreateTeamEditBoxItemList(playerMonsterList);
											// Both the scroll panel and the drag area move up by
											// the footer height, so the last row is not covered
											// and the drag region matches the visible list.
											this.scrollViewPanel.bottomAnchor.absolute	+= 96;	//	Footerの高さ.
											this.dragArea.bottomAnchor.absolute	+= 96;	//	Footerの高さ.
											break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER:
								// The cached scroll value is cleared when the base monster is
								// being chosen, so a position saved by an earlier material screen
								// is not reused.
								this.boxItemList = this.CreateFusionMainBoxItemList(playerMonsterList);
								//	スクロールバーの値をリセットする.
								this.menuUIInfo.ScrollBarValue = 0f;
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER:
								this.boxItemList = this.CreateFusionMaterialBoxItemList(playerMonsterList);
								// Same sizing rule with a taller footer that holds the material
								// confirm button.
								this.scrollViewPanel.bottomAnchor.absolute	+= 150;	//	素材選択確定ボタンの高さ.
								this.dragArea.bottomAnchor.absolute	+= 150;	//	素材選択確定ボタンの高さ.
								this.fusionMaterialButtonArea.SetActive( true );
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER:
								this.boxItemList = this.CreateEvolutionMainBoxItemList(playerMonsterList);
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER:
								this.boxItemList = this.CreateEvolutionMaterialBoxItemList(playerMonsterList);
								this.scrollViewPanel.bottomAnchor.absolute	+= 150;
								this.dragArea.bottomAnchor.absolute	+= 150;
								this.evolutionMaterialButtonArea.SetActive( true );
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE:
								this.boxItemList = this.CreateSaleBoxItemList(playerMonsterList);
								this.scrollViewPanel.bottomAnchor.absolute	+= 120;
								this.dragArea.bottomAnchor.absolute	+= 120;
								this.saleButtonArea.SetActive( true );
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY:
								// The beastiary list uses master entries, so its items carry
								// monsterId and a muId of -1.
								this.boxItemList = this.CreateBeastiaryBoxItemList(monsterMasterList);
								break;
						default:
								// NONE and any mode without its own case fall back to the default
								// list, which keeps empty slots and may add the box extension
								// button.
								this.boxItemList = this.CreateDefaultBoxItemList(playerMonsterList);
								break;
				}

				// Passive, leader and action skill sorts use SetSkillView, which inserts a skill
				// name bar before each group; every other sort uses SetNormalView. The content
				// object is activated in both cases before data is set.
				if( this.status != Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY )
				{
					if( this.menuUIInfo.MonsterSortKind == MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL
						|| this.menuUIInfo.MonsterSortKind == MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL
						|| this.menuUIInfo.MonsterSortKind == MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL )
					{
						this.advancedListContentObj.SetActive(true);
						this.SetSkillView(this.boxItemList);
					}
					else
					{
						this.advancedListContentObj.SetActive(true);
						this.SetNormalView(this.boxItemList);
					}
				}
				else
				{
					if( this.menuUIInfo.MonsterBeastiarySortKind == MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL
						|| this.menuUIInfo.MonsterBeastiarySortKind == MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.LEADER_SKILL
						|| this.menuUIInfo.MonsterBeastiarySortKind == MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.ACTION_SKILL )
					{
						this.advancedListContentObj.SetActive(true);
						this.SetSkillView(this.boxItemList);
					}
					else
					{
						this.advancedListContentObj.SetActive(true);
						this.SetNormalView(this.boxItemList);
					}
				}

				// The count background is hidden in collect team edit; OnShowList,
				// OnClosedMonsterBoxDialog and OnClosedSortDialog all repeat this rule when they
				// restore it.
				if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT )
				{
						this.monsterCountBackgroundObj.SetActive(false);
				}
				else
				{
						this.monsterCountBackgroundObj.SetActive(true);
						if( this.monsterCount > this.maxPossessionCount )
						{//	モンスター所持数が最大値を超えている場合は色を変更する.
								// Over capacity, the count is wrapped in NGUI color markup; for
								// example 105 monsters with 100 slots shows the colored 105
								// followed by /100, while 80 monsters shows plain 80/100.
								this.monsterCountLabel.text = string.Format("[ff0000]{0}[-]/{1}", this.monsterCount, this.maxPossessionCount);
						}
						else
						{
								this.monsterCountLabel.text = string.Format("{0}/{1}", this.monsterCount, this.maxPossessionCount);
						}
				}

				// Scroll hint arrows stay hidden until OnValueChangeScrollBar reads the scroll bar
				// on a later frame.
				this.upSprite.enabled = false;
				this.downSprite.enabled = false;
		}


		void Start ()
		{
		}


		/* Update is called once per frame  */	
		void Update ()
		{
				// Each frame does exactly one of three things: poll the sell request, poll the
				// team edit request, or handle keys and scroll upkeep. While an API call is in
				// flight, key handling and move-in are skipped.
				if( this.isSellMonsterAPIConnect )
				{
						// Completion closes the network dialog opened in OnSaleWait;
						// OnClosedNetworkDialog is the handler that advances the FSM out of
						// SaleWait.
						if( this.sellMonsterApiClient.CheckUpdateComplete() )
						{
								this.isSellMonsterAPIConnect = false;
								this.commonDialogUIManager.OnCloseDialog ();
						}
				}
				else if( this.isTeamEditApiConnect && this.teamEditApiManager != null )
				{//	モンスターチーム編集APIマネージャの終了を待つ.
						switch( this.teamEditApiState )
						{
								// Start waits for the retry: DO_TEAM_EDIT re-enters
								// OnTeamEditInit, which starts the manager again and sets Waiting.
								case Common.MenuConstants.API_STATE.Start:
										break;
								case Common.MenuConstants.API_STATE.Waiting:
										if( this.teamEditApiManager.IsApiComplete() )
										{//	完了.
												// A completed call that gives no AllTeamPacket
												// leaves the state at Waiting, so it is checked
												// again next frame.
												if( this.teamEditApiManager.GetAllTeamPacket() != null )
												{//	モンスターチーム編集APIマネージャから正常値の取得が取れた場合はFinishへ.
														this.teamEditApiState = Common.MenuConstants.API_STATE.Finish;
												}
										}
										else if( this.teamEditApiManager.IsApiError()
												|| this.teamEditApiManager.IsApiMaintenance() )
										{//	エラー,メンテ.
												// On error or maintenance the manager's Retry and
												// GiveUp flags decide the next step; while neither
												// is set, the state stays Waiting and is polled
												// again.
												if( this.teamEditApiManager.Retry )
												{
														this.teamEditApiState = Common.MenuConstants.API_STATE.Start;
														this.SetUIManagerFsmEvent("DO_TEAM_EDIT");
												}
												else if( this.teamEditApiManager.GiveUp )
												{
														// Giving up stops polling and removes the dimming
														// layer before the FSM handles DO_GIVEUP.
														this.isTeamEditApiConnect	= false;
														this.shadowPanel.SetActive (false);

														this.SetUIManagerFsmEvent("DO_GIVEUP");
												}
										}
										break;
								case Common.MenuConstants.API_STATE.Finish:
										// Polling stops before DO_NEXT, which moves the FSM to the
										// team edit result state handled by OnTeamEditResult.
										this.isTeamEditApiConnect	= false;
										this.SetUIManagerFsmEvent("DO_NEXT");
										break;
								default:
										break;
						}
				}
				else
				{//	キー処理.
						// Android key handling runs only when no API call is in flight.
						this.CheckAndroidKeyTap();
						// Move-in starts once, on the first frame after OnInitialize has finished;
						// clearing isMoveInEnabled keeps it from firing again.
						if( this.isMoveInEnabled && this.isInitializeComplete )
						{
								this.isMoveInEnabled = false;
								this.SetMainRootFsmEvent( "DO_OBJECT_MOVE_IN" );
								this.SetUIManagerFsmEvent( "DO_NEXT" );
						}
						else
						{
								// Called every frame, so the scroll hint arrows track the scroll
								// bar without relying on change events.
								this.OnValueChangeScrollBar();
								//	スキルでソートした場合にGridの中央揃えが左に寄っちゃうので無理やり中央に置く.
								if( this.isShowInformationPanel && advancedListContentObj.activeSelf )
								{
										// Reset every frame while the list is shown, so the offset
										// wins over any layout pass that moved the content.
										this.advancedListContentObj.transform.localPosition	= new Vector3(-7,0,0);
								}
						}
				}
		}


		/** モンスターボックスリストを作成する.
		 * @param list プレイヤー所持モンスターリスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateTeamEditBoxItemList(List<Packet.PlayerMonsterPacket> list)
		{
				// Builds items for TEAM_EDIT and COLLECT_TEAM_EDIT. In TEAM_EDIT it may put a
				// remove icon first, then marks members of the edited team as TARGET or USING;
				// collect edit lists every owned monster unmarked.
				List<System.Object>	_ret = new List<System.Object>();
				List<long>	_teamEditorTargetTeamBlockIDList = new List<long>();
				MonsterTeamEditData	_monsterTeamEditSelectedData
						= this.monsterDataCache.MonsterTeamEditSelectedData;

				// The selected slot is described by TeamId, SlotId and MuId, where MuId -1 means
				// the slot is empty.
				int	_mainTeamId = _monsterTeamEditSelectedData.TeamId;
				int	_slotId = _monsterTeamEditSelectedData.SlotId;
				long	_mainMuId = _monsterTeamEditSelectedData.MuId;
				Debug.Log( "teamId ["+_mainTeamId+"], slotId ["+_slotId+"], muId ["+_mainMuId+"]" );

				Dictionary<int,Packet.TeamPacket>	teamDictionary = PlayerObject.getInstance().TeamDictionary;
				// If the team id is not in TeamDictionary the member list stays empty, so no
				// monster is marked TARGET or USING.
				if( teamDictionary.ContainsKey( _mainTeamId ) )
				{
						Packet.TeamPacket	_teamPacket
								= teamDictionary[_mainTeamId];
						_teamEditorTargetTeamBlockIDList = _teamPacket.playerMonsterMuidList;
				}

				// Reset on each build. It is set only for team 0 with an empty selected slot; for
				// example if team 0 slot 0 holds muid 500 and the player opened an empty sub slot,
				// muid 500 is grayed out below and OnTapMonster ignores taps on it.
				this.team1LeaderMonsterMuid	= -1;
				if( _mainTeamId == 0	&& _mainMuId == -1 )
				{
						this.team1LeaderMonsterMuid	= teamDictionary[0].playerMonsterMuidList[0];
				}

				switch( this.status )
				{
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
								// The remove icon appears only when the slot is not team 0's first
								// slot and is occupied; for team 1 slot 0 holding muid 42 the list
								// starts with it, for team 0 slot 0 it never does.
								if( ( _mainTeamId != 0 || _slotId != 0 ) )
								{
										if( _monsterTeamEditSelectedData.MuId != -1 )
										{
												MonsterBoxItemData	_monsterBoxItemData = new MonsterBoxItemData
														{
																muId = -1, status = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.TEAM_EDIT_REMOVE
														};
												_ret.Add (_monsterBoxItemData);			//	リストの先頭にはずすアイコンを配置.
										}
								}
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
								break;
				}

				this.monsterCount = 0;
				foreach( Packet.PlayerMonsterPacket playerMonster in list )
				{
						// Entries with muid -1 are empty slots and are left out of team edit
						// lists.
						if( playerMonster.muid == -1	)
						{
								continue;
						}

						Menu.Common.MenuConstants.MONSTER_ICON_STATUS monsterIconStatus
								= Menu.Common.MenuConstants.MONSTER_ICON_STATUS.NONE;
						switch( this.status )
						{
								case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
										// Only members of the edited team are marked: the monster
										// in the selected slot is TARGET, its teammates are USING,
										// and monsters in other teams stay NONE.
										if( _teamEditorTargetTeamBlockIDList.Contains(playerMonster.muid) )
										{
												if( _mainMuId	!= -1	&&	_mainMuId	== playerMonster.muid )
												{
														monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.TARGET;
												}
												else
												{
														monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING;
												}
										}
										break;
								case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
										break;
						}

						// isGrayOut starts from the deactive flag that the attribute filter left
						// on the packet.
						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = playerMonster.muid, status = monsterIconStatus, isGrayOut = playerMonster.deactive
							};
						// In TEAM_EDIT the team 0 first-slot monster is forced gray when
						// team1LeaderMonsterMuid is set, whatever the filter said.
						if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT
									&& this.team1LeaderMonsterMuid != -1
									&& this.team1LeaderMonsterMuid == playerMonster.muid
									)
						{
								monsterBoxItemData.isGrayOut	= true;
						}
						_ret.Add (monsterBoxItemData);

						//	BEN03-1028 Status の BOX数は playerMonster.monsterStatusCode == 1 のものを計算.
						if( playerMonster.monsterStatusCode == Codes.MonsterStatusCode.SET )
						{
								// Only SET-status monsters are counted, so monsters with another
								// status still appear in the list but do not count toward the box
								// total shown in the label.
								this.monsterCount++;
						}
				}

				return _ret;
		}


		/** 強化モンスター選択のモンスターリストを作成する.
		 * @param list プレイヤー所持モンスターリスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateFusionMainBoxItemList(List<Packet.PlayerMonsterPacket> list)
		{
				// Builds items for picking the fusion base; monsters in any team are marked USING
				// but stay selectable.
				List<System.Object> _ret = new List<System.Object>();

				Dictionary<int,Packet.TeamPacket> teamDictionary = PlayerObject.getInstance().TeamDictionary;
				List<long> teamMuIdList = new List<long>();
				// Members of every team are merged into one list; only Contains is used on it, so
				// duplicates do not matter.
				foreach( KeyValuePair<int,Packet.TeamPacket> _team in teamDictionary )
				{
						teamMuIdList.AddRange( _team.Value.playerMonsterMuidList );
				}

				this.monsterCount = 0;
				foreach( Packet.PlayerMonsterPacket playerMonster in list )
				{
						if( playerMonster.muid == -1 )
						{
								continue;
						}

						Menu.Common.MenuConstants.MONSTER_ICON_STATUS monsterIconStatus
								= Menu.Common.MenuConstants.MONSTER_ICON_STATUS.NONE;
						// USING is only an icon state here; unlike the material and sale lists,
						// team members are not grayed out.
						if( teamMuIdList.Contains( playerMonster.muid ) )
						{
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING;
						}

						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = playerMonster.muid, status = monsterIconStatus, isGrayOut = playerMonster.deactive
							};
						_ret.Add( monsterBoxItemData );

						//	BEN03-1028 Status の BOX数は playerMonster.monsterStatusCode == 1 のものを計算.
						if( playerMonster.monsterStatusCode == Codes.MonsterStatusCode.SET )
						{
								this.monsterCount++;
						}
				}

				return _ret;
		}


		/** 強化モンスター素材選択のモンスターリストを作成する.
		 * @param list プレイヤー所持モンスターリスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateFusionMaterialBoxItemList(List<Packet.PlayerMonsterPacket> list)
		{
				// Builds items for picking fusion materials: the chosen base is marked TARGET,
				// team members are marked USING and grayed, and locked monsters are dropped from
				// the pending material selection.
				List<System.Object> _ret = new List<System.Object>();

				// The base muid comes from the cache written by OnTapMonster in
				// FUSION_SELECT_MAIN_MONSTER mode.
				long mainMuId = monsterDataCache.MonsterFusionMainMuId;

				Dictionary<int,Packet.TeamPacket> teamDictionary = PlayerObject.getInstance().TeamDictionary;
				List<long> teamMuIdList = new List<long>();
				foreach( KeyValuePair<int,Packet.TeamPacket> _team in teamDictionary )
				{
						teamMuIdList.AddRange( _team.Value.playerMonsterMuidList );
				}

				// Lock list is read from player prefs on every build, so a lock set on another
				// screen applies as soon as this list is built.
				PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
				List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;

				this.monsterCount = 0;
				foreach( Packet.PlayerMonsterPacket playerMonster in list )
				{
						if( playerMonster.muid == -1 )
						{
								continue;
						}

						Menu.Common.MenuConstants.MONSTER_ICON_STATUS monsterIconStatus
								= Menu.Common.MenuConstants.MONSTER_ICON_STATUS.NONE;
						// The base is marked TARGET but keeps its filter gray state; OnTapMonster
						// still treats a tap on it as a detail request.
						if( mainMuId == playerMonster.muid )
						{//	強化ベースに選択されていたら強化ベース.
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.TARGET;
						}
						else if( teamMuIdList.Contains( playerMonster.muid ) )
						{//	所属部隊が選択されていたら所属部隊.
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING;
								// deactive is written onto the packet in PlayerObject's list, not
								// only onto this item, so the gray state stays on that packet
								// until a filter or all-check clears it.
								playerMonster.deactive = true;
						}

						//	前回の素材選択で出現したNewが残ってるモンスターがいたら消す.
						if( lockMonsterMuIdList.Contains( playerMonster.muid ) )
						{
								// A locked monster is removed from the temporary material
								// selection, so a pick saved before the lock does not carry into
								// the next reload.
								if( monsterDataCache.TempMonsterFusionMaterialMuIdList != null
										&& monsterDataCache.TempMonsterFusionMaterialMuIdList.Contains( playerMonster.muid ) )
								{
										monsterDataCache.TempMonsterFusionMaterialMuIdList.Remove(playerMonster.muid);
								}
						}

						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = playerMonster.muid, status = monsterIconStatus, isGrayOut = playerMonster.deactive
							};
						_ret.Add( monsterBoxItemData );

						//	BEN03-1028 Status の BOX数は playerMonster.monsterStatusCode == 1 のものを計算.
						if( playerMonster.monsterStatusCode == Codes.MonsterStatusCode.SET )
						{
								this.monsterCount++;
						}
				}

				return _ret;
		}


		/** 進化モンスター選択のモンスターリストを作成する.
		 * @param list プレイヤー所持モンスターリスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateEvolutionMainBoxItemList(List<Packet.PlayerMonsterPacket> list)
		{
				// Builds items for picking the evolution base: monsters with no evolution entries
				// are left out, team members are marked USING, and monsters whose materials are
				// not ready are grayed.
				List<System.Object> _ret = new List<System.Object>();

				//	パーティに使用しているモンスターID一覧の取得.
				Dictionary<int,Packet.TeamPacket> teamDictionary = PlayerObject.getInstance().TeamDictionary;
				List<long> teamMuIdList = new List<long>();
				foreach( KeyValuePair<int,Packet.TeamPacket> _team in teamDictionary )
				{
						teamMuIdList.AddRange( _team.Value.playerMonsterMuidList );
				}


				this.monsterCount = 0;
				foreach( Packet.PlayerMonsterPacket playerMonster in list )
				{
						if( playerMonster.muid == -1 )
						{
								continue;
						}

						//	マスター情報からモンスター情報を入手.
						Packet.MonsterMasterPacket	monsterMaster
								= masterDataContainer.MonsterMasterDictionary[playerMonster.monsterId];

						//	モンスターが進化させられるか判定
						if(		monsterMaster.monsterEvolutionEntityList == null
								||	monsterMaster.monsterEvolutionEntityList.Count == 0		)
						{
								// A monster with a null or empty evolution list cannot evolve, so
								// it is not shown at all and not counted.
								continue;
						}

						Menu.Common.MenuConstants.MONSTER_ICON_STATUS monsterIconStatus
								= Menu.Common.MenuConstants.MONSTER_ICON_STATUS.NONE;
						if( teamMuIdList.Contains( playerMonster.muid ) )
						{
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING;
						}
						//	進化材料の準備ができているかチェック
						if( !checkEvolutionEnabled( playerMonster.muid, teamMuIdList ) )
						{
								// Grayed when checkEvolutionEnabled finds no evolution entry whose
								// materials the player currently has; the team list is passed so
								// team members are not counted as material.
								playerMonster.deactive	= true;
						}


						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = playerMonster.muid, status = monsterIconStatus, isGrayOut = playerMonster.deactive
							};
						_ret.Add( monsterBoxItemData );

						//	BEN03-1028 Status の BOX数は playerMonster.monsterStatusCode == 1 のものを計算.
						if( playerMonster.monsterStatusCode == Codes.MonsterStatusCode.SET )
						{
								monsterCount++;
						}
				}

				return _ret;
		}


		/** 進化モンスター素材選択のモンスターリストを作成する.
		 * @param list プレイヤー所持モンスターリスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateEvolutionMaterialBoxItemList( List<Packet.PlayerMonsterPacket> list )
		{
				List<System.Object> _ret = new List<System.Object>();

				// The base muid and the required species both come from the cache set by the
				// evolution top screen.
				long mainMuId = monsterDataCache.MonsterEvolutionMainMuId;
				int needMonsterId = monsterDataCache.MonsterEvolutionMaterialMonsterId;

				Dictionary<int,Packet.TeamPacket> teamDictionary = PlayerObject.getInstance().TeamDictionary;
				List<long> teamMuIdList = new List<long>();
				foreach( KeyValuePair<int,Packet.TeamPacket> _team in teamDictionary )
				{
						teamMuIdList.AddRange( _team.Value.playerMonsterMuidList );
				}

				PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
				List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;

				this.monsterCount = 0;
				foreach( Packet.PlayerMonsterPacket playerMonster in list )
				{
						if( playerMonster.muid == -1 )
						{
								continue;
						}

						// Only monsters of the required material species are listed; every other
						// owned monster is skipped and not counted.
						if( playerMonster.monsterId != needMonsterId )
						{
							continue;
						}

						Menu.Common.MenuConstants.MONSTER_ICON_STATUS monsterIconStatus
								= Menu.Common.MenuConstants.MONSTER_ICON_STATUS.NONE;
						if( mainMuId == playerMonster.muid )
						{//	強化ベースに選択されていたら強化ベース.
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.TARGET;
								// The base is both marked TARGET and grayed, so it cannot be
								// picked as its own material.
								playerMonster.deactive = true;
						}
						else if( teamMuIdList.Contains( playerMonster.muid ) )
						{//	所属部隊が選択されていたら所属部隊.
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING;
								// Team members are grayed on the shared packet, as in the fusion
								// material list.
								playerMonster.deactive = true;
						}

						//	前回の素材選択で出現したNewが残ってるモンスターがいたら消す.
						if( lockMonsterMuIdList.Contains( playerMonster.muid ) )
						{
								// Locked monsters are dropped from the temporary evolution
								// material selection, matching the fusion material rule.
								if( monsterDataCache.TempMonsterEvolutionMaterialMuIdList != null
										&& monsterDataCache.TempMonsterEvolutionMaterialMuIdList.Contains( playerMonster.muid ) )
								{
										monsterDataCache.TempMonsterEvolutionMaterialMuIdList.Remove(playerMonster.muid);
								}	
						}

						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = playerMonster.muid, status = monsterIconStatus, isGrayOut = playerMonster.deactive
							};
						_ret.Add( monsterBoxItemData );

						//	BEN03-1028 Status の BOX数は playerMonster.monsterStatusCode == 1 のものを計算.
						if( playerMonster.monsterStatusCode == Codes.MonsterStatusCode.SET )
						{
								this.monsterCount++;
						}
				}

				return _ret;
		}


		/** 売却モンスター選択のモンスターリストを作成する.
		 * @param list プレイヤー所持モンスターリスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateSaleBoxItemList( List<Packet.PlayerMonsterPacket> list )
		{
				List<System.Object> _ret = new List<System.Object>();

				// Builds items for picking monsters to sell: team members are marked USING and
				// grayed, and locked monsters are dropped from the pending sale selection.
				Dictionary<int,Packet.TeamPacket> teamDictionary = PlayerObject.getInstance().TeamDictionary;
				List<long> teamMuIdList = new List<long>();
				foreach( KeyValuePair<int,Packet.TeamPacket> _team in teamDictionary )
				{
						teamMuIdList.AddRange( _team.Value.playerMonsterMuidList );
				}

				PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
				List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;

				this.monsterCount = 0;
				foreach( Packet.PlayerMonsterPacket playerMonster in list )
				{
						if( playerMonster.muid == -1 )
						{
								continue;
						}

						Menu.Common.MenuConstants.MONSTER_ICON_STATUS monsterIconStatus
								= Menu.Common.MenuConstants.MONSTER_ICON_STATUS.NONE;
						if( teamMuIdList.Contains( playerMonster.muid ) )
						{
								// Team members are grayed on the shared packet, so OnTapMonster
								// opens details for them instead of adding them to the sale list.
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING;
								playerMonster.deactive = true;
						}

						//	前回の素材選択で出現したNewが残ってるモンスターがいたら消す.
						if( lockMonsterMuIdList.Contains( playerMonster.muid ) )
						{
								// A locked monster is removed from the temporary sale selection
								// before the list is shown.
								if( monsterDataCache.TempMonsterSaleMuIdList != null
										&& monsterDataCache.TempMonsterSaleMuIdList.Contains( playerMonster.muid ) )
								{
										monsterDataCache.TempMonsterSaleMuIdList.Remove(playerMonster.muid);
								}
						}

						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = playerMonster.muid, status = monsterIconStatus, isGrayOut = playerMonster.deactive
							};
						_ret.Add( monsterBoxItemData );

						//	BEN03-1028 Status の BOX数は playerMonster.monsterStatusCode == 1 のものを計算.
						if( playerMonster.monsterStatusCode == Codes.MonsterStatusCode.SET )
						{
								this.monsterCount++;
						}
				}

				return _ret;
		}


		/** モンスター図鑑のモンスターリストを作成する.
		 * @param monsterMasterList モンスター図鑑リスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateBeastiaryBoxItemList(List<Packet.MonsterMasterPacket> monsterMasterList)
		{
				// Builds beastiary items from master entries: muId is -1, monsterId identifies the
				// entry, and isGrayOut carries the filter flag set on the master packet.
				List<System.Object> ret = new List<System.Object>();
				foreach( Packet.MonsterMasterPacket _monsterMaster in monsterMasterList )
				{
						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = -1, monsterId = _monsterMaster.monsterId, isGrayOut = _monsterMaster.deactive
							};
						ret.Add( monsterBoxItemData );
				}

				Packet.AllPlayerBeastiaryPacket _allPlayerBeastiaryPacket
						= this.menuUIInfo.AllPlayerBeastiary;
				// The count comes from the server's beastiary count rather than from this list, so
				// filtering or sorting does not change it.
				this.monsterCount = _allPlayerBeastiaryPacket.beastiaryCount;
				return ret;
		}


		/** プレイヤー所持モンスターリストを作成する.
		 * @param list プレイヤー所持モンスターリスト.
		 * @return リスト.
		 */
		private List<System.Object> CreateDefaultBoxItemList(List<Packet.PlayerMonsterPacket> list)
		{
				// Builds the plain box list: empty slots with muid -1 are kept with monsterId -1,
				// team members are marked USING, and an extension button may be appended.
				List<System.Object> ret = new List<System.Object>();

				Dictionary<int,Packet.TeamPacket> teamDictionary = PlayerObject.getInstance().TeamDictionary;
				List<long> teamMuIdList = new List<long>();
				foreach( KeyValuePair<int,Packet.TeamPacket> _team in teamDictionary )
				{
						teamMuIdList.AddRange( _team.Value.playerMonsterMuidList );
				}

				this.monsterCount = 0;
				foreach( Packet.PlayerMonsterPacket playerMonster in list )
				{
						// Unlike the mode lists, entries with muid -1 are not skipped here; they
						// stay in the list as empty slots.
						Menu.Common.MenuConstants.MONSTER_ICON_STATUS monsterIconStatus
								= Menu.Common.MenuConstants.MONSTER_ICON_STATUS.NONE;
						if( teamMuIdList.Contains( playerMonster.muid ) )
						{
								monsterIconStatus = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING;
						}

						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = playerMonster.muid,
								monsterId = ( playerMonster.muid == -1 ) ? -1 : playerMonster.monsterId,
								status = monsterIconStatus,
								isGrayOut = playerMonster.deactive
							};
						ret.Add( monsterBoxItemData );

						//	BEN03-1028 Status の BOX数は playerMonster.monsterStatusCode == 1 のものを計算.
						if( playerMonster.monsterStatusCode == Codes.MonsterStatusCode.SET )
						{
								this.monsterCount++;
						}
				}
				//	100が拡張超えてると規約的に真っ黒になるのでだめ.
				if( list.Count < this.masterDataContainer.GameDesign.maxMonsterBox )
				{//	一番下に拡張ボタンを配置する.
						// The extension button is added when the list, empty slots included, is
						// shorter than GameDesign.maxMonsterBox; for example 95 entries with a
						// maximum of 100 gets the button, 100 entries does not.
						MonsterBoxItemData monsterBoxItemData = new MonsterBoxItemData
							{
								muId = -1, status = Menu.Common.MenuConstants.MONSTER_ICON_STATUS.EXTENSION_MONSTER_BOX
							};
						ret.Add( monsterBoxItemData );
				}
				return ret;
		}


		/** ---------イベント発行---------. */


		/** 初期化が完了したとき呼ばれるイベント. */
		public void OnInitialize()
		{
				// Runs after Awake once the FSM reports initialization. It loads the mode's
				// working selection from the cache, fills the footer, sets the scroll position,
				// and finally sets isInitializeComplete so Update can start the move-in.
				this.menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_MONSTER_BOX;
				switch( status )
				{
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
								this.monsterTeamEditSelectedData = this.monsterDataCache.MonsterTeamEditSelectedData;
								GameObject _monsterTeamEditObj = this.monsterBoxDialog.GetComponent<MenuDialog.MonsterBoxDialog>().TeamEdit;
								this.monsterTeamEditChangeConfirm = _monsterTeamEditObj.GetComponent<MonsterTeamEditChangeConfirm>();

								MonsterTeamEditInfo _teamEditInfoBefore;
								MonsterTeamEditInfo _teamEditInfoAfter;
								// Slot 0 uses the leader before/after pair and any other slot the
								// sub pair; before holds the current occupant and after starts
								// empty (-1) until OnTapMonster fills it.
								if( this.monsterTeamEditSelectedData.SlotId == 0 )
								{//	リーダー.
										_teamEditInfoBefore = this.monsterTeamEditChangeConfirm.leaderBefore;
										_teamEditInfoAfter	= this.monsterTeamEditChangeConfirm.leaderAfter;
								}
								else
								{//	サブ.
										_teamEditInfoBefore	= this.monsterTeamEditChangeConfirm.subBefore;
										_teamEditInfoAfter	= this.monsterTeamEditChangeConfirm.subAfter;
								}

								_teamEditInfoBefore.set(monsterTeamEditSelectedData.TeamId, monsterTeamEditSelectedData.SlotId, monsterTeamEditSelectedData.MuId);
								_teamEditInfoAfter.set(monsterTeamEditSelectedData.TeamId, monsterTeamEditSelectedData.SlotId, -1);
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
								// When returning from a reload of this screen the in-progress list
								// is kept; otherwise a fresh list is seeded from the team.
								if( this.monsterDataCache.IsMonsterCollectTeamEditContinue )
								{
										this.monsterCollectTeamEditorMuIdList = this.monsterDataCache.MonsterCollectTeamEditMuIdList;
								}
								else
								{
										// The cache and this field share one list object, so later
										// edits through either are seen by both.
										this.monsterDataCache.MonsterCollectTeamEditMuIdList = new List<long>();
										this.monsterCollectTeamEditorMuIdList = this.monsterDataCache.MonsterCollectTeamEditMuIdList;

										// TeamList is indexed by the selected team id, so the id
										// is used as a position in the list; for team 2 with slots
										// [10, 11, -1] the new list becomes [10, 11, -1].
										List<Packet.TeamPacket>	_teamList = PlayerObject.getInstance().TeamList;
										int	_teamId	= this.monsterDataCache.MonsterTeamEditSelectedData.TeamId;
										List<long>	_playerMonsterMuidList
												= _teamList[_teamId].playerMonsterMuidList;
										foreach( long _muId in _playerMonsterMuidList )
										{
												this.monsterCollectTeamEditorMuIdList.Add( _muId );
										}
										// Set so the next reload, such as after a sort change,
										// resumes the in-progress list instead of reseeding it.
										this.monsterDataCache.IsMonsterCollectTeamEditContinue = true;
								}
								this.collectTeamEditArea.UpdateInfo( this.monsterCollectTeamEditorMuIdList );
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER:
								this.monsterFusionMainMuId = this.monsterDataCache.MonsterFusionMainMuId;
								// A temporary list left by earlier taps wins; otherwise the
								// committed list is copied, so taps here do not change the
								// committed list until OK stores it.
								this.monsterFusionMaterialMuIdList	= this.monsterDataCache.TempMonsterFusionMaterialMuIdList;
								if( this.monsterFusionMaterialMuIdList == null )
								{
										this.monsterFusionMaterialMuIdList	= new List<long>();
										if( this.monsterDataCache.MonsterFusionMaterialMuIdList != null )
										{
												this.monsterFusionMaterialMuIdList.AddRange( this.monsterDataCache.MonsterFusionMaterialMuIdList );
										}
								}	
								// The footer needs MonsterFusionMainMuId to be a key of
								// PlayerMonsterDictionary and MonsterFusionMaterialMuIdList to be
								// set, which the lines above ensure.
								updateMonsterFusionMaterialBtnArea();
								Debug.Log("monsterFusionMaterialMuIdList.Count = "+monsterFusionMaterialMuIdList.Count);
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER:
							this.monsterEvolutionMainMuId = this.monsterDataCache.MonsterEvolutionMainMuId;
							// Same rule as fusion: a temporary list wins, otherwise the committed
							// list for the current page and material species is copied.
							this.monsterEvolutionMaterialMuIdList = this.monsterDataCache.TempMonsterEvolutionMaterialMuIdList;
								if(	this.monsterEvolutionMaterialMuIdList == null	)
								{
									int _nowPageNo = this.monsterDataCache.MonsterEvolutionMaterialPageNo;
									Dictionary<int,List<long>> _monsterEvolutionMaterialMuIdListDic
											= this.monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic[_nowPageNo];
									int	_monsterId	= this.monsterDataCache.MonsterEvolutionMaterialMonsterId;
									this.monsterEvolutionMaterialMuIdList	= new List<long>();
									// The committed list is looked up by the material species id
									// inside the page's dictionary.
									if( _monsterEvolutionMaterialMuIdListDic[_monsterId] != null )
									{
											this.monsterEvolutionMaterialMuIdList.AddRange(_monsterEvolutionMaterialMuIdListDic[_monsterId]);
									}
								}
								updateMonsterEvolutionMaterialBtnArea();
								Debug.Log("monsterEvolutionMaterialMuIdList.Count = "+monsterEvolutionMaterialMuIdList.Count);
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE:
								// Temporary sale selection wins; otherwise the committed sale list
								// is copied, or an empty list is used when there is none.
								this.monsterSaleMuIdList = this.monsterDataCache.TempMonsterSaleMuIdList;
								if( this.monsterSaleMuIdList == null )
								{
										this.monsterSaleMuIdList	= new List<long>();
										if( this.monsterDataCache.MonsterSaleMuIdList != null )
										{
												this.monsterSaleMuIdList.AddRange( this.monsterDataCache.MonsterSaleMuIdList );
										}
								}
								updateMonsterSaleBtnArea();
								Debug.Log("monsterSaleMuIdList.Count = "+monsterSaleMuIdList.Count);
								break;
						default:
								break;
				}

				// Coming back to material selection from the fusion top keeps the scroll position
				// cached by OnValueChangeScrollBar; the cache is then cleared so it is used only
				// once.
				if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER
					&& this.menuUIInfo.BeforeScene == SceneNameDefine.SCENE.MAIN_MONSTER_FUSION_TOP )
				{//	強化ベース→素材選択に遷移してきたときは直前の位置を維持する.
					this.uiScrollBarObj.GetComponent<UIScrollBar>().value = this.menuUIInfo.ScrollBarValue;
					this.menuUIInfo.ScrollBarValue = 0f;
				}
				else
				{//	初期位置に遷移したのであれば、初期位置にスクロールバーを戻す.
					// Any other entry starts at the top of the list.
					this.uiScrollBarObj.GetComponent<UIScrollBar>().value = 0f;
				}

				// Update waits for this flag before sending the move-in events.
				this.isInitializeComplete = true;
		}


		/** ElementOut_ListInformationPanel実行中のとき呼ばれるイベント. */
		private void OnShowList()
		{
				// Called whenever the list is shown again, including after a dialog closes; it
				// resets dialogKind, restores list-only UI, and re-enables taps and the date
				// change check.
				this.dialogKind		= DIALOG_KIND.NONE;
				this.listInformationPanelObj.SetActive( true );
				this.attributeGrid.gameObject.SetActive( true );
				this.monsterCountBackgroundObj.SetActive( true );

				switch( this.status )
				{
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE:
								this.saleButtonArea.SetActive( true );
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
		          // Collect team edit hides the count background again, because the line above
		          // turned it on for every mode.
		          this.monsterCountBackgroundObj.SetActive( false );
								break;
						default:
								break;
				}

				//	ボタン操作を有効化する.
				this.menuUIInfo.IsButtonTapEnabled	= true;
				//	日付変更チェックを開始する.
				this.menuUIInfo.IsDateChangeCheckEnabled	= true;
				// Enables the scroll hint logic in OnValueChangeScrollBar and the content offset
				// in Update.
				this.isShowInformationPanel	= true;
		}


		/** ElementOut_Dialog実行中のとき呼ばれるイベント. */
		private void OnShowDialog()
		{
				//	日付変更チェックを停止する.
				this.menuUIInfo.IsDateChangeCheckEnabled = false;
				// Hides the list UI and opens whichever dialog dialogKind names; the date change
				// check is stopped while it is open.
				this.listInformationPanelObj.SetActive( false );
				switch( this.dialogKind )
				{
						case DIALOG_KIND.MONSTER_BOX:
								// The monster box dialog covers the attribute icons and count, so
								// both are hidden while it is open.
								this.attributeGrid.gameObject.SetActive( false );
								this.monsterCountBackgroundObj.SetActive( false );
								//	背景ダイアログに応じてコンテンツVisibilityを切り替える.
								this.monsterBoxDialogCameraObj.SetActive(true);
								// All content panels are reset first so a panel left on by an
								// earlier mode is not shown.
								MenuDialog.MonsterBoxDialog _monsterBoxDialog	= this.monsterBoxDialog.gameObject.GetComponent<MenuDialog.MonsterBoxDialog>();
								_monsterBoxDialog.TeamEdit.SetActive( false );
								_monsterBoxDialog.Fusion.SetActive( false );
								_monsterBoxDialog.Evolution.SetActive( false );
								_monsterBoxDialog.Box.SetActive( false );
								switch( this.status )
								{
										case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
												_monsterBoxDialog.TeamEdit.SetActive( true );
												MonsterTeamEditChangeConfirm _monsterTeamEditChangeConfirm = _monsterBoxDialog.TeamEdit.gameObject.GetComponent<MonsterTeamEditChangeConfirm>();
												long _monsterTeamEditSelectedMuId = -1;
												// For slot 0 the leader view is shown, for other
												// slots the sub view; the before muid of that view
												// decides the OK button label below.
												if( this.monsterDataCache.MonsterTeamEditSelectedData.SlotId == 0 )
												{//	リーダー.
														_monsterTeamEditChangeConfirm.leaderObj.SetActive( true );
														_monsterTeamEditChangeConfirm.subObj.SetActive( false );

														_monsterTeamEditSelectedMuId
																= _monsterTeamEditChangeConfirm.leaderBefore.muId;
												}
												else
												{//	サブ.
														_monsterTeamEditChangeConfirm.leaderObj.SetActive( false );
														_monsterTeamEditChangeConfirm.subObj.SetActive( true );

														_monsterTeamEditSelectedMuId
																= _monsterTeamEditChangeConfirm.subBefore.muId;
												}

												UILabel okBtnLabel = _monsterTeamEditChangeConfirm.OkBtnLabel;
												// An empty before slot gets the
												// Menu_Monster_IWantToThis label, an occupied slot
												// gets Menu_Monster_IWantToChange.
												if( _monsterTeamEditSelectedMuId == -1 )
												{//	選択してるモンスターが空きスロットのとき.
														okBtnLabel.text	= Sdk.NguiEx.ExLocalization.Get("Menu_Monster_IWantToThis");
												}
												else
												{//	空きスロット以外のモンスターをタップしていたとき.
														okBtnLabel.text	= Sdk.NguiEx.ExLocalization.Get("Menu_Monster_IWantToChange");
												}
												break;
										case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER:
												_monsterBoxDialog.Fusion.SetActive( true );
												break;
										case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE:
											// The sale footer is hidden while the confirmation is
											// open; OnClosedMonsterBoxDialog shows it again on YES
											// and OnClosedErrorDialog on error.
											this.saleButtonArea.SetActive( false );

											_monsterBoxDialog.Sale.SetActive( true );
											// The confirmation is built from the live sale list,
											// the same list OnSaleInit sends.
											_monsterBoxDialog.Sale.GetComponent<MonsterSaleConfirm>().Initialize( monsterSaleMuIdList );
												
												break;
										default:
												break;
								}
								//	背景ダイアログのイベントを受け取るオブジェクトを設定する.
								_monsterBoxDialog.DialogParentObj = this.gameObject;
								// The dialog parent is set just before opening so its close event
								// reaches OnClosedMonsterBoxDialog.
								_monsterBoxDialog.OnOpenDialog();
								break;
						case DIALOG_KIND.SORT:
								this.attributeGrid.gameObject.SetActive( false );
								this.monsterCountBackgroundObj.SetActive( false );
								// The sort dialog is opened in beastiary form or owned-monster
								// form depending on the mode.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY )
								{
										this.sortDialog.Initialize(
												Common.Dialog.SortDialog.SORT_DIALOG_KIND.BEASTIARY );
								}
								else
								{
										this.sortDialog.Initialize(
												Common.Dialog.SortDialog.SORT_DIALOG_KIND.MONSTER );
								}
								this.sortDialog.gameObject.SetActive( true );	//	mUICamera
								this.sortDialog.OnOpenDialog();
								// The dimming layer stays on until OnClosedSortDialog hides it or
								// a sort change reloads the scene.
								this.shadowPanel.SetActive (true);
								break;
						default:
								break;
				}
		}


		/** Init_Sale時に 実行中のとき呼ばれるイベント. */
		private void OnSaleInit()
		{
				// Starts the sell request with the current sale list and advances the FSM at once;
				// completion is picked up later by Update through isSellMonsterAPIConnect.
				this.sellMonsterApiClient = new Assets.Script.ApiClient.SellMonsterApiClient ();

				Packet.SellMonsterPacket _sellMonsterPacket = new Packet.SellMonsterPacket ();
				// The request uses the live MonsterSaleMuIdList, so the list should not change
				// while the request is pending.
				_sellMonsterPacket.sellMonsterMuidList	= MonsterSaleMuIdList;

				this.sellMonsterApiClient.Request (_sellMonsterPacket);
			
				this.SetUIManagerFsmEvent("DO_NEXT");
		}

		/** Wait_Sale時に実行中のイベント.*/
		private void OnSaleWait()
		{
				// Shows the network dialog; Update closes it when the sell client reports
				// completion.
				this.commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.NETWORK,
				                                         2f, false);
				this.StartCoroutine (this.AsyncSale ());
		}
		private IEnumerator AsyncSale()
		{
				// The flag is set before the loop, so the loop ends on its first check; Update
				// does the actual polling of the sell request.
				this.isSellMonsterAPIConnect = true;

				while (!this.isSellMonsterAPIConnect) yield return null;
		}


		/** Result_Sale時に実行中のイベント.*/
		private void OnSaleResult()
		{
				// Error is checked before maintenance, and either one sends the FSM to its error
				// path without touching player data.
				if (this.sellMonsterApiClient.CheckError ())
				{
						this.errPacket = this.sellMonsterApiClient.ErrorPacket;

						this.errKind = ERROR_KIND.API;
						this.SetUIManagerFsmEvent ("DO_ERROR");
						return;
				}
				
				if (this.sellMonsterApiClient.CheckMaintenance ())
				{
						this.maintenancePacket = this.sellMonsterApiClient.MaintenancePacket;
						
						this.errKind = ERROR_KIND.MAINTENANCE;
						this.SetUIManagerFsmEvent ("DO_MAINTENANCE");
						return;
				}

				//	結果取得.
				PlayerObject _playerObject = PlayerObject.getInstance();
				// On success the server's monster list and status replace PlayerObject's copies.
				Packet.SellMonsterResultPacket	_sellMonsterResultPacket = this.sellMonsterApiClient.GetResult();
				_playerObject.PlayerMonsterList = _sellMonsterResultPacket.playerMonsterPacketList;
				_playerObject.PlayerStatus = _sellMonsterResultPacket.playerStatusPacket;
				Dictionary<int, Packet.MonsterMasterPacket> monsterMasterDictionary
						= this.masterDataContainer.MonsterMasterDictionary;
				// attributeTypeCode is filled from master data on every returned monster so the
				// attribute filter works on the new list; entries with monsterId -1 get INVALID.
				foreach (Packet.PlayerMonsterPacket playerMonster in _playerObject.PlayerMonsterList)
				{//属性情報を設定.
						if (playerMonster.monsterId == -1)
						{
								playerMonster.attributeTypeCode = Codes.AttributeTypeCode.INVALID;
								continue;
						}
						Packet.MonsterMasterPacket monsterMaster = monsterMasterDictionary[playerMonster.monsterId];
						playerMonster.attributeTypeCode = monsterMaster.attributeTypeCode;
				}

				//	[売却完了]ボタンを押したタイミングで各キャッシュをクリアする.
				PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
				// Sold muids are removed from the lock, new and detail lists in player prefs, and
				// each list is assigned back to save the change.
				List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
				List<long> newMonsterMuIdList = playerPrefsUtil.NewMonsterMuIdList;
				List<long> showDetailMonsterMuIdList = playerPrefsUtil.ShowDetailMonsterMuIdList;
				foreach( long _saleMuId in this.monsterSaleMuIdList )
				{
						lockMonsterMuIdList.RemoveAll( delegate (long muid) { return muid == _saleMuId; } );
						newMonsterMuIdList.RemoveAll( delegate (long muid) { return muid == _saleMuId; } );
						showDetailMonsterMuIdList.RemoveAll( delegate (long muid) { return muid == _saleMuId; } );
				}
				playerPrefsUtil.LockMonsterMuIdList = lockMonsterMuIdList;
				playerPrefsUtil.NewMonsterMuIdList = newMonsterMuIdList;
				playerPrefsUtil.ShowDetailMonsterMuIdList = showDetailMonsterMuIdList;
				// With the temporary sale selection cleared, the reloaded sale screen falls back
				// to MonsterDataCache.MonsterSaleMuIdList in OnInitialize.
				this.monsterDataCache.TempMonsterSaleMuIdList = null;

				// Plays the se74 effect preloaded in Awake.
				this.soundManager.PlaySe ("se74", false, 1.0f);

				//	シーン切り替えスタート.
				this.SetMainRootFsmString ("NextSceneName", "MonsterBox");
				// The screen is reloaded so Awake rebuilds the list from the new PlayerObject
				// data.
				this.SetMainRootFsmEvent ("DO_SCENE_SWITCH");
		}

		/** Init_TeamEdit時に 実行中のとき呼ばれるイベント. */
		private void OnTeamEditInit()
		{
				// Builds a copy of every team with the requested change applied and hands it to
				// TeamEditApiManager. TEAM_EDIT changes one slot, swapping places if the monster
				// is already in the team; COLLECT_TEAM_EDIT replaces the whole team.
				switch( this.status )
				{
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
							{
									//	編集情報の取得.
									MonsterTeamEditData	_monsterTeamEditUpdatingData
											= this.monsterDataCache.MonsterTeamEditUpdatingData;
									// The updating data was cached by OnClosedMonsterBoxDialog or
									// OnTapRelease and names the team, slot and new muid.
									int _mainTeamId = _monsterTeamEditUpdatingData.TeamId;
									Debug.Log( "mainTeamId ["+_mainTeamId+"]" );

									//	対象モンスター情報の設定.
									Packet.TeamEditPacket	_mainTeamEditPacket
											= null;

									//	更新用のAPIパケットを作成する（現在のチーム編集情報を使う）.
									List<Packet.TeamEditPacket>	_teamEditPacketList
											= new List<Packet.TeamEditPacket>();
									// Every team is sent, not just the edited one; each muid list
									// is copied so PlayerObject is not changed until
									// OnTeamEditResult stores the server's answer.
									List<Packet.TeamPacket>	_teamList	= PlayerObject.getInstance().TeamList;
									for( int _i = 0; _i < _teamList.Count; _i++ )
									{
											Packet.TeamPacket	_teamPacket	= _teamList[_i];
											int	_monsterTeamId
													= _teamPacket.monsterTeamId;
											List<long>	_teamMonsterMuidList
													= _teamPacket.playerMonsterMuidList;
											Packet.TeamEditPacket	_teamEditPacket
													=	new Packet.TeamEditPacket
														{
																monsterTeamId = _monsterTeamId,
																playerMonsterMuidList = new List<long>(_teamMonsterMuidList),
														};

											// The edited team's packet is kept by reference, so
											// changes to its list below also change the entry
											// already added to _teamEditPacketList.
											if( _mainTeamId == _monsterTeamId )
											{//	対象となるチームが見つかった場合は、ポインタを抜いておく.
													_mainTeamEditPacket	= _teamEditPacket;
											}
											_teamEditPacketList.Add( _teamEditPacket );
									}

									//	対象モンスター情報の更新.
									List<long>	_playerMonsterMuidList
											= _mainTeamEditPacket.playerMonsterMuidList;
									//	同じ部隊の中にすでに選択したモンスターが入っているかチェック.
									if( _playerMonsterMuidList.Contains(_monsterTeamEditUpdatingData.MuId)
										&& MonsterDash.Data.Validator.isValidMuid(_monsterTeamEditUpdatingData.MuId) )
									{
										// A swap is needed when the chosen monster already sits in
										// another slot of the same team: that slot receives the
										// selected slot's previous occupant.
										int _playerMonsterMuidIndex = -1;
										for( int _i = 0; _i < _playerMonsterMuidList.Count; _i++ )
										{
											long _playerMonsterMuid = _playerMonsterMuidList[_i];
											if( _playerMonsterMuid == _monsterTeamEditUpdatingData.MuId )
											{//	既に入っている場合は外す.
												_playerMonsterMuidIndex = _i;
												break;
											}	
									}
									
									MonsterTeamEditData	_monsterTeamEditSelectedData
											= this.monsterDataCache.MonsterTeamEditSelectedData;
									// Example: team [10, 20, 30] with slot 0 selected (holding 10)
									// and 30 picked; index 2 becomes 10 here, then slot 0 becomes
									// 30 below, giving [30, 20, 10].
									_playerMonsterMuidList[_playerMonsterMuidIndex] = _monsterTeamEditSelectedData.MuId;
								}
										//	選択したモンスターをモンスターチーム情報に設定.
										int	_slotId = _monsterTeamEditUpdatingData.SlotId;
										long	_muId	= _monsterTeamEditUpdatingData.MuId;
										// The new muid goes into the chosen slot; OnTapRelease
										// sends -1 here to empty the slot. The edited packet is
										// then stored at position _mainTeamId in
										// _teamEditPacketList, so team ids are taken as positions
										// in TeamList order.
										_playerMonsterMuidList[_slotId]	= _muId;
										//	モンスターチームに更新情報を反映する.
										_teamEditPacketList[_mainTeamId]	= _mainTeamEditPacket;

										//	モンスターチーム編集APIマネージャを起動.
										this.teamEditApiManager	= MonsterDash.Common.TeamEditApiManager.Instance;
										// StartApi receives this object, the edited team id and
										// every team; Update polls the manager once
										// teamEditApiState is Waiting.
										this.teamEditApiManager.StartApi(
												this.gameObject, _mainTeamId, _teamEditPacketList );
										this.teamEditApiState
												= Common.MenuConstants.API_STATE.Waiting;
								}
								break;
									case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
										{
												//	編集情報の取得.
												MonsterTeamEditData	_monsterTeamEditSelectedData
														= this.monsterDataCache.MonsterTeamEditSelectedData;
												// Collect edit uses the selected data, not updating
												// data, because the whole team comes from
												// monsterCollectTeamEditorMuIdList.
												int _mainTeamId = _monsterTeamEditSelectedData.TeamId;
												Debug.Log( "mainTeamId ["+_mainTeamId+"]" );

												//	対象モンスター情報の設定.
												Packet.TeamEditPacket	_mainTeamEditPacket
														= null;

												//	更新用のAPIパケットを作成する（現在のチーム編集情報を使う）.
												List<Packet.TeamEditPacket>	_teamEditPacketList
														= new List<Packet.TeamEditPacket>();
												List<Packet.TeamPacket>	_teamList	= PlayerObject.getInstance().TeamList;
												for( int _i = 0; _i < _teamList.Count; _i++ )
												{
														Packet.TeamPacket	_teamPacket	= _teamList[_i];
														int	_monsterTeamId
																= _teamPacket.monsterTeamId;
														List<long>	_teamMonsterMuidList
																= _teamPacket.playerMonsterMuidList;
														Packet.TeamEditPacket	_teamEditPacket
																=	new Packet.TeamEditPacket
																	{
																			monsterTeamId = _monsterTeamId,
																			playerMonsterMuidList = new List<long>(_teamMonsterMuidList),
																	};

														if( _mainTeamId == _monsterTeamId )
														{//	対象となるチームが見つかった場合は、ポインタを抜いておく.
																_mainTeamEditPacket	= _teamEditPacket;
														}
														_teamEditPacketList.Add( _teamEditPacket );
												}

												//	対象モンスター情報の更新.
												List<long>	_playerMonsterMuidList
														= _mainTeamEditPacket.playerMonsterMuidList;

												//	作成中のチームデータの反映.
												for( int _i = 0; _i < _playerMonsterMuidList.Count; _i++ )
												{
														// Each slot of the team is overwritten from the
														// collect list by index, so the collect list must be
														// at least as long as the team; it was seeded from
														// the same team in OnInitialize.
														_playerMonsterMuidList[_i]	= this.monsterCollectTeamEditorMuIdList[_i];
												}

												//	モンスターチームに更新情報を反映する.
												_teamEditPacketList[_mainTeamId]	= _mainTeamEditPacket;

												//	モンスターチーム編集APIマネージャを起動.
												this.teamEditApiManager	= MonsterDash.Common.TeamEditApiManager.Instance;
												// Same start as TEAM_EDIT: the edited team id and
												// every team are sent, and Update polls the manager.
												this.teamEditApiManager.StartApi(
														this.gameObject, _mainTeamId, _teamEditPacketList );
												this.teamEditApiState
														= Common.MenuConstants.API_STATE.Waiting;
										}
						break;
				}

				// Polling is switched on for both modes before the FSM moves to the wait state.
				this.isTeamEditApiConnect = true;
				this.SetUIManagerFsmEvent("DO_NEXT");
		}

		/** Wait_TeamEdit時に実行中のイベント.*/
		private void OnTeamEditWait()
		{
		}

		/** Result_TeamEdit時に実行中のイベント.*/
		private void OnTeamEditResult()
		{
				//	結果取得.
				Packet.AllTeamPacket _allTeamPacket
						= this.teamEditApiManager.GetAllTeamPacket();


				//	API結果が結果が有効かチェックする.
				bool _isValid = true;
				// Both lists must be present before any player data changes; a missing one raises
				// an application error instead.
				if( _allTeamPacket.teamPacketList == null )
				{
						Debug.Log( "teamPacketList is Null" );
						_isValid = false;
				}
				if( _allTeamPacket.playerMonsterPacketList == null )
				{
						Debug.Log( "playMonsterPacketList is Null" );
						_isValid = false;
				}
				// On invalid data nothing is written to PlayerObject and the FSM goes to the error
				// path.
				if( ! _isValid )
				{//	無効値を受け取った場合は事故防止のためにエラーダイアログを表示する.
						this.errKind = ERROR_KIND.APPLICATION;
						this.SetUIManagerFsmEvent("DO_ERROR");
						return;
				}

				//	所有プレイヤー情報を更新.
				PlayerObject _playerObject = PlayerObject.getInstance();
				//	ステータス情報.
				_playerObject.PlayerStatus	= _allTeamPacket.playerStatusPacket;
				//	チーム情報.
				_playerObject.TeamList	= _allTeamPacket.teamPacketList;

				// Only PlayerStatus and TeamList are stored from the result before the FSM moves
				// on.
				this.SetUIManagerFsmEvent("DO_NEXT");
		}



		/** UIManager_GoBackScene実行中のときに呼ばれるイベント. */
		private void OnGoBackScene()
		{
			// Returns to race team select when this box was opened from there, clearing the flag
			// so the next visit is not redirected; otherwise returns to team edit.
			if( this.menuUIInfo.IsFromRaceTeamSelectToMonsterBox
				|| this.menuUIInfo.BeforeScene == SceneNameDefine.SCENE.MAIN_RACE_TEAM_SELECT )
			{
					this.menuUIInfo.IsFromRaceTeamSelectToMonsterBox	= false;
					this.SetMainRootFsmString ("NextSceneName", "RaceTeamSelect");
			}
			else
			{
					this.SetMainRootFsmString ("NextSceneName", "MonsterTeamEdit");
			}

				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		/** UIManager_ShowMonsterDetail実行中のときに呼ばれるイベント. */
		private void OnShowMonsterDetail()
		{
				//	モンスター詳細UIを表示.
				MonsterDash.Common.CommonUIManager commonUIManager = MonsterDash.Common.CommonUIManager.Instance;
				// Opens the shared detail UI and sends its events to this object.
				MonsterDash.Common.MonsterDetailUI uiMonsterDetail
						= commonUIManager.MonsterDetailUI;
				uiMonsterDetail.NotifyObj	= this.gameObject;

				Dictionary<int, Packet.MonsterMasterPacket>	monsterMasterDictionary
						= this.masterDataContainer.MonsterMasterDictionary;
				// An owned muid takes priority; the master monster id is used only when no muid is
				// set and the id exists in master data.
				if( this.monsterDetailMuId != -1 )
				{
						uiMonsterDetail.InitializeFromMuId(this.monsterDetailMuId);
				}
				else if( this.monsterDetailMonsterId != -1 && monsterMasterDictionary.ContainsKey(this.monsterDetailMonsterId) )
				{
						// Beastiary details are built from the master packet with fixed numeric
						// arguments to InitializeFromMonsterMasterPacket.
						Packet.MonsterMasterPacket monsterMaster = monsterMasterDictionary[this.monsterDetailMonsterId];
						//	モンスター情報パケットを作成.
						uiMonsterDetail.InitializeFromMonsterMasterPacket(
								monsterMaster, 0f, 0f, 1, 1, 1);
				}

				//	NEW_CAUTION(CAUTION_ID_2)を登録したモンスターMuidを表示することにしたので、詳細表示しているときはNEWを消す.
				if( this.monsterDetailMuId != -1 )
				{
						// New表示消去を反映する.
						PlayerPrefsUtil playerPrefsUtil	= new PlayerPrefsUtil();
						// Viewing an owned monster's details clears its New mark in player prefs;
						// beastiary views change nothing.
						playerPrefsUtil.UpdateNewMonsterByMuId( this.monsterDetailMuId );
				}

				commonUIManager.ShowMonsterDetailUI();
		}

		/** UIManager_Error実行中のときに呼ばれるイベント. */
		public override void OnError()
		{
				// The dimming layer is shown and dialogKind set to ERROR so the dialog OK tap
				// closes the common dialog.
				this.shadowPanel.SetActive (true);
				this.dialogKind = DIALOG_KIND.ERROR;
				base.OnError ();
		}

		/** UIManager_Maintenance実行中のときに呼ばれるイベント. */
		public override void OnMaintenance()
		{
				// Maintenance also uses ERROR routing but does not show the dimming layer.
				this.dialogKind = DIALOG_KIND.ERROR;
				base.OnMaintenance ();
		}

		/** ダイアログを開く開始アニメーションが終了したとき呼ばれるイベント. */
		public void CompleteOpenHandler()
		{
				// Taps are re-enabled when a dialog finishes opening.
				this.menuUIInfo.IsButtonTapEnabled = true;
		}

		/** 子階層で利用しているMonsterBoxDialogが閉じたときに発火するイベント. */
		public void OnClosedMonsterBoxDialog()
		{
				// Skipped while the back button is closing dialogs, and ignored unless the FSM is
				// in ShowDialog, so only a close that ends the current dialog step is handled.
				if( this.isDialogCloseEventDisabled )
				{
						return;
				}

				//	現在のSequenceが閉じたモンスターボックスだった場合にダイアログ完了の処理を行なう.
				if( !this.uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog") ) return;


				//	完了後のFade処理用に初期状態に戻しておく.
				this.attributeGrid.gameObject.SetActive( true );
				// UI hidden by OnShowDialog is restored before the fade, except the count
				// background in collect team edit.
				if( this.status != Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT )
		    {
		        this.monsterCountBackgroundObj.SetActive( true );
		    }
				// Turning off the camera hides the monster box dialog again.
				this.monsterBoxDialogCameraObj.SetActive(false);

				// YES leads to team edit or sale; NO leads back with DO_NEXT. A YES in any other
				// mode raises no FSM event.
				if( this.yesOrNo == Menu.Common.BaseUIManager.YES_NO.YES )
				{
						if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT )
						{//	モンスターの入れ替えは非同期処理が入るので、更新情報だけ格納して、反映処理実行中に表示を入れ替える.
								MonsterTeamEditInfo _targetChangeConfirm;
								// The after slot holds the tapped monster; it becomes the updating
								// data that OnTeamEditInit sends.
								if( this.monsterDataCache.MonsterTeamEditSelectedData.SlotId == 0 )
								{
										_targetChangeConfirm = this.monsterTeamEditChangeConfirm.leaderAfter;
								}
								else
								{
										_targetChangeConfirm = this.monsterTeamEditChangeConfirm.subAfter;
								}
								MonsterTeamEditData _monsterTeamEditUpdatingData
										= MonsterTeamEditData.create(
												_targetChangeConfirm.teamId, _targetChangeConfirm.slotId, _targetChangeConfirm.muId );
								//	パケット情報として渡すのでキャッシュ.
								this.monsterDataCache.MonsterTeamEditUpdatingData = _monsterTeamEditUpdatingData;
								// IsUpdatedTeamEdit is stored in the shared cache so other screens
								// can see that a team edit was made.
								this.monsterDataCache.IsUpdatedTeamEdit = true;

								this.shadowPanel.SetActive (true);
								this.SetUIManagerFsmEvent("DO_TEAM_EDIT");
						}
						else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE )
						{
								// The sale footer is shown again and the dimming layer stays up
								// while the sell request runs.
								this.saleButtonArea.SetActive( true );
								this.shadowPanel.SetActive (true);
								this.SetUIManagerFsmEvent("DO_SALE");
						}
				}
				else
				{
						this.SetUIManagerFsmEvent("DO_NEXT");
				}
		}

		/** 子階層で利用しているMonsterBoxDialogで利用している共通ConfirmDialogが閉じたときに発火するイベント. */
		public void OnClosedConfirmDialog()
		{
				// Only sale mode reacts: YES starts the sale and NO returns to the list.
				if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE )
				{
						if( this.yesOrNo == Menu.Common.BaseUIManager.YES_NO.YES )
						{//	売却確認ダイアログのYESボタンを押していた場合は.API呼び出し.
								this.SetUIManagerFsmEvent("DO_SALE");
						}
						else
						{
								this.SetUIManagerFsmEvent("DO_NEXT");
						}
				}
		}

		/** ネットワーク接続中のダイアログを閉じたときに呼ばれるイベント. */
		public void OnClosedNetworkDialog()
		{
				// Closing the network dialog advances the FSM only while it waits for sale or team
				// edit; closes in other states are ignored.
				bool _isDoNext = false;
				if( this.uiManagerFsm.Fsm.ActiveStateName.Equals("SaleWait") )
				{
						_isDoNext = true;
				}
				else if( this.uiManagerFsm.Fsm.ActiveStateName.Equals("TeamEditWait") )
				{
						_isDoNext = true;
				}
				if( _isDoNext )
				{
						this.SetUIManagerFsmEvent("DO_NEXT");
				}
		}


		/** 子階層で利用しているソートダイアログが閉じたときに呼ばれるイベント. */
		public void OnClosedSortDialog()
		{
				//	現在のSequenceが閉じたソートダイアログだった場合にダイアログ完了の処理を行なう.
				if( !this.uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog") ) return;

				//	完了後のFade処理用に初期状態に戻しておく.
				this.attributeGrid.gameObject.SetActive( true );
				// Same restore as OnClosedMonsterBoxDialog: the attribute icons always, the count
				// background except in collect team edit.
				if( this.status != Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT )
		    {
		        this.monsterCountBackgroundObj.SetActive( true );
		    }

				// Changed sort settings reload the scene so Awake sorts and filters again;
				// otherwise the dialog state is cleared and the list is shown again.
				if( this.sortDialog.isSortConditionUpdate )
				{//	ソート条件が更新されたときはシーンを再読込する.
						this.SetMainRootFsmString ("NextSceneName", "MonsterBox");
						this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				}
				else
				{
						this.sortDialog.isDialogOpen = false;	//	念のため.
						this.shadowPanel.SetActive (false);
						this.SetUIManagerFsmEvent("DO_NEXT");
				}
		}

		/** ErrorDialogが閉じたときに呼ばれるイベント. */
		public void OnClosedErrorDialog()
		{
				// Skipped while the back button is closing dialogs; in sale mode the footer comes
				// back and the dimming layer is removed before the base class handles the close.
				if( this.isDialogCloseEventDisabled )
				{
						return;
				}

				if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE )
				{
						this.saleButtonArea.SetActive( true );
						this.shadowPanel.SetActive (false);
				}
				base.OnClosedErrorDialog();
		}


		/** ダイアログが閉じたときに呼ばれるイベント. */
		public void OnClosedInformationDialog()
		{
				if( this.isDialogCloseEventDisabled )
				{
						return;
				}
				// Only collect team edit reacts, closing the warning opened by OKBtn and restoring
				// taps.
				switch( this.status )
				{
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
								this.shadowPanel.SetActive (false);
								this.monsterBoxDialogCameraObj.SetActive(false);
								this.menuUIInfo.IsButtonTapEnabled	= true;
								break;
				}
		}

		/** ---------ボタンタップ時---------. */

		/** 所属ボタン以外のボタンをタップした場合の処理 */
		public override void OnTapProc(Common.ButtonName btnName)
		{
				// Handles screen buttons; every tap is ignored while IsButtonTapEnabled is false.
				string buttonName = btnName.getButtonName();
				Debug.Log( "MonsterBox.OnTapProc() : btnName ["+buttonName+"], menuUIInfo.IsButtonTapEnabled ["+menuUIInfo.IsButtonTapEnabled+"]" );
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				switch( buttonName )
				{
						//	戻るボタン.
						case "BackSceneBtn":

								// Taps stay disabled because the scene is about to switch.
								this.menuUIInfo.IsButtonTapEnabled = false;
								this.soundManager.PlaySe("se01", false, 1.0f);

								// Set before closing open dialogs, so their close handlers return
								// early instead of raising FSM events during the switch.
								this.isDialogCloseEventDisabled	= true;
								// An open sort dialog is closed without applying its changes.
								if( this.sortDialog.isDialogOpen )
								{
										this.sortDialog.isSortConditionUpdate = false;
										this.sortDialog.OnCloseDialog();
										this.soundManager.PlaySe("se05", false, 1.0f);
								}
								if (this.commonDialogUIManager.IsDialogOpen)
								{
										this.commonDialogUIManager.OnCloseDialog();
								}

								// Team edit modes return to race team select when opened from
								// there, otherwise to team edit.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT
									|| this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT )
								{
									if( this.menuUIInfo.IsFromRaceTeamSelectToMonsterBox
										|| this.menuUIInfo.BeforeScene == SceneNameDefine.SCENE.MAIN_RACE_TEAM_SELECT )
									{
											this.menuUIInfo.IsFromRaceTeamSelectToMonsterBox	= false;
											this.SetMainRootFsmString ("NextSceneName", "RaceTeamSelect");
									}
									else
									{
											this.SetMainRootFsmString ("NextSceneName", "MonsterTeamEdit");
									}
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER )
								{
										// Back from base selection goes to the fusion top when a
										// base is already chosen (not -1), else to the monster
										// top.
										long _monsterId = this.monsterDataCache.MonsterFusionMainMuId;
										if( _monsterId != -1 )
										{
												this.SetMainRootFsmString ("NextSceneName", "MonsterFusionTop");
										}
										else
										{
												this.SetMainRootFsmString ("NextSceneName", "MonsterTop");
										}
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER )
								{//	素材選択中の内容は破棄する.
										// The pending material pick is discarded; the committed
										// list in the cache is kept.
										this.monsterDataCache.TempMonsterFusionMaterialMuIdList = null;
										this.SetMainRootFsmString ("NextSceneName", "MonsterFusionTop");
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER )
								{
									// Same rule for evolution: with a chosen base go to the
									// evolution top, else to the monster top.
									long _monsterId = this.monsterDataCache.MonsterEvolutionMainMuId;
									if( _monsterId != -1 )
									{
										this.SetMainRootFsmString ("NextSceneName", "MonsterEvolutionTop");
									}
									else
									{
										this.SetMainRootFsmString ("NextSceneName", "MonsterTop");
									}
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER )
								{//	素材選択中の内容は破棄する.
										// The pending evolution material pick is discarded; the
										// committed page list is kept.
										this.monsterDataCache.TempMonsterEvolutionMaterialMuIdList = null;
										this.SetMainRootFsmString ("NextSceneName", "MonsterEvolutionTop");
								}
								else
								{//	素材選択中の内容は破棄する.
										// Every other mode, including sale, beastiary and the
										// plain box, discards the pending sale pick and returns to
										// the monster top.
										this.monsterDataCache.TempMonsterSaleMuIdList = null;
										this.SetMainRootFsmString ("NextSceneName", "MonsterTop");
								}
								this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
								break;
						//	リセットボタン.
						case "ResetBtn":
								//	ソートダイアログが開いていたら、ボタンロックしておく.
								if( this.sortDialog.isDialogOpen == true ) return;
								// Reset clears the selection of the current mode and refreshes its
								// footer; it does nothing when the list is already empty or the
								// sort dialog is open.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER
									&& this.monsterFusionMaterialMuIdList.Count > 0 )
								{
										this.soundManager.PlaySe("se03", false, 1.0f);
										this.monsterFusionMaterialMuIdList.Clear();
										this.updateMonsterFusionMaterialBtnArea();
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER
									&& this.monsterEvolutionMaterialMuIdList.Count > 0 )
								{
										this.soundManager.PlaySe("se03", false, 1.0f);
										this.monsterEvolutionMaterialMuIdList.Clear();
										this.updateMonsterEvolutionMaterialBtnArea();
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE
										&& this.monsterSaleMuIdList.Count > 0 )
								{
										this.soundManager.PlaySe("se03", false, 1.0f);
										this.monsterSaleMuIdList.Clear();
										this.updateMonsterSaleBtnArea();
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT )
								{
										this.soundManager.PlaySe("se03", false, 1.0f);
										for( int _i = 0; _i < this.monsterCollectTeamEditorMuIdList.Count; _i++ )
										{
												// Collect reset keeps the list length and sets every
												// slot to -1, so slot positions stay fixed; for
												// example [5, 9, 7] becomes [-1, -1, -1].
												this.monsterCollectTeamEditorMuIdList[_i] = -1;
										}
										this.collectTeamEditArea.UpdateInfo( this.monsterCollectTeamEditorMuIdList );
								}
								break;
						//	ネクストボタン.
						case "OKBtn":
								//	ソートダイアログが開いていたら、ボタンロックしておく.
								if( this.sortDialog.isDialogOpen == true ) return;
								// Each mode commits its pending selection in its own way before
								// the scene switch; OK is ignored while the sort dialog is open.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se00", false, 1.0f);
										// The committed fusion list becomes the same object as the
										// working list, and the temporary list is cleared so
										// OnInitialize copies from it next time.
										this.monsterDataCache.MonsterFusionMaterialMuIdList = this.monsterFusionMaterialMuIdList;
										this.monsterDataCache.TempMonsterFusionMaterialMuIdList = null;
										this.SetMainRootFsmString ("NextSceneName", "MonsterFusionTop");
										this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se00", false, 1.0f);
										int _materialMonsterId = this.monsterDataCache.MonsterEvolutionMaterialMonsterId;
										int _nowPageNo = this.monsterDataCache.MonsterEvolutionMaterialPageNo;
										Dictionary<int,List<long>> _monsterEvolutionMaterialMuIdListDic
												= this.monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic[_nowPageNo];
										// The evolution pick is stored under the material species
										// in the current page's dictionary, which the evolution
										// top reads.
										_monsterEvolutionMaterialMuIdListDic[_materialMonsterId] = this.monsterEvolutionMaterialMuIdList;

										this.monsterDataCache.TempMonsterEvolutionMaterialMuIdList = null;
										this.SetMainRootFsmString ("NextSceneName", "MonsterEvolutionTop");
										this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE
										&& this.monsterSaleMuIdList.Count > 0 )
								{
										// Sale goes on only with at least one monster selected;
										// DO_NEXT with dialogKind MONSTER_BOX opens the sale
										// confirmation.
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se00", false, 1.0f);
										this.dialogKind = DIALOG_KIND.MONSTER_BOX;
										this.SetUIManagerFsmEvent("DO_NEXT");
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT )
								{
										MonsterTeamEditData	_monsterTeamEditSelectedData
												= this.monsterDataCache.MonsterTeamEditSelectedData;
										int	_teamId = _monsterTeamEditSelectedData.TeamId;
										// Team 0 cannot be saved with an empty first slot; for
										// team 0 with slots [-1, 12, 13] a warning dialog opens
										// instead of the API call.
										if( _teamId == 0
											&& this.monsterCollectTeamEditorMuIdList[0] == -1 )
										{
												this.menuUIInfo.IsButtonTapEnabled = false;

												MonsterDash.Common.Dialog.InformationDialog	_dialog = this.commonDialogUIManager.InfoDialog;
												string _txt0 = Sdk.NguiEx.ExLocalization.Get("Menu_Monster_CollectTeamEdit_DialogTitle1");
												string _txt1 = Sdk.NguiEx.ExLocalization.Get("Menu_Monster_CollectTeamEdit_DialogDetail1");
												string _txt2 = Sdk.NguiEx.ExLocalization.Get ("Common_OK");
												// Builds the information dialog with the title,
												// detail and OK texts; OnClosedInformationDialog
												// undoes the dimming and camera when it closes.
												_dialog.initWithOKBtn( 0, 608, 320, _txt0, _txt1, _txt2 );
												this.shadowPanel.SetActive( true );

												// ERROR routing makes the dialog OK tap close this
												// common dialog.
												this.dialogKind = DIALOG_KIND.ERROR;
												this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);

												//	背景ダイアログに応じてコンテンツVisibilityを更新する.
												this.monsterBoxDialog.TeamEdit.SetActive( false );
												// All monster box dialog panels are hidden and the
												// camera turned on, so only the information dialog
												// shows above the list.
												this.monsterBoxDialog.Fusion.SetActive( false );
												this.monsterBoxDialog.Evolution.SetActive( false );
												this.monsterBoxDialog.Box.SetActive( false );
												this.monsterBoxDialogCameraObj.SetActive(true);
										}
										else
										{
												// Any other team is sent as is; OnTeamEditInit
												// copies the collect list into the team packet.
												this.monsterDataCache.IsUpdatedTeamEdit = true;
												this.shadowPanel.SetActive( true );
												this.SetUIManagerFsmEvent("DO_TEAM_EDIT");
										}
										// The confirm sound plays on both branches.
										this.soundManager.PlaySe("se00", false, 1.0f);

								}
								break;
						//	ソートボタン.
						case "SortBtn":
								//	モンスターボックスダイアログが開いていたら、ボタンロックしておく.
								if( this.monsterBoxDialogCameraObj.activeSelf == true ) return;
								// Sort is locked while the monster box dialog camera is active; a
								// second tap while the sort dialog is open closes it without
								// applying changes.
								this.menuUIInfo.IsButtonTapEnabled = false;
								//	ソートダイアログが開いていたら、ソートダイアログを閉じて、処理を終了する.
								if( this.sortDialog.isDialogOpen == true )
								{
										this.sortDialog.isSortConditionUpdate = false;
										this.sortDialog.OnCloseDialog();
										this.soundManager.PlaySe("se05", false, 1.0f);
										return;
								}
								this.soundManager.PlaySe("se00", false, 1.0f);
								// DO_NEXT with dialogKind SORT makes OnShowDialog open the sort
								// dialog.
								this.dialogKind = DIALOG_KIND.SORT;
								this.SetUIManagerFsmEvent("DO_NEXT");
								break;
						default:
								break;
				}
		}


		/** ダイアログ内のボタンをタップした時の処理 */
		public override void OnTapDialogProc(Common.ButtonName btnName)
		{
				// Handles buttons inside dialogs; taps are ignored while IsButtonTapEnabled is
				// false.
				string buttonName = btnName.getButtonName();
				Debug.Log( "MonsterBox.OnTapDialogProc() : btnName ["+buttonName+"], menuUIInfo.IsButtonTapEnabled ["+menuUIInfo.IsButtonTapEnabled+"], dialogKind ["+dialogKind+"], status ["+status+"]" );
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				switch( buttonName )
				{
						//	OKボタン.
						case "OKBtn":
								// dialogKind is checked before status: a sort dialog closes
								// itself, an error or info dialog closes the common dialog, and
								// only then do TEAM_EDIT and SALE confirm.
								if( this.dialogKind == DIALOG_KIND.SORT )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se00", false, 1.0f);
										this.sortDialog.OnCloseDialog();
										this.soundManager.PlaySe("se05", false, 1.0f);
								}
								else if( this.dialogKind == DIALOG_KIND.ERROR )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se01", false, 1.0f);
										this.commonDialogUIManager.OnCloseDialog();
								}
								else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT
									|| this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se00", false, 1.0f);
										// yesOrNo is set before the close so
										// OnClosedMonsterBoxDialog sees YES and starts the edit or
										// sale.
										this.yesOrNo = Menu.Common.BaseUIManager.YES_NO.YES;	//	YESを返すために変更する.
										this.monsterBoxDialog.GetComponent<MenuDialog.MonsterBoxDialog>().OnCloseDialog();
										this.soundManager.PlaySe("se05", false, 1.0f);

								}
								break;
						//	キャンセルボタン.
						case "CancelBtn":
								//	交換確認ダイアログに表示されているキャンセルボタン.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT
									|| this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se01", false, 1.0f);
										// NO makes OnClosedMonsterBoxDialog send DO_NEXT and
										// return to the list.
										this.yesOrNo = Menu.Common.BaseUIManager.YES_NO.NO;	//	NOを返すために変更する.
										this.monsterBoxDialog.GetComponent<MenuDialog.MonsterBoxDialog>().OnCloseDialog();
										this.soundManager.PlaySe("se05", false, 1.0f);
								}
								break;
						//	左ボタン
						case "LeftBtn":
								this.menuUIInfo.IsButtonTapEnabled = false;
								this.soundManager.PlaySe("se00", false, 1.0f);
								// The left and right buttons of the common dialog answer YES and
								// NO; the close handler for that dialog reads the answer.
								this.yesOrNo = Menu.Common.BaseUIManager.YES_NO.YES;
								this.commonDialogUIManager.OnCloseDialog();
								break;
						//	右ボタン
						case "RightBtn":
								this.menuUIInfo.IsButtonTapEnabled = false;
								this.soundManager.PlaySe("se00", false, 1.0f);
								this.yesOrNo = Menu.Common.BaseUIManager.YES_NO.NO;
								this.commonDialogUIManager.OnCloseDialog();
								break;
				}
		}

		/** 指定したモンスターをタップしたときの処理. */
		public void OnTapMonster(long muId, MonsterBoxItem monsterBoxItem = null)
		{
				// Handles a tap on a list item; it is ignored while taps are disabled or the sort
				// dialog is open, and its effect depends on the mode.
				Debug.Log( "OnTapMonster("+muId+")" );
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				if( this.sortDialog.isDialogOpen == true )
				{
						return;
				}

				MonsterBoxItemData _selectedMonsterBoxItemData = null;
				// The tapped entry is found by muId in boxItemList; if none matches,
				// _selectedMonsterBoxItemData stays null and the gray checks below rely only on
				// the lock list and base muid.
				foreach( object _boxItemDataObject in this.boxItemList )
				{
						MonsterBoxItemData _boxItemData = _boxItemDataObject as MonsterBoxItemData;
						if( _boxItemData.muId == muId )
						{
								_selectedMonsterBoxItemData	= _boxItemData;
								break;
						}
				}

				// isGrayOut collects every reason a tap should open details instead of toggling a
				// selection.
				bool	isGrayOut	= false;
				PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
				List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
				switch( this.status )
				{
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT:
							{
									// Taps on the team 0 first-slot monster are ignored when it is
									// grayed for an empty team 0 slot.
									if( this.team1LeaderMonsterMuid	!= -1
										&&	muId	== this.team1LeaderMonsterMuid )
									{
											break;
									}

									// The slot's current occupant is compared with the tap; a
									// different monster opens the swap confirmation, the same one
									// opens details.
									long monsterTeamEditSelectedMuId;
									if( this.monsterDataCache.MonsterTeamEditSelectedData.SlotId == 0 )
									{//	リーダー.
											monsterTeamEditSelectedMuId = this.monsterTeamEditChangeConfirm.leaderBefore.muId;
									}
									else
									{//	サブ.
											monsterTeamEditSelectedMuId = this.monsterTeamEditChangeConfirm.subBefore.muId;
									}

									//	同じモンスターだったら選択しない.
									if( monsterTeamEditSelectedMuId != muId )
									{
											this.menuUIInfo.IsButtonTapEnabled = false;
											this.soundManager.PlaySe("se00", false, 1.0f);

											// DO_NEXT with MONSTER_BOX makes OnShowDialog open the
											// change confirmation with the after slot filled in
											// here.
											this.dialogKind = DIALOG_KIND.MONSTER_BOX;

											//	モンスターの入れ替え時
											if( this.monsterDataCache.MonsterTeamEditSelectedData.SlotId == 0 )
											{//	リーダー.
													// UpdateData refreshes the after view with the
													// tapped monster before the dialog opens.
													this.monsterTeamEditChangeConfirm.leaderAfter.muId	= muId;
													this.monsterTeamEditChangeConfirm.leaderAfter.UpdateData();
											}
											else
											{//	サブ.
													this.monsterTeamEditChangeConfirm.subAfter.muId	= muId;
													this.monsterTeamEditChangeConfirm.subAfter.UpdateData();
											}

											this.SetUIManagerFsmEvent("DO_NEXT");
									}
									else
									{//	同じモンスターをタップしている場合はステータス遷移.
											this.menuUIInfo.IsButtonTapEnabled = false;
											this.soundManager.PlaySe("se00", false, 1.0f);
											this.ShowDetailMonsterBoxItem = monsterBoxItem;
											this.monsterDetailMuId = muId;
											this.monsterDetailMonsterId = -1;
											this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
									}
							}
							break;
									case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
										{
												// A tap toggles membership: a monster already in the
												// team becomes -1 in its slot, otherwise it fills
												// the first empty slot. For example [5, -1, 7] with
												// 9 tapped becomes [5, 9, 7], and tapping 5 then
												// gives [-1, 9, 7]; a full team ignores new
												// monsters.
												if( this.monsterCollectTeamEditorMuIdList.Contains(muId) )
												{//	作成済みチームに選択したモンスターが含まれていたら削除.
														int _collectTeamEditorMuIdListIndex = this.monsterCollectTeamEditorMuIdList.FindIndex(
																val => val == muId);
														this.monsterCollectTeamEditorMuIdList[_collectTeamEditorMuIdListIndex] = -1;
														this.collectTeamEditArea.UpdateInfo( this.monsterCollectTeamEditorMuIdList );
														this.soundManager.PlaySe("se03", false, 1.0f);
												}
												else if( this.monsterCollectTeamEditorMuIdList.Contains(-1) )
												{//	空きスロットが残っていたら追加.
														int _emptyIndex = this.monsterCollectTeamEditorMuIdList.FindIndex(
																val => val == -1);
														this.monsterCollectTeamEditorMuIdList[_emptyIndex] = muId;
														this.collectTeamEditArea.UpdateInfo( this.monsterCollectTeamEditorMuIdList );
														this.soundManager.PlaySe("se03", false, 1.0f);
												}
										}
						break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER:
								this.menuUIInfo.IsButtonTapEnabled = false;
								this.soundManager.PlaySe("se00", false, 1.0f);
								// The base choice is saved in the cache and the screen goes
								// straight back to the fusion top.
								this.monsterDataCache.MonsterFusionMainMuId = muId;
								//	もし素材一時保存中の素材選択リストが空でなかったら、同じモンスターの選択情報を削除する.
								List<long> tempMonsterFusionMaterialMuIdList
										= this.monsterDataCache.MonsterFusionMaterialMuIdList;
								if( tempMonsterFusionMaterialMuIdList != null )
								{
										// The new base is removed from the committed material
										// list, so a monster cannot be both base and material.
										tempMonsterFusionMaterialMuIdList.RemoveAll( delegate (long materialMuId) { return materialMuId == muId; } );
								}


								this.SetMainRootFsmString ("NextSceneName", "MonsterFusionTop");
								this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER:
								//	グレーアウトしているモンスターまたは選択済みの場合はモンスター情報ダイアログを開くようにする.
								if( this.monsterFusionMainMuId == muId )
								{
										// A material tap opens details instead of selecting when
										// the monster is the base, is locked, is grayed, or is in
										// a team.
										isGrayOut = true;
								}
								if( lockMonsterMuIdList.Contains( muId ) )
								{
										isGrayOut = true;
								}
								if( _selectedMonsterBoxItemData != null )
								{
										if( _selectedMonsterBoxItemData.isGrayOut
											|| _selectedMonsterBoxItemData.status == Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING )
										{
												isGrayOut = true;
										}
								}

								if( isGrayOut )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se00", false, 1.0f);
										//	モンスター詳細情報ダイアログを開く.
										this.ShowDetailMonsterBoxItem = monsterBoxItem;
										this.monsterDetailMuId = muId;
										this.monsterDetailMonsterId = -1;
										this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
								}
								else
								{
										this.soundManager.PlaySe("se03", false, 1.0f);
										// Otherwise the tap toggles the monster: a selected one is
										// removed, an unselected one is added while fewer than 10
										// are selected. With 10 selected, a new tap plays the
										// sound but adds nothing.
										if( this.monsterFusionMaterialMuIdList.Contains( muId ) )
										{
												this.monsterFusionMaterialMuIdList.Remove( muId );
												this.updateMonsterFusionMaterialBtnArea();
										}
										else if( this.monsterFusionMaterialMuIdList.Count < 10 )
										{
												// The temporary list is then set to the same object
												// as the working list, so a reload keeps the pick.
												this.monsterFusionMaterialMuIdList.Add( muId );
												this.updateMonsterFusionMaterialBtnArea();
										}
										//	次のページングしたときの暫定データとして保存.
										this.monsterDataCache.TempMonsterFusionMaterialMuIdList = this.monsterFusionMaterialMuIdList;
								}
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER:
							this.menuUIInfo.IsButtonTapEnabled = false;
							this.soundManager.PlaySe("se00", false, 1.0f);
							// The evolution base is saved in the cache and the screen goes back to
							// the evolution top.
							this.monsterDataCache.MonsterEvolutionMainMuId = muId;
								this.SetMainRootFsmString ("NextSceneName", "MonsterEvolutionTop");
							this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
							break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER:
							//	グレーアウトしているモンスターまたは選択済みの場合はモンスター情報ダイアログを開くようにする.
							if( this.monsterEvolutionMainMuId == muId )
							{
									// Evolution materials follow the fusion rule: base, locked,
									// grayed or team monsters open details instead.
									isGrayOut = true;
							}
							if( lockMonsterMuIdList.Contains( muId ) )
							{
									isGrayOut = true;
							}
							if( _selectedMonsterBoxItemData != null )
							{
									if( _selectedMonsterBoxItemData.isGrayOut
											|| _selectedMonsterBoxItemData.status == Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING )
									{
										isGrayOut = true;
									}
							}

							if( isGrayOut )
							{
									this.menuUIInfo.IsButtonTapEnabled = false;
									this.soundManager.PlaySe("se00", false, 1.0f);
									//	モンスター詳細情報ダイアログを開く.
									this.ShowDetailMonsterBoxItem = monsterBoxItem;
									this.monsterDetailMuId = muId;
									this.monsterDetailMonsterId = -1;
									this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
							}
							else
							{
									this.soundManager.PlaySe("se03", false, 1.0f);
									if( this.monsterEvolutionMaterialMuIdList.Contains( muId ) )
									{
										this.monsterEvolutionMaterialMuIdList.Remove( muId );
										this.updateMonsterEvolutionMaterialBtnArea();
									}
									else if( this.monsterEvolutionMaterialMuIdList.Count < this.monsterDataCache.MonsterEvolutionMaterialMonsterNeedNum )
									{		
										// The cap is MonsterEvolutionMaterialMonsterNeedNum; for
										// example with a need of 3, a fourth pick plays the sound
										// but adds nothing.
										this.monsterEvolutionMaterialMuIdList.Add( muId );
										this.updateMonsterEvolutionMaterialBtnArea();
									}
									//	次のページングしたときの暫定データとして保存（一時消滅してるモンスターのデータは記録したりしない）
									this.monsterDataCache.TempMonsterEvolutionMaterialMuIdList = this.monsterEvolutionMaterialMuIdList;
							}
							break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.SALE:
								//	グレーアウトしているモンスターまたは選択済みの場合はモンスター情報ダイアログを開くようにする.
								if( lockMonsterMuIdList.Contains( muId ) )
								{
										// Sale uses the lock list and item state only; the base
										// check does not apply here.
										isGrayOut = true;
								}
								if( _selectedMonsterBoxItemData != null )
								{
										if( _selectedMonsterBoxItemData.isGrayOut
												|| _selectedMonsterBoxItemData.status == Menu.Common.MenuConstants.MONSTER_ICON_STATUS.USING )
										{
												isGrayOut = true;
										}
								}
								if( isGrayOut )
								{
										this.menuUIInfo.IsButtonTapEnabled = false;
										this.soundManager.PlaySe("se00", false, 1.0f);
										//	モンスター詳細情報ダイアログを開く.
										this.ShowDetailMonsterBoxItem = monsterBoxItem;
										this.monsterDetailMuId = muId;
										this.monsterDetailMonsterId = -1;
										this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
								}
								else
								{
										this.soundManager.PlaySe("se03", false, 1.0f);
										if( this.monsterSaleMuIdList.Contains( muId ) )
										{
												this.monsterSaleMuIdList.Remove( muId );
												this.updateMonsterSaleBtnArea();
										}
										else if( this.monsterSaleMuIdList.Count < 10 )
										{
												// Up to 10 monsters can be selected for sale; after
												// each change the temporary list becomes the working
												// list so a reload keeps it.
												this.monsterSaleMuIdList.Add( muId );
												this.updateMonsterSaleBtnArea();
										}
										//	次のページングしたときの暫定データとして保存.
										this.monsterDataCache.TempMonsterSaleMuIdList = this.monsterSaleMuIdList;
								}
								break;
						case Menu.Common.MenuConstants.MONSTER_BOX_STATUS.NONE:
								// In the plain box an empty slot does nothing, and any other
								// monster opens details.
								if( muId == -1 ) return;
								this.menuUIInfo.IsButtonTapEnabled = false;
								this.soundManager.PlaySe("se00", false, 1.0f);
								//	モンスター詳細UIを開く.
								this.ShowDetailMonsterBoxItem = monsterBoxItem;
								this.monsterDetailMuId = muId;
								this.monsterDetailMonsterId = -1;
								this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
								break;
				}
		}


		/** 指定したモンスターをタップしたときの処理. */
		public void OnTapMonsterForMonsterId(int monsterId)
		{
				// Beastiary tap: entries have no muid, so details are opened from the master
				// monster id; -1, disabled taps and an open sort dialog are ignored.
				if( monsterId == -1 ) return;
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				if( this.sortDialog.isDialogOpen == true )
				{
						return;
				}

				this.menuUIInfo.IsButtonTapEnabled = false;
				this.soundManager.PlaySe("se00", false, 1.0f);
				//	モンスター詳細UIを開く.
				this.monsterDetailMuId = -1;
				this.monsterDetailMonsterId = monsterId;
				this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}


		/** OnHold. */
		public void OnHoldMonster(long muId, MonsterBoxItem monsterBoxItem = null)
		{
				Debug.Log( "OnHoldMonster("+muId+")" );

				// Holding an owned monster opens its details in any mode, skipping the
				// mode-specific tap rules.
				if( muId == -1 ) return;
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				if( this.sortDialog.isDialogOpen == true )
				{
						return;
				}

				// The muid path is chosen and the monster id cleared, so OnShowMonsterDetail uses
				// InitializeFromMuId.
				this.monsterDetailMuId = muId;
				this.monsterDetailMonsterId = -1;
				this.menuUIInfo.IsButtonTapEnabled = false;
				this.ShowDetailMonsterBoxItem = monsterBoxItem;
				this.soundManager.PlaySe("se00", false, 1.0f);
				//	モンスター詳細UIを開く.
				this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}
		/** OnHold. */
		public void OnHoldMonsterForMonsterId(int monsterId)
		{
				Debug.Log( "OnHoldMonsterForMonsterId("+monsterId+")" );

				// Beastiary hold: details open from the master monster id, with the same guards as
				// a tap.
				if( monsterId == -1 ) return;
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				if( this.sortDialog.isDialogOpen == true )
				{
						return;
				}

				this.monsterDetailMuId = -1;
				this.monsterDetailMonsterId = monsterId;
				this.menuUIInfo.IsButtonTapEnabled = false;
				this.soundManager.PlaySe("se00", false, 1.0f);
				//	モンスター詳細UIを開く.
				this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}


		/** 枠拡張ボタンをタップした時の処理 */
		public void OnTapExtensionMonsterBox()
		{
				// The extension button switches to the shop scene, guarded like other taps.
				Debug.Log( "OnTapExtensionMonsterBox()" );
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				if( this.sortDialog.isDialogOpen == true )
				{
						return;
				}

				this.menuUIInfo.IsButtonTapEnabled = false;
				this.soundManager.PlaySe("se00", false, 1.0f);
				this.SetMainRootFsmString ("NextSceneName", "ShopTop");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}


		/** 解除ボタンをタップした時の処理. */
		public void OnTapRelease()
		{
				// Empties the selected team slot by requesting a team edit whose new muid is -1;
				// it uses the after view of the change confirmation, so it relies on TEAM_EDIT
				// having set it up in OnInitialize.
				Debug.Log( "OnTapRelease()" );
				if( ! this.menuUIInfo.IsButtonTapEnabled )
				{
						return;
				}
				if( this.sortDialog.isDialogOpen == true )
				{
						return;
				}

				this.menuUIInfo.IsButtonTapEnabled = false;
				this.soundManager.PlaySe("se00", false, 1.0f);

				MonsterTeamEditInfo _targetChangeConfirm;
				if( this.monsterDataCache.MonsterTeamEditSelectedData.SlotId == 0 )
				{
						_targetChangeConfirm = this.monsterTeamEditChangeConfirm.leaderAfter;
				}
				else
				{
						_targetChangeConfirm = this.monsterTeamEditChangeConfirm.subAfter;
				}
				// Team and slot come from the after view and muid is -1, so OnTeamEditInit writes
				// -1 into the slot.
				MonsterTeamEditData _monsterTeamEditUpdatingData
						= MonsterTeamEditData.create(
								_targetChangeConfirm.teamId, _targetChangeConfirm.slotId, -1 );
				//	パケット情報として渡すのでキャッシュ.
				this.monsterDataCache.MonsterTeamEditUpdatingData = _monsterTeamEditUpdatingData;
				// No confirmation dialog is shown; the FSM goes straight to team edit.
				this.monsterDataCache.IsUpdatedTeamEdit = true;
				this.SetUIManagerFsmEvent("DO_TEAM_EDIT");
		}

		/** scrollBarの値が変わったら */
		public void OnValueChangeScrollBar()
		{
				// Runs every frame from Update while the list is shown; it sets the up and down
				// hint arrows and whether the list can be dragged.
				if( this.isShowInformationPanel )
				{
						// With no scroll bar, or an inactive one, both arrows are hidden and
						// dragging is turned off when the content fits.
						if( this.uiScrollBarObj == null || ! this.uiScrollBarObj.activeSelf )
						{//	まったく表示されてない場合は何もしない.
								this.upSprite.enabled = false;
								this.downSprite.enabled = false;
								this.uiScrollView.disableDragIfFits = true;
						}
						else
						{
								UIScrollBar _scrollBar	= this.uiScrollBarObj.GetComponent<UIScrollBar> ();
								// A bar that is not fully visible (alpha below 1) hides both
								// arrows and disables drag if the content fits.
								if( _scrollBar.alpha < 1 )
								{
										this.upSprite.enabled = false;
										this.downSprite.enabled = false;
										this.uiScrollView.disableDragIfFits = true;
										return;
								}
								// The value is rounded to two places, halves away from zero,
								// before the thresholds; for example 0.045 becomes 0.05 and counts
								// as the top.
								double _scrollBarValue	= System.Math.Round(_scrollBar.value, 2, MidpointRounding.AwayFromZero);
								// At the top (0.05 or less) only the down arrow shows, at the
								// bottom (0.95 or more) only the up arrow, and in between both.
								if( _scrollBarValue <= 0.05f)
								{
										this.upSprite.enabled = false;
										this.downSprite.enabled = true;
								}
								else if( _scrollBarValue >= 0.95f)
								{
										this.upSprite.enabled = true;
										this.downSprite.enabled = false;
								}
								else
								{
										this.upSprite.enabled = true;
										this.downSprite.enabled = true;
								}
								this.uiScrollView.enabled	= true;
								// A bar size below 1 means the content is taller than the view, so
								// dragging stays on even when disableDragIfFits would stop it.
								if( _scrollBar.barSize < 1 )
								{
										this.uiScrollView.disableDragIfFits = false;
								}
								else
								{
										this.uiScrollView.disableDragIfFits = true;
								}

								//	強化素材ページ表示中はスクロールバーの値をキャッシュする.
								if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER )
								{
										// The raw value is cached only in fusion material mode;
										// OnInitialize restores it when coming back from the
										// fusion top.
										this.menuUIInfo.ScrollBarValue = _scrollBar.value;
								}
						}
				}
		}

		/** フェードアウトが終了したとき呼ばれるイベント. */
		public void OnFinishedFadeOut()
		{
				//***** フェードインに移行 *****.
				MonsterDash.Common.CommonUIManager commonUIManager = MonsterDash.Common.CommonUIManager.Instance;
				MonsterDash.Common.FadeUI uiFade = commonUIManager.FadeUI;
				uiFade.NotifyObj = this.gameObject;
				// Fade events come back to this object, so OnFinishedFadeIn runs when the fade in
				// ends.
				uiFade.FadeIn(Common.MenuConstants.SCENE_FADE_TIME);
		}


		/** フェードインが終了したとき呼ばれるイベント. */
		public void OnFinishedFadeIn()
		{
				MonsterDash.Common.CommonUIManager commonUIManager = MonsterDash.Common.CommonUIManager.Instance;
				MonsterDash.Common.FadeUI uiFade = commonUIManager.FadeUI;
				// The fade stops notifying this object, taps are enabled, and both the main and
				// header FSMs receive DO_OBJECT_MOVE_IN.
				uiFade.NotifyObj = null;
				this.menuUIInfo.IsButtonTapEnabled = true;
				this.SetMainRootFsmEvent( "DO_OBJECT_MOVE_IN" );
				this.headerFsm.Fsm.Event( "DO_OBJECT_MOVE_IN" );
		}


		/** Function. */
		/** 現在の選択状況をフッター部のボタンエリアに反映する.*/
		public void updateMonsterFusionMaterialBtnArea()
		{
				// Computes the fusion footer figures from the base monster and the current
				// material list: total exp gained, the level after fusion, gold cost and material
				// count. It requires the base muid in PlayerMonsterDictionary and its master and
				// exp table entries.
				int needGoldNum = 0;
				int needExpNum = 0;
				int nowLv = 0;
				int nextLv = 0;
				int maxLv = 0;

				int nowMaterialNum = MonsterFusionMaterialMuIdList.Count;

				Dictionary<long,Packet.PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
				Dictionary<int, Packet.MonsterMasterPacket> monsterMasterDictionary
						= this.masterDataContainer.MonsterMasterDictionary;
				Dictionary<int, Packet.ExpTableLevelPacket> expTableLevelDictionary =
						this.masterDataContainer.ExpTableLevelDictionary;
				//	強化ベースモンスターを取得.
				Packet.PlayerMonsterPacket mainMonster
						= playerMonsterDictionary[monsterDataCache.MonsterFusionMainMuId];
				// The base's master entry gives the level cap and the exp table id.
				Packet.MonsterMasterPacket mainMonsterMaster
						= monsterMasterDictionary[mainMonster.monsterId];

				//	レベル情報を整える.
				nowLv = mainMonster.level;
				nextLv = nowLv;
				// The level cap is the number of per-level speed values in the master entry.
				maxLv = mainMonsterMaster.speedEachLevelList.Count;

				//	強化後のExpを計算する.
				needExpNum = MonsterUtil.GetFusionMaterialTotalExp(
						monsterDataCache.MonsterFusionMainMuId, MonsterFusionMaterialMuIdList);
				// Target exp is the base's current exp plus the exp from all selected materials.
				int targetMonsterExp = mainMonster.exp + needExpNum;
				//	強化後のモンスターのLvを計算する.
				int expTableId = mainMonsterMaster.expTableId;
				Packet.ExpTableLevelPacket expTableLevelPacket
						= expTableLevelDictionary[expTableId];
				List<int> expList = expTableLevelPacket.expList;
				// Levels are tried upward from the current one; expList[_lv - 1] is the exp needed
				// for level _lv. Example: level 3, cap 5, target 450 and expList [0, 100, 200,
				// 400, 800]; level 4 needs 400 and passes, level 5 needs 800 and stops, so nextLv
				// is 4.
				for( int _lv = nowLv + 1; _lv <= maxLv; _lv++ )
				{
						if( targetMonsterExp < expList[_lv-1] )
						{//	expListはindex0から数えるが、レベルは1から始まるので-1で補正. 現在のExpが合致しない場合そのレベルで終了.
								break;
						}
						nextLv = _lv;
				}

				needGoldNum = MonsterUtil.GetFusionNeedGold(
						monsterDataCache.MonsterFusionMainMuId, MonsterFusionMaterialMuIdList);

				// The footer gets gold, exp, current, next and max level, and the material count.
				FusionMaterialButtonAreaInfo fusionMaterialButtonAreaInfo
						= fusionMaterialButtonArea.GetComponent<FusionMaterialButtonAreaInfo>();
				fusionMaterialButtonAreaInfo.updateInfo(
						needGoldNum, needExpNum, nowLv, nextLv, maxLv, nowMaterialNum );
		}

		/** 現在の選択状況をフッター部のボタンエリアに反映する(進化素材選択時).*/
		public void updateMonsterEvolutionMaterialBtnArea()
		{
				// The evolution footer shows how many materials are picked against how many the
				// cache says are needed.
				int _materialMonsterId = this.monsterDataCache.MonsterEvolutionMaterialMonsterId;
				int _nowMaterialNum = MonsterEvolutionMaterialMuIdList.Count;
				int _needMaterialNum = this.monsterDataCache.MonsterEvolutionMaterialMonsterNeedNum;

				EvolutionMaterialButtonAreaInfo _evolutionMaterialButtonAreaInfo
						= evolutionMaterialButtonArea.GetComponent<EvolutionMaterialButtonAreaInfo>();
				_evolutionMaterialButtonAreaInfo.updateInfo(_nowMaterialNum, _needMaterialNum);
		}
		
		/** 現在の選択状況をフッター部のボタンエリアに反映する(売却選択時).*/
		public void updateMonsterSaleBtnArea()
		{
				// Sums the master basePrice of each selected monster for the sale footer; for
				// example prices 300 and 500 give 800.
				int sum = 0;	//	入手Gold合計.
				int nowSaleNum = MonsterSaleMuIdList.Count;	//	現在の選択数を取得.
				// monsterCount is the SET-status count from the list build, so the footer uses the
				// same box total as the header label.
				int monsterNum = this.monsterCount;			//	所持数を取得（ヘッダーと同じくBOX枠を使うモンスターの数）.

				List<Packet.PlayerMonsterPacket> playerMonsterList = PlayerObject.getInstance().PlayerMonsterList;
				Dictionary<long,Packet.PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
				Dictionary<int, Packet.MonsterMasterPacket> monsterMasterDictionary
						= this.masterDataContainer.MonsterMasterDictionary;
				// Each selected muid must be in PlayerMonsterDictionary and its monster in master
				// data, since both lookups use the indexer.
				foreach( long _saleMuId in this.monsterSaleMuIdList	)
				{
						Packet.PlayerMonsterPacket _playerMonster
								= playerMonsterDictionary[_saleMuId];
						Packet.MonsterMasterPacket _monsterMaster
								= monsterMasterDictionary[_playerMonster.monsterId];
						sum += _monsterMaster.basePrice;
				}
				SaleButtonAreaInfo saleButtonAreaInfo = saleButtonArea.GetComponent<SaleButtonAreaInfo>();
				// The footer gets the price total, the number selected, the box count and the
				// capacity.
				saleButtonAreaInfo.updateInfo(sum, nowSaleNum, monsterNum, maxPossessionCount);
		}


		/** 進化のための合成が行えるモンスターかどうか.
		 * @param muId 親として指定したモンスターのID.
		 * @return 親として利用できるモンスターならtrue.
		 */
		private bool checkEvolutionEnabled(long muId, List<long> teamMuIdList)
		{
				//	必要データを取得しておく.
		    Dictionary<long,Packet.PlayerMonsterPacket> _playerMonsterDictionary
						= PlayerObject.getInstance().PlayerMonsterDictionary;
				// Returns true when at least one evolution entry of the given monster has all its
				// materials available: enough evolution goods, and enough other owned monsters of
				// the needed species that are not the parent, not blocked and not in a team.
				Dictionary<int, Packet.MonsterMasterPacket> _monsterMasterDictionary
						= this.masterDataContainer.MonsterMasterDictionary;
				Dictionary<int,Packet.EvolutionGoodsMasterPacket>	_evolutionGoodsDictionary
						= this.masterDataContainer.EvolutionGoodsDictionary;

				// The player's evolution goods are read from the Player packet.
				Packet.PlayerPacket	_playerPacket	= PlayerObject.getInstance().Player;
				List<Packet.PlayerEvolutionGoodsPacket>	_playerEvolutionGoodsPacketList
						= _playerPacket.evolutionGoodsPacketList;

				Packet.PlayerMonsterPacket _playerMonster
						= _playerMonsterDictionary[muId];
				Packet.MonsterMasterPacket _monsterMaster
						= _monsterMasterDictionary[_playerMonster.monsterId];

				List<Packet.MonsterEvolutionEntity>	_monsterEvolutionEntityList
						= _monsterMaster.monsterEvolutionEntityList;
				// Entries are tried one by one; the first entry that passes returns true at once.
				foreach( Packet.MonsterEvolutionEntity _monsterEvolutionEntity in _monsterEvolutionEntityList )
				{//	重ねがけ進化できるものも含めて判定するので、1つでもできるものがあればOKにする.
						// _isOk is reset for each entry and holds the result of the last material
						// checked; a failing material breaks out with false. An entry with no
						// materials stays false.
						bool _isOk	= false;
						List<Packet.MonsterEvolutionMaterialEntity>	_monsterEvolutionMaterialEntityList
								= _monsterEvolutionEntity.monsterEvolutionMaterialEntityList;
						foreach( Packet.MonsterEvolutionMaterialEntity _monsterEvolutionMaterialEntity in _monsterEvolutionMaterialEntityList )
						{
								// The needed amount applies to both goods and monster materials.
								int	_numMaterial	= _monsterEvolutionMaterialEntity.numMaterial;
								if( _monsterEvolutionMaterialEntity.evolutionMaterialTypeCode == Codes.EvolutionMaterialTypeCode.GOODS )
								{//	進化アイテム消費の場合は数内訳をチェックしてアイテムを持っているか当たる.
										// With no goods at all, any goods requirement fails at
										// once.
										if( _playerEvolutionGoodsPacketList.Count <= 0 )
										{//	プレイヤーの進化アイテム数が0なら進化できない.
												_isOk	= false;
												break;
										}
										// The goods entry is found by matching evolutionGoodsId to
										// the material id.
										int	_materialId	= _monsterEvolutionMaterialEntity.materialId;
										Packet.PlayerEvolutionGoodsPacket _playerEvolutionGoodsPacket	= null;
										foreach( Packet.PlayerEvolutionGoodsPacket _playerEvolutionGoods in _playerEvolutionGoodsPacketList )
										{
												if( _playerEvolutionGoods.evolutionGoodsId == _materialId )
												{
														_playerEvolutionGoodsPacket	= _playerEvolutionGoods;
														break;
												}
										}
										if( _playerEvolutionGoodsPacket == null )
										{//	該当するモンスター進化効果の進化アイテムを所有していないなら進化できない.
												_isOk	= false;
												break;
										}
										// Example: a material needs 3 of goods 7 and the player
										// holds 2, so this entry fails; holding 3 or more passes.
										if( _numMaterial	> _playerEvolutionGoodsPacket.numEvolutionGoods )
										{//	指定数の進化素材をもっていなければ.
												_isOk	= false;
												break;
										}
										_isOk	= true;
								}
								else if( _monsterEvolutionMaterialEntity.evolutionMaterialTypeCode == Codes.EvolutionMaterialTypeCode.MONSTER )
								{//	モンスター消費の場合はプレイヤーのモンスターを舐めて指定されたモンスターを必要数もっているかチェックする.
										// Needed monsters are counted across all owned monsters by
										// species.
										int	_needMonsterId	= _monsterEvolutionMaterialEntity.materialId;
										int	_possessionMonsterNum	= 0;
										foreach( KeyValuePair<long,Packet.PlayerMonsterPacket> _keyValuePair in _playerMonsterDictionary )
										{
												Packet.PlayerMonsterPacket _playerMonsterPacket = _keyValuePair.Value;
												if( _playerMonsterPacket.monsterId != _needMonsterId )
												{//	必要指定されているモンスターID以外は除外.
														continue;
												}
												// The parent itself, blocked monsters and team
												// members are not counted as material.
												if( muId == _playerMonsterPacket.muid )
												{//	合成の親モンスター自身であるのは除外対象.
														continue;
												}
												if( _playerMonsterPacket.block )
												{//	合成に使用できないモンスター.
													continue;
												}
												if( teamMuIdList.Contains( _playerMonsterPacket.muid ) )
												{//	チームで選択しているモンスターは除外対象.
														continue;
												}
												_possessionMonsterNum++;
												// Counting stops once the needed number is reached;
												// for example a need of 2 passes on the second
												// eligible monster.
												if( _possessionMonsterNum	== _numMaterial )
												{
														_isOk	= true;
														break;
												}
										}
										// Fewer eligible monsters than needed fails this entry.
										if( _possessionMonsterNum	< _numMaterial )
										{
												_isOk	= false;
												break;
										}
								}
						}

						if( _isOk )
						{
								return true;
						}
				}

				// No entry passed, so the monster is grayed in the evolution base list.
				return false;
		}


	/** 特性ソートのパッシブスキルごとにアイテムを配置する.
	 * @param boxItemList ソート済みプレイヤー所持モンスター一覧リスト.
	 */
	private void SetSkillView( List<System.Object> boxItemList )
	{
			// Lays out items for skill sorts: each run of items with the same skill id gets a
			// SKILL_NAME_BAR row with the skill name, followed by MONSTER rows of up to five.
			// Example: skills A, A, A, B give bar A, row [m1, m2, m3], bar B, row [m4].
			Dictionary<int, Packet.MonsterMasterPacket> monsterMasterDictionary
					= this.masterDataContainer.MonsterMasterDictionary;
			Dictionary<int, Packet.PassiveSkillMasterPacket> passiveSkillMasterDictionary
					= this.masterDataContainer.PassiveSkillDictionary;
			Dictionary<int, Packet.LeaderSkillMasterPacket> leaderSkillMasterDictionary
					= this.masterDataContainer.LeaderSkillDictionary;
			Dictionary<int, Packet.ActionSkillMasterPacket> actionSkillMasterDictionary
					= this.masterDataContainer.ActionSkillDictionary;

			// Starting from an id no skill uses makes the first item always open a header bar.
			int	currentSkillId	= -9999;
			List<System.Object>	itemDataList	= new List<System.Object>();
			int	itemCount1	= 0;
			int	rowCount	= 0;
			// The first row is created up front so items can be appended before any header is
			// seen.
			MonsterBoxRowItemData	monsterBoxRowItemData	= new MonsterBoxRowItemData();
			monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
			monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
			// The beastiary path groups master entries and returns early; the owned path below is
			// used for every other mode.
			if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY )
			{
					MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND _sortKind
							= this.menuUIInfo.MonsterBeastiarySortKind;
					foreach( object _boxItemIndex in boxItemList )
					{
							MonsterBoxItemData	_monsterBoxItemData = _boxItemIndex as MonsterBoxItemData;
							// isBeastiary is set on each item so the row view can tell beastiary
							// entries from owned ones.
							_monsterBoxItemData.isBeastiary	= true;

							Packet.MonsterMasterPacket _monsterMasterPacket
									= monsterMasterDictionary[_monsterBoxItemData.monsterId];

							int	_targetSkillId	= -1;
							string	_skillName	= "-";
							// Entries the player has never found use skill id -2, so they are
							// grouped together under the fallback name unless the dictionary has
							// that key.
							bool	_playerHaveThisMonster
									= this.menuUIInfo.PlayerBeastiaryDictionary.ContainsKey(_monsterMasterPacket.monsterId);
							switch( _sortKind )
							{
								case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
											// Passive grouping uses the skillId written in Awake;
											// -1 means no passive skill and uses the
											// Menu_Common_NonProperty text.
											_targetSkillId = _playerHaveThisMonster ? _monsterMasterPacket.skillId : -2;
										if( _targetSkillId == -1 )
										{
												_skillName = Sdk.NguiEx.ExLocalization.Get( "Menu_Common_NonProperty" );
										}
										else if( passiveSkillMasterDictionary.ContainsKey(_targetSkillId) )
										{
												_skillName = passiveSkillMasterDictionary[_targetSkillId].passiveSkillName;
										}
										break;
									case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.LEADER_SKILL:
										// Leader grouping uses the master leaderSkillId; -1 shows
										// the Common_LeaderSkillName_NoLeaderSkill text.
										_targetSkillId = _playerHaveThisMonster ? _monsterMasterPacket.leaderSkillId : -2;
										if ( leaderSkillMasterDictionary.ContainsKey( _targetSkillId ) )
										{
											_skillName = leaderSkillMasterDictionary[_targetSkillId].leaderSkillName;
										}else if( _targetSkillId == -1)
										{
											_skillName = Sdk.NguiEx.ExLocalization.Get( "Common_LeaderSkillName_NoLeaderSkill");
										}
										break;
									case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.ACTION_SKILL:
											// Action skills with no dictionary match keep the name
											// "-".
											_targetSkillId = _playerHaveThisMonster ? _monsterMasterPacket.actionSkillId : -2;
											if ( actionSkillMasterDictionary.ContainsKey( _targetSkillId ) )
											{
													_skillName = actionSkillMasterDictionary[_targetSkillId].actionSkillName;
											}
											break;
									default:
											break;
							}

							if( currentSkillId != _targetSkillId )
							{
									// A partly filled row is closed when the skill changes, so
									// each group starts on a fresh row.
									if( itemCount1 > 0 )
									{//	切り替わるときは端数データを消化して空白スペースを追加する.
										itemDataList.Add(monsterBoxRowItemData);
									}
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.SKILL_NAME_BAR;
									monsterBoxRowItemData.skillName	= _skillName;
									itemDataList.Add(monsterBoxRowItemData);
									currentSkillId	= _targetSkillId;

									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}

							monsterBoxRowItemData.itemDataList.Add(_monsterBoxItemData);
							itemCount1++;
							// A row holds five items; the sixth item of a group starts a new row.
							if( itemCount1 >= 5 )
							{
									itemDataList.Add(monsterBoxRowItemData);
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}
							rowCount++;
					}
					// The last partly filled row is added after the loop.
					if( monsterBoxRowItemData.itemDataList.Count > 0 )
					{
							itemDataList.Add(monsterBoxRowItemData);
					}
					Debug.Log("itemDataList.Count ["+itemDataList.Count+"]");

					// AdvanceListContent receives the finished rows, bars included.
					this.advancedListContentObj.GetComponent<AdvanceListContent>().SetData(itemDataList);
			return;
			}

			// Owned path: items whose muId is in PlayerMonsterDictionary are grouped by skill, and
			// items with no owned monster are kept only in TEAM_EDIT and NONE.
			Dictionary<long, Packet.PlayerMonsterPacket> playerMonsterDictionary
					= PlayerObject.getInstance().PlayerMonsterDictionary;
			MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND sortKind = this.menuUIInfo.MonsterSortKind;
			GameObject skillParentObj = null;
			foreach( object _boxItemIndex in boxItemList )
			{
					MonsterBoxItemData	_monsterBoxItemData = _boxItemIndex as MonsterBoxItemData;
					_monsterBoxItemData.isBeastiary	= false;
					// Items without an owned monster, such as empty slots, the remove icon or the
					// extension button, fail this check and go to the branch below.
					if( playerMonsterDictionary.ContainsKey(_monsterBoxItemData.muId) )
					{
							Packet.PlayerMonsterPacket	_playerMonsterPacket
									= playerMonsterDictionary[_monsterBoxItemData.muId];
							Packet.MonsterMasterPacket _monsterMasterPacket
									= monsterMasterDictionary[_playerMonsterPacket.monsterId];

							int	_targetSkillId	= -1;
							string	_skillName	= "-";
							switch( sortKind )
							{
									case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
											// Passive grouping reads the skillId written onto the
											// player packet in Awake.
											_targetSkillId	= _playerMonsterPacket.skillId;
											if( _targetSkillId == -1 )
											{
													_skillName = Sdk.NguiEx.ExLocalization.Get( "Menu_Common_NonProperty" );
											}
											else if( passiveSkillMasterDictionary.ContainsKey(_targetSkillId) )
										{
												_skillName = passiveSkillMasterDictionary[_targetSkillId].passiveSkillName;
										}
										break;
									case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
											// Leader and action grouping read the master entry, so
											// all monsters of a species share a group.
											_targetSkillId	= _monsterMasterPacket.leaderSkillId;
											if( leaderSkillMasterDictionary.ContainsKey(_targetSkillId) )
											{
													_skillName = leaderSkillMasterDictionary[_targetSkillId].leaderSkillName;
											}
										break;
									case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
											_targetSkillId	= _monsterMasterPacket.actionSkillId;
											if( actionSkillMasterDictionary.ContainsKey(_targetSkillId) )
											{
													_skillName = actionSkillMasterDictionary[_targetSkillId].actionSkillName;
											}
										break;
									default:
										break;
							}

							// Same header and row logic as the beastiary path.
							if( currentSkillId != _targetSkillId )
							{
									if( itemCount1 > 0 )
									{//	切り替わるときは端数データを消化して空白スペースを追加する.
											itemDataList.Add(monsterBoxRowItemData);
									}
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.SKILL_NAME_BAR;
									monsterBoxRowItemData.skillName	= _skillName;
									itemDataList.Add(monsterBoxRowItemData);
									currentSkillId	= _targetSkillId;

									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}

							monsterBoxRowItemData.itemDataList.Add(_monsterBoxItemData);
							itemCount1++;
							if( itemCount1 >= 5 )
							{
									itemDataList.Add(monsterBoxRowItemData);
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}
							rowCount++;
					}
							else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT
									||	this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.NONE )
					{//	モンスター所持一覧でなく、部隊編集か通常ボックスでソートしていたら、空きスロットをいれる.
							// Non-monster items use skill id -1 and the name "-"; if they follow
							// monsters with no skill (also -1) they join that group without a new
							// bar.
							int	_targetSkillId	= -1;
							string	_skillName	= "-";
							if( currentSkillId != _targetSkillId )
							{
									if( itemCount1 > 0 )
									{//	切り替わるときは端数データを消化して空白スペースを追加する.
											itemDataList.Add(monsterBoxRowItemData);
									}
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.SKILL_NAME_BAR;
									monsterBoxRowItemData.skillName	= _skillName;
									itemDataList.Add(monsterBoxRowItemData);
									currentSkillId	= _targetSkillId;

									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}

							monsterBoxRowItemData.itemDataList.Add(_monsterBoxItemData);
							itemCount1++;
							if( itemCount1 >= 5 )
							{
									itemDataList.Add(monsterBoxRowItemData);
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}
							rowCount++;
					}
			}
			// The final partly filled row is added before the rows are sent to the list content.
			if( monsterBoxRowItemData.itemDataList.Count > 0 )
			{
					itemDataList.Add(monsterBoxRowItemData);
			}
			Debug.Log("itemDataList.Count ["+itemDataList.Count+"]");

			this.advancedListContentObj.GetComponent<AdvanceListContent>().SetData(itemDataList);
	}


	/** 通常表示用のアイテムを配置する.
	 * @param boxItemList ソート済みプレイヤー所持モンスター一覧リスト.
	 */
	private void SetNormalView( List<System.Object> boxItemList )
	{
			// Lays out items in rows of five with no header bars; for example 12 items become rows
			// of 5, 5 and 2.
			Dictionary<int, Packet.MonsterMasterPacket> monsterMasterDictionary
					= this.masterDataContainer.MonsterMasterDictionary;
			int	itemCount1	= 0;
			int	rowCount	= 0;
			List<System.Object>	itemDataList	= new List<System.Object>();
			MonsterBoxRowItemData	monsterBoxRowItemData	= new MonsterBoxRowItemData();
			monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
			monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
			// The beastiary path keeps every entry and returns early.
			if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.BEASTIARY )
			{
					foreach( object _boxItemIndex in boxItemList )
					{
							MonsterBoxItemData	_monsterBoxItemData = _boxItemIndex as MonsterBoxItemData;
							_monsterBoxItemData.isBeastiary	= true;

							monsterBoxRowItemData.itemDataList.Add(_monsterBoxItemData);
							itemCount1++;
							// Row rule: after five items the row is added and a new empty row
							// begins.
							if( itemCount1 >= 5 )
							{
									itemDataList.Add(monsterBoxRowItemData);
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}
							rowCount++;
					}
					if( monsterBoxRowItemData.itemDataList.Count > 0 )
					{
							itemDataList.Add(monsterBoxRowItemData);
					}
					Debug.Log("itemDataList.Count ["+itemDataList.Count+"]");

					//	アイテムリストを設定する.
					this.advancedListContentObj.GetComponent<AdvanceListContent>().SetData(itemDataList);
			return;
			}


			// The lock and New lists are read from player prefs and only logged here.
			PlayerPrefsUtil playerPrefsUtil= new PlayerPrefsUtil();
			List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
			List<long> newMonsterMuIdList = playerPrefsUtil.NewMonsterMuIdList;
			Debug.Log("lockMonsterMuIdList.Count ["+lockMonsterMuIdList.Count+"]");
			Debug.Log("newMonsterMuIdList.Count ["+newMonsterMuIdList.Count+"]");

			Dictionary<long, Packet.PlayerMonsterPacket> playerMonsterDictionary
					= PlayerObject.getInstance().PlayerMonsterDictionary;
			MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND sortKind
					= this.menuUIInfo.MonsterSortKind;
			foreach( object _boxItemIndex in boxItemList )
			{
					MonsterBoxItemData	_monsterBoxItemData = _boxItemIndex as MonsterBoxItemData;
					_monsterBoxItemData.isBeastiary	= false;
					// Owned monsters are always placed; other items are kept only below.
					if( playerMonsterDictionary.ContainsKey(_monsterBoxItemData.muId) )
					{
							Packet.PlayerMonsterPacket	_playerMonsterPacket
									= playerMonsterDictionary[_monsterBoxItemData.muId];
							Packet.MonsterMasterPacket _monsterMasterPacket
									= monsterMasterDictionary[_playerMonsterPacket.monsterId];

							monsterBoxRowItemData.itemDataList.Add(_monsterBoxItemData);
							itemCount1++;
							if( itemCount1 >= 5 )
							{
									itemDataList.Add(monsterBoxRowItemData);
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}
							rowCount++;
					}
							else if( this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT
									||	this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT
									||	this.status == Menu.Common.MenuConstants.MONSTER_BOX_STATUS.NONE )
					{//	モンスター所持一覧でなく、部隊編集か通常ボックスでソートしていたら、空きスロットをいれる.
							// Items with no owned monster are kept only in TEAM_EDIT,
							// COLLECT_TEAM_EDIT and NONE, the modes whose lists can contain them.
							monsterBoxRowItemData.itemDataList.Add(_monsterBoxItemData);
							itemCount1++;
							if( itemCount1 >= 5 )
							{
									itemDataList.Add(monsterBoxRowItemData);
									monsterBoxRowItemData	= new MonsterBoxRowItemData();
									monsterBoxRowItemData.dataKind	= MonsterBoxRowItemData.DATA_KIND.MONSTER;
									monsterBoxRowItemData.itemDataList	= new List<MonsterBoxItemData>();
									itemCount1	= 0;
							}
							rowCount++;
					}
			}
			// The last partly filled row is added after the loop.
			if( monsterBoxRowItemData.itemDataList.Count > 0 )
			{
					itemDataList.Add(monsterBoxRowItemData);
			}
			Debug.Log("boxItemList.Count ["+boxItemList.Count+"]");

			//	アイテムリストを設定する.
			this.advancedListContentObj.GetComponent<AdvanceListContent>().SetData(itemDataList);
	}


		/** モンスターソートのパッシブスキル順に並び変えた所有モンスター情報を戻す.
		 * @param playerMonsterList	所有モンスター情報.
		 * @return	パッシブスキルソートのパッシブスキル順に並び変えた所有モンスター情報.
		 */
		private	List<Packet.PlayerMonsterPacket>	ReSortPlayerMonsterList(List<Packet.PlayerMonsterPacket> playerMonsterList)
		{
				// Regroups owned monsters when an attribute filter is active and sets deactive on
				// each packet. Skill sorts group by skill id with matching monsters before grayed
				// ones inside each skill; other sorts move all matching monsters to the front.
				List<Packet.PlayerMonsterPacket>	_retPlayerMonsterList
						= new List<Packet.PlayerMonsterPacket>();
				Dictionary<int, Packet.MonsterMasterPacket> monsterMasterDictionary
						= this.masterDataContainer.MonsterMasterDictionary;

				// Only passive, action and leader sorts use per-skill grouping.
				if(	this.menuUIInfo.MonsterSortKind == MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL
					||	this.menuUIInfo.MonsterSortKind == MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL
					||	this.menuUIInfo.MonsterSortKind == MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL
				)
				{
						Dictionary<int, List<Packet.PlayerMonsterPacket>>	_sortConditionMonster
								= new Dictionary<int, List<Packet.PlayerMonsterPacket>>();
						Dictionary<int, List<Packet.PlayerMonsterPacket>>	_invalidSortConditionMonster
								= new Dictionary<int, List<Packet.PlayerMonsterPacket>>();
						// The -1 buckets always exist so the final append can index them directly.
						_sortConditionMonster.Add( -1, new List<Packet.PlayerMonsterPacket>() );
						_invalidSortConditionMonster.Add( -1, new List<Packet.PlayerMonsterPacket>() );

						foreach(
							Packet.PlayerMonsterPacket _playerMonsterData
								in	playerMonsterList
						)
						{
								// The skill id stays -1 for a monster without a master entry or
								// for a sort kind not listed below.
								int	_checkSkillId	= -1;

								// A monster with no master entry goes to the grayed -1 bucket.
								if( monsterMasterDictionary.ContainsKey( _playerMonsterData.monsterId ) )
								{
										Packet.MonsterMasterPacket	_monsterMasterData	= monsterMasterDictionary[_playerMonsterData.monsterId];
										switch( this.menuUIInfo.MonsterSortKind )
										{
												case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
														_checkSkillId	= _playerMonsterData.skillId;
														break;
												case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
														_checkSkillId	= _monsterMasterData.actionSkillId;
														break;
												case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
														_checkSkillId	= _monsterMasterData.leaderSkillId;
														break;
										}

										// Matching monsters are ungrayed and bucketed by skill,
										// others grayed and bucketed separately, keeping input
										// order inside each bucket.
										if( this.menuUIInfo.MonsterAttributeTypeCodeList.Contains( _playerMonsterData.attributeTypeCode ) )
										{
												_playerMonsterData.deactive	= false;
												if( ! _sortConditionMonster.ContainsKey( _checkSkillId ) )
												{
														_sortConditionMonster.Add( _checkSkillId, new List<Packet.PlayerMonsterPacket>() );
												}
												_sortConditionMonster[_checkSkillId].Add( _playerMonsterData );
										}
										else
										{
												_playerMonsterData.deactive	= true;
												if( ! _invalidSortConditionMonster.ContainsKey( _checkSkillId ) )
												{
														_invalidSortConditionMonster.Add( _checkSkillId, new List<Packet.PlayerMonsterPacket>() );
												}
												_invalidSortConditionMonster[_checkSkillId].Add( _playerMonsterData );
										}
								}
								else
								{
										_playerMonsterData.deactive	= true;
										if( ! _invalidSortConditionMonster.ContainsKey( _checkSkillId ) )
										{
												_invalidSortConditionMonster.Add( _checkSkillId, new List<Packet.PlayerMonsterPacket>() );
										}
										_invalidSortConditionMonster[_checkSkillId].Add( _playerMonsterData );
								}
						}

							// Buckets are emitted in the enumeration order of the skill master
							// dictionary, matching before grayed for each skill; only ids that are
							// keys of that dictionary, plus -1, reach the result.
							switch( this.menuUIInfo.MonsterSortKind )
							{
									//	ソート条件（パッシブ）を更新・反映する.
									case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
									{
											Dictionary<int, Packet.PassiveSkillMasterPacket>	_passiveSkillDictionary
													= this.masterDataContainer.PassiveSkillDictionary;
											foreach( KeyValuePair<int,Packet.PassiveSkillMasterPacket> _passiveSkillMasterContent in _passiveSkillDictionary )
											{
													if( _sortConditionMonster.ContainsKey( _passiveSkillMasterContent.Key ) )
													{
												_retPlayerMonsterList.AddRange( _sortConditionMonster[_passiveSkillMasterContent.Key] );
											}
											if( _invalidSortConditionMonster.ContainsKey( _passiveSkillMasterContent.Key ) )
											{
												_retPlayerMonsterList.AddRange( _invalidSortConditionMonster[_passiveSkillMasterContent.Key] );
											}
											}
										}
										break;
									//	ソート条件（アクティブ）を更新・反映する.
									case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
									{
											Dictionary<int, Packet.ActionSkillMasterPacket>	_actionSkillDictionary
													= this.masterDataContainer.ActionSkillDictionary;
											foreach( KeyValuePair<int,Packet.ActionSkillMasterPacket> _actionSkillMasterContent in _actionSkillDictionary )
											{
													if( _sortConditionMonster.ContainsKey( _actionSkillMasterContent.Key ) )
													{
												_retPlayerMonsterList.AddRange( _sortConditionMonster[_actionSkillMasterContent.Key] );
											}
											if( _invalidSortConditionMonster.ContainsKey( _actionSkillMasterContent.Key ) )
											{
												_retPlayerMonsterList.AddRange( _invalidSortConditionMonster[_actionSkillMasterContent.Key] );
											}
											}
										}
										break;
									//	ソート条件（リーダー）を更新・反映する.
									case MonsterDash.Common.Monster.PlayerMonsterPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
									{
											Dictionary<int, Packet.LeaderSkillMasterPacket>	_leaderSkillDictionary
													= this.masterDataContainer.LeaderSkillDictionary;
											foreach( KeyValuePair<int,Packet.LeaderSkillMasterPacket> _leaderSkillMasterContent in _leaderSkillDictionary )
											{
													if( _sortConditionMonster.ContainsKey( _leaderSkillMasterContent.Key ) )
													{
												_retPlayerMonsterList.AddRange( _sortConditionMonster[_leaderSkillMasterContent.Key] );
											}
											if( _invalidSortConditionMonster.ContainsKey( _leaderSkillMasterContent.Key ) )
											{
												_retPlayerMonsterList.AddRange( _invalidSortConditionMonster[_leaderSkillMasterContent.Key] );
											}
											}
										}
										break;
							}

							//	どのスキルにも含まれていないモンスターの情報を含める.
							_retPlayerMonsterList.AddRange( _sortConditionMonster[-1] );
							// Monsters with skill id -1 come last: matching first, then grayed.
							// Example with fire selected: skill X has fire m1 and water m2, no
							// skill has fire m3, giving [m1, m2 grayed, m3].
							_retPlayerMonsterList.AddRange( _invalidSortConditionMonster[-1] );
				}
				else
				{//	属性ソートは一つ以上属性が選択されていたら有効属性を前に持ってくる.
						// Other sorts split the list into matching and non-matching, keeping the
						// sorted order within each part.
						List<Packet.PlayerMonsterPacket>	_validMonsterList
								= new List<Packet.PlayerMonsterPacket>();
						List<Packet.PlayerMonsterPacket>	_invalidMonsterList
								= new List<Packet.PlayerMonsterPacket>();
						foreach(
								Packet.PlayerMonsterPacket _playerMonsterData
									in	playerMonsterList
						)
						{
								// deactive is written onto the shared packet, so the gray state
								// shows in the item built from it.
								if( menuUIInfo.MonsterAttributeTypeCodeList.Contains( _playerMonsterData.attributeTypeCode ) )
								{
										_playerMonsterData.deactive	= false;
										_validMonsterList.Add( _playerMonsterData );
								}
								else
								{
										_playerMonsterData.deactive	= true;
										_invalidMonsterList.Add( _playerMonsterData );
								}
						}
						// Matching monsters come first, then grayed ones.
						_retPlayerMonsterList.AddRange( _validMonsterList );
						_retPlayerMonsterList.AddRange( _invalidMonsterList );
				}

				return	_retPlayerMonsterList;
		}


		/** モンスターソートのパッシブスキル順に並び変えたモンスター図鑑一覧を戻す.
		 * @param monsterMasterList	モンスター一覧情報.
		 * @return	パッシブスキルソートのパッシブスキル順に並び変えたモンスター図鑑一覧情報.
		 */
		private	List<Packet.MonsterMasterPacket>	ReSortMonsterMasterList(List<Packet.MonsterMasterPacket> monsterMasterList)
		{
				// Same regrouping as ReSortPlayerMonsterList, but on beastiary master entries and
				// using the beastiary sort kind and MonsterMasterAttributeTypeCodeList.
				List<Packet.MonsterMasterPacket>	_retMonsterMasterList
						= new List<Packet.MonsterMasterPacket>();
				Dictionary<int, Packet.MonsterMasterPacket> monsterMasterDictionary
						= this.masterDataContainer.MonsterMasterDictionary;

				// Passive, action and leader sorts use per-skill grouping.
				if(	this.menuUIInfo.MonsterBeastiarySortKind == MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL
					||	this.menuUIInfo.MonsterBeastiarySortKind == MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.ACTION_SKILL
					||	this.menuUIInfo.MonsterBeastiarySortKind == MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.LEADER_SKILL
				)
				{
						Dictionary<int, List<Packet.MonsterMasterPacket>>	_sortConditionMonster
								= new Dictionary<int, List<Packet.MonsterMasterPacket>>();
						Dictionary<int, List<Packet.MonsterMasterPacket>>	_invalidSortConditionMonster
								= new Dictionary<int, List<Packet.MonsterMasterPacket>>();
						// The -1 buckets always exist so the final append can index them directly.
						_sortConditionMonster.Add( -1, new List<Packet.MonsterMasterPacket>() );
						_invalidSortConditionMonster.Add( -1, new List<Packet.MonsterMasterPacket>() );

						foreach(
							Packet.MonsterMasterPacket _monsterMasterData
								in	monsterMasterList
						)
						{
								int	_checkSkillId	= -1;
								// Passive grouping uses the skillId written onto the master entry
								// in Awake; action and leader use the entry's own ids.
								switch( this.menuUIInfo.MonsterBeastiarySortKind )
								{
									case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
											_checkSkillId	= _monsterMasterData.skillId;
											break;
										case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.ACTION_SKILL:
												_checkSkillId = _monsterMasterData.actionSkillId;
												break;
									case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.LEADER_SKILL:
											_checkSkillId	= _monsterMasterData.leaderSkillId;
											break;
								}

								// deactive is set on the shared master packet, which
								// CreateBeastiaryBoxItemList copies into isGrayOut.
								if( this.menuUIInfo.MonsterMasterAttributeTypeCodeList.Contains( _monsterMasterData.attributeTypeCode ) )
								{
										_monsterMasterData.deactive	= false;
										if( ! _sortConditionMonster.ContainsKey( _checkSkillId ) )
										{
												_sortConditionMonster.Add( _checkSkillId, new List<Packet.MonsterMasterPacket>() );
										}
										_sortConditionMonster[_checkSkillId].Add( _monsterMasterData );
								}
								else
								{
										_monsterMasterData.deactive	= true;
										if( ! _invalidSortConditionMonster.ContainsKey( _checkSkillId ) )
										{
												_invalidSortConditionMonster.Add( _checkSkillId, new List<Packet.MonsterMasterPacket>() );
										}
										_invalidSortConditionMonster[_checkSkillId].Add( _monsterMasterData );
								}
						}

							// Buckets are emitted in skill dictionary order, matching before
							// grayed per skill; only ids that are keys of that dictionary, plus
							// -1, reach the result.
							switch( this.menuUIInfo.MonsterBeastiarySortKind )
							{
									//	ソート条件（パッシブ）を更新・反映する.
									case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
									{
										Dictionary<int, Packet.PassiveSkillMasterPacket>	_passiveSkillDictionary
												= this.masterDataContainer.PassiveSkillDictionary;
										foreach( KeyValuePair<int,Packet.PassiveSkillMasterPacket> _passiveSkillMasterContent in _passiveSkillDictionary )
										{
											if( _sortConditionMonster.ContainsKey( _passiveSkillMasterContent.Key ) )
											{
												_retMonsterMasterList.AddRange( _sortConditionMonster[_passiveSkillMasterContent.Key] );
											}
											if( _invalidSortConditionMonster.ContainsKey( _passiveSkillMasterContent.Key ) )
											{
												_retMonsterMasterList.AddRange( _invalidSortConditionMonster[_passiveSkillMasterContent.Key] );
											}
										}
									}
									break;
									//	ソート条件（アクティブ）を更新・反映する.
									case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.ACTION_SKILL:
									{
										Dictionary<int, Packet.ActionSkillMasterPacket>	_actionSkillDictionary
												= this.masterDataContainer.ActionSkillDictionary;
										foreach( KeyValuePair<int,Packet.ActionSkillMasterPacket> _actionSkillMasterContent in _actionSkillDictionary )
										{
											if( _sortConditionMonster.ContainsKey( _actionSkillMasterContent.Key ) )
											{
													_retMonsterMasterList.AddRange( _sortConditionMonster[_actionSkillMasterContent.Key] );
											}
											if( _invalidSortConditionMonster.ContainsKey( _actionSkillMasterContent.Key ) )
											{
													_retMonsterMasterList.AddRange( _invalidSortConditionMonster[_actionSkillMasterContent.Key] );
											}
										}
									}
									break;
									//	ソート条件（リーダー）を更新・反映する.
									case MonsterDash.Common.Monster.MonsterBeastiaryComparer.MONSTER_SORT_KIND.LEADER_SKILL:
									{
										Dictionary<int, Packet.LeaderSkillMasterPacket>	_leaderSkillDictionary
												= this.masterDataContainer.LeaderSkillDictionary;
										foreach( KeyValuePair<int,Packet.LeaderSkillMasterPacket> _leaderSkillMasterContent in _leaderSkillDictionary )
										{
											if( _sortConditionMonster.ContainsKey( _leaderSkillMasterContent.Key ) )
											{
													_retMonsterMasterList.AddRange( _sortConditionMonster[_leaderSkillMasterContent.Key] );
											}
											if( _invalidSortConditionMonster.ContainsKey( _leaderSkillMasterContent.Key ) )
											{
													_retMonsterMasterList.AddRange( _invalidSortConditionMonster[_leaderSkillMasterContent.Key] );
											}
									}
									}
									break;
							}

							//	どのスキルにも含まれていないモンスターの情報を含める.
							_retMonsterMasterList.AddRange( _sortConditionMonster[-1] );
							// Entries with skill id -1 come last, matching before grayed.
							_retMonsterMasterList.AddRange( _invalidSortConditionMonster[-1] );
				}
				else
				{//	属性ソートは一つ以上属性が選択されていたら有効属性を前に持ってくる.
						// Other sorts keep the sorted order and move matching entries ahead of
						// grayed ones.
						List<Packet.MonsterMasterPacket>	_validMonsterMasterList
								= new List<Packet.MonsterMasterPacket>();
						List<Packet.MonsterMasterPacket>	_invalidMonsterMasterList
								= new List<Packet.MonsterMasterPacket>();
						foreach(
								Packet.MonsterMasterPacket _monsterMasterData
									in	monsterMasterList
						)
						{
								if( menuUIInfo.MonsterMasterAttributeTypeCodeList.Contains( _monsterMasterData.attributeTypeCode ) )
								{
										_monsterMasterData.deactive	= false;
										_validMonsterMasterList.Add( _monsterMasterData );
								}
								else
								{
										_monsterMasterData.deactive	= true;
										_invalidMonsterMasterList.Add( _monsterMasterData );
								}
						}
						// Matching entries first, then grayed ones.
						_retMonsterMasterList.AddRange( _validMonsterMasterList );
						_retMonsterMasterList.AddRange( _invalidMonsterMasterList );
				}

				return	_retMonsterMasterList;
		}
}
}
