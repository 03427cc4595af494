/*
 * Shows one friend's summary card and handles deleting that friend or opening their monster's
 * detail, through handler methods driven by named FSM events. CreateButtonInfo, run from Awake,
 * builds the card from MenuUIInfo.SelectedUserInfoSummary and keeps its snapshot in
 * selectPlayerSnapshotPacket, which both the delete request and the monster detail read. A
 * deletion goes from the tap to the confirm dialog, the request, the wait and the result:
 * OnTapDialogProc records yes or no, OnClosedConfirmDialog turns that into an event, and Update
 * polls the API client while isFriendDeleteApiConnect is set. MenuUIInfo.IsButtonTapEnabled gates
 * the tap and dialog-button handlers, and it is cleared when a tap starts a scene change, a
 * deletion or a detail view.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Friend
{
		/**
		 *	@brief	フレンド詳細画面UI管理Script
		 *	@note
		 */
		public class FriendDetailUIManager : BaseUIManager
		{
				[SerializeField]
				private GameObject userInfoSummaryPrefab;
				[SerializeField]
				private GameObject userInfoSummaryParentObj;
				[SerializeField]
				private GameObject shadowPanelObj;

				/// <summary>
				/// Snapshot of the friend on screen. ShowMonsterDetail replaces it with the
				/// snapshot it was given, and OnFriendDeleteInit sends this field's playerId.
				/// </summary>
				PlayerSnapshotPacket selectPlayerSnapshotPacket;
				private FriendDeleteApiClient friendDeleteApiClient;
				/// <summary>
				/// True from OnFriendDeleteWait until Update sees the request complete. While it is
				/// set, Update skips Android key handling and the move-in check.
				/// </summary>
				private bool isFriendDeleteApiConnect = false;

				void Awake()
				{
						this.commonDialogUIManager = CommonDialogUIManager.Instance;
						this.commonDialogUIManager.NotifyObj = this.gameObject;

						// Builds the card in Awake and sets isInitializeComplete, which Update
						// needs before it starts the move-in.
						CreateButtonInfo();
				}

				// Use this for initialization
				void Start ()
				{
				}
	
				// Update is called once per frame
				void Update ()
				{
						if(true == isFriendDeleteApiConnect)
						{
								if(true == friendDeleteApiClient.CheckUpdateComplete())
								{
										// The flag is cleared first so later frames go back to
										// normal input handling. No FSM event is sent here;
										// OnClosedNetworkDialog sends DO_NEXT when the active
										// state is FriendDeleteWait.
										isFriendDeleteApiConnect = false;
										this.commonDialogUIManager.OnCloseDialog();	//	通信画面を閉じる
								}
						}
						else
						{
								CheckAndroidKeyTap();

								// Runs once, because isMoveInEnabled is cleared, so the move-in
								// and DO_NEXT events go out on one frame only and never before
								// CreateButtonInfo has finished.
								if(true == isMoveInEnabled && true == isInitializeComplete)
								{
										isMoveInEnabled = false;
										this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
										this.SetUIManagerFsmEvent("DO_NEXT");
								}
						}
				}

				void OnInitialize()
				{
						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
						menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_FRIEND_DETAIL;
				}

				void OnShowUserInfo()
				{
						this.shadowPanelObj.SetActive(false);

						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
						menuUIInfo.IsButtonTapEnabled = true;
						menuUIInfo.IsDateChangeCheckEnabled = true;
				}

				void OnShowDialog()
				{
						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
						menuUIInfo.IsDateChangeCheckEnabled = false;	//	日付変更チェックは不可にしておく

						this.shadowPanelObj.SetActive(true);

						ConfirmDialog confirmDialog = this.commonDialogUIManager.ConfirmDialogTypeB;
						string title   = ExLocalization.Get("Common_FriendDetail_DeleteConfirmDialogTitle");
						string message = ExLocalization.Get("Common_FriendDetail_DeleteConfirmDialogDetail");
						string noText  = ExLocalization.Get("Common_NO");
						string yesText = ExLocalization.Get("Common_YES");
						confirmDialog.initWithBtn(0, 608, 320, title, message, noText, yesText);

						this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
						this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				}

				void OnFriendDeleteInit()
				{
						// A new FriendDeleteApiClient is made for each attempt, so Update and
						// OnFriendDeleteResult always read the client of the latest request.
						this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
						this.friendDeleteApiClient = new FriendDeleteApiClient();

						PlayerFriendDeletePacket friendDeletePacket = new PlayerFriendDeletePacket();
						friendDeletePacket.playerId = selectPlayerSnapshotPacket.playerId;

						friendDeleteApiClient.Request(friendDeletePacket);
						// DO_NEXT is sent right after the request is issued, without waiting for
						// it. The waiting is done by OnFriendDeleteWait and the polling in Update.
						this.SetUIManagerFsmEvent("DO_NEXT");
				}

				void OnFriendDeleteWait()
				{
						isFriendDeleteApiConnect = true;
				}

				void OnFriendDeleteResult()
				{
						// Error is checked before maintenance, so a response flagged as both is
						// handled as an API error. The packet and errKind are left in base fields
						// along with the DO_ERROR or DO_MAINTENANCE event.
						if(true == friendDeleteApiClient.CheckError())
						{
								errPacket = friendDeleteApiClient.ErrorPacket;
								this.errKind = ERROR_KIND.API;
								this.SetUIManagerFsmEvent("DO_ERROR");
						}
						else if(true == friendDeleteApiClient.CheckMaintenance())
						{
								this.errKind = ERROR_KIND.MAINTENANCE;
								this.maintenancePacket = friendDeleteApiClient.MaintenancePacket;
								this.SetUIManagerFsmEvent("DO_MAINTENANCE");
						}
						else
						{
								PlayerFriendPacket playerFriend = friendDeleteApiClient.GetResult();

								List<PlayerSnapshotPacket> friendList = playerFriend.friendList;
								// On success, the returned friend list goes through
								// SetPlayerSnapshotAttribute and is then stored as
								// MenuUIInfo.PlayerFriend.
								SetPlayerSnapshotAttribute(friendList);

								MenuUIInfo menuUIInfo   = MenuUIInfo.getInstance();
								menuUIInfo.PlayerFriend = playerFriend;

								this.SetUIManagerFsmEvent("DO_NEXT");
						}
				}

				void OnGoFriendList()
				{
						// Switches scene through the main root FSM with NextSceneName set to
						// FriendList. The back button calls this directly.
						SetMainRootFsmString("NextSceneName", "FriendList");
						SetMainRootFsmEvent("DO_SCENE_SWITCH");
				}

				void OnShowMonsterDetail()
				{
						MonsterDetailUI monsterDetailUI = CommonUIManager.Instance.MonsterDetailUI;
						monsterDetailUI.InitializeFromHelperMonsterPacket(this.selectPlayerSnapshotPacket);
						monsterDetailUI.NotifyObj = this.gameObject;
						CommonUIManager.Instance.ShowMonsterDetailUI();
				}	

				public void OnClosedConfirmDialog()
				{
						if(true == isDialogCloseEventDisabled)
						{
								return;	//	処理しない
						}
						//	友達削除確認ダイアログが閉じた場合
						if(true == this.uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
						{
								if(YES_NO.YES == yesOrNo)
								{
										this.SetUIManagerFsmEvent("DO_TAP_YES_BTN");
								}
								else
								{
										this.SetUIManagerFsmEvent("DO_CANCEL");
								}
						}
				}

				public void OnClosedNetworkDialog()
				{
						//	友達削除
						if(true == this.uiManagerFsm.Fsm.ActiveStateName.Equals("FriendDeleteWait"))
						{
							this.SetUIManagerFsmEvent("DO_NEXT");
						}
						//	それ以外は何もしない
				}

				public void OnFinishedFadeOut()
				{
						CommonUIManager commonUIManager = CommonUIManager.Instance;

						//	フェードイン
						FadeUI fadeUI   = commonUIManager.FadeUI;
						// This object becomes the fade's NotifyObj for the fade-in.
						// OnFinishedFadeIn sets it back to null and turns taps and date change
						// checks on again.
						fadeUI.NotifyObj = this.gameObject;
						fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
				}

				public void OnFinishedFadeIn()
				{
						CommonUIManager commonUIManager = CommonUIManager.Instance;

						FadeUI fadeUI = commonUIManager.FadeUI;
						fadeUI.NotifyObj = null;

						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
						menuUIInfo.IsButtonTapEnabled = true;
						menuUIInfo.IsDateChangeCheckEnabled = true;

						this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
						this.headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
				}

				public override void OnTapProc(ButtonName btnName)
				{
						string action = btnName.getButtonName();
						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
						
						Debug.Log("FriendDetail.OnTapProc() : btnName [" + action + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

						//	ボタンタップ不可時は実行しない
						if(false == menuUIInfo.IsButtonTapEnabled)
						{
								return;
						}

						switch(action)
						{
							case "BackSceneBtn":
								//	ボタンタップ中は無効にする
								menuUIInfo.IsButtonTapEnabled = false;
								Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
								// Set before any open dialog is closed, so OnClosedConfirmDialog
								// returns at once and does not send DO_TAP_YES_BTN or DO_CANCEL
								// during the scene switch.
								this.isDialogCloseEventDisabled = true;

								//	ダイアログが開いていれば手動で削除
								if(true == this.commonDialogUIManager.IsDialogOpen)
								{
										this.commonDialogUIManager.OnCloseDialog();
								}
								OnGoFriendList();
								break;
							case "FriendMonsterDetailBtn":
									// Tap state is not cleared here, because ShowMonsterDetail
									// checks and clears it itself.
									this.ShowMonsterDetail(selectPlayerSnapshotPacket);
								break;
							case "FriendDelete":
									menuUIInfo.IsButtonTapEnabled = false;
									Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
									// Only the tap is handled here. The confirm dialog is set up
									// in OnShowDialog, and the answer comes back through
									// OnTapDialogProc and OnClosedConfirmDialog.
									SetUIManagerFsmEvent("DO_NEXT");
							break;
							default:
								break;
						}
				}
				///
				///モンスター長押し時の処理
				///
				public void OnHoldUserInfoSummaryMonster(UserInfoSummary userInfoSummary)
				{
						PlayerSnapshotPacket playerSnapshotPacket = userInfoSummary.FriendPlayerSnapshot;
						this.ShowMonsterDetail(playerSnapshotPacket);
				}

				public override void OnTapDialogProc(ButtonName btnName)
				{
						string action = btnName.getButtonName();
						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
	
						Debug.Log("FriendDetail.OnTapDialogProc() : btnName [" + action + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

						//	ボタンタップ不可時は実行しない
						if(false == menuUIInfo.IsButtonTapEnabled)
						{
								return;
						}

						switch(action)
						{
								// yesOrNo is set before OnCloseDialog so that
								// OnClosedConfirmDialog reads the answer just chosen. Other
								// buttons fall through to the base handler.
								case "LeftBtn":
										Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
										yesOrNo = YES_NO.NO;
										this.commonDialogUIManager.OnCloseDialog();
										break;
								case "RightBtn":
										Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
										this.yesOrNo = YES_NO.YES;
										this.commonDialogUIManager.OnCloseDialog();
										break;
								default:
									base.OnTapDialogProc(btnName);
									break;
						}
				}


				/// <summary>
				/// ボタン情報、ボタン表示情報の作成
				/// </summary>
				void CreateButtonInfo()
				{
						this.shadowPanelObj.SetActive(false);

						MenuUIInfo        menuUIInfo = MenuUIInfo.getInstance();
						UserInfoSummary userInfoSummary = menuUIInfo.SelectedUserInfoSummary;
						// Takes the snapshot and the new flag from the summary kept in MenuUIInfo,
						// then builds a fresh card from them under userInfoSummaryParentObj.
						selectPlayerSnapshotPacket      = userInfoSummary.FriendPlayerSnapshot;
						bool                      isNew = userInfoSummary.IsNew;

						GameObject userInfoCopyObj     = (GameObject)Instantiate(this.userInfoSummaryPrefab, Vector3.zero, Quaternion.identity);
						userInfoCopyObj.transform.parent     = this.userInfoSummaryParentObj.transform;
						userInfoCopyObj.transform.localScale = Vector3.one;
						userInfoCopyObj.transform.localPosition = Vector3.zero;
						UserInfoSummary useInfoSummary = userInfoCopyObj.GetComponent<UserInfoSummary>();
						// The card reports to this object, which is how a long press reaches
						// OnHoldUserInfoSummaryMonster.
						useInfoSummary.NotifyObj = this.gameObject;

						// Clearing deactive before Initialize makes the card draw in white rather
						// than in the gray used for deactive snapshots.
						selectPlayerSnapshotPacket.deactive = false;
						useInfoSummary.Initialize(selectPlayerSnapshotPacket, isNew);

						isInitializeComplete = true;
				}

				private void ShowMonsterDetail(PlayerSnapshotPacket playerSnapshotPacket)
				{
						//	モンスター未所持時は、処理しない
						if(-1 == playerSnapshotPacket.playerMonsterSnapshot.muid)
						{
								return;
						}

						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

						//	ボタンタップ不可時は実行しない
						if(false == menuUIInfo.IsButtonTapEnabled)
						{
								return;
						}
						Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

						//	モンスター詳細用データを保持
						this.selectPlayerSnapshotPacket = playerSnapshotPacket;

						//	ボタンタップ中は無効にする
						menuUIInfo.IsButtonTapEnabled = false;

						this.friendDetailKind = FRIEND_DETAIL_KIND.MONSTER_DETAIL;

						//	フレンド詳細を閉じる
						this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
				}
		}
}
