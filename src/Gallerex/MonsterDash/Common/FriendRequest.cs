/*
 * Drives one friend-request row for one player. Initialize fills in the row's name, level, monster
 * icon, rank badge and rank record icons, then puts the row into Wait. In Wait, pressing the
 * request button shows the network dialog and starts an API request, and the mode becomes Request.
 * Update then polls the client every frame and, once it finishes, opens an error, maintenance or
 * result dialog. A tap on that dialog brings the row back to Wait through OnTapDialogProc. The
 * shared busy flag on FriendRequestUIManager is set when a request starts and cleared when its
 * dialog is dismissed. Holding the monster icon starts a separate path: the screen fades out, the
 * monster detail UI is shown, and a later fade-out fades the screen back in.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Packet;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using UnityEngine;

namespace Gallerex.MonsterDash.Common
{
	public class FriendRequest : MonoBehaviour
	{
		/// <summary>
		/// 状態
		/// </summary>
		public enum Mode
		{
			/// <summary>
			/// Stays Invalid until Initialize runs, so until then button presses, icon holds and
			/// dialog taps all do nothing.
			/// </summary>
			Invalid = -1,
			Request,
			Result,
			NetworkError,
			Maintenance,
			/// <summary>
			/// Wait is the idle state. Only in Wait do the request button and a monster icon hold
			/// react.
			/// </summary>
			Wait,
			ShowMonsterDetailInit,
			ShowMonsterDetail
		}
		
		/// <summary>
		/// プレイヤーランクアイコン
		/// </summary>
		[SerializeField] private UISprite playerRankSprite;
		
		/// <summary>
		/// 名前
		/// </summary>
		[SerializeField] private UILabel nameParam;
		
		/// <summary>
		/// レベルパラメータ
		/// </summary>
		[SerializeField] private UILabel levelParam;

		/// <summary>
		/// モンスターアイコン
		/// </summary>
		[SerializeField] private MonsterIcon monsterIcon;
		
		/// <summary>
		/// リクエストボタン
		/// </summary>
		[SerializeField] private UIButton requestButton;

		/// <summary>
		/// プレイヤーランク記録一覧のGrid
		/// </summary>
		[SerializeField] private UIGrid PlayerRankRecordGrid;
		
		/// <summary>
		/// プレイヤーランク記録一覧のアイコンで利用するプレハブ
		/// </summary>
		[SerializeField] private GameObject PlayerRankRecordIconPrefab;
		
		/// <summary>
		/// プレイヤーの記録Gridのプレハブ
		/// </summary>
		[SerializeField] private UIGrid PlayerRankRecordAndNameGrid;

		#region Field
		#endregion
		
		#region Member
		
		/// <summary>
		/// Fetched in Start. OnRequestButton and Update use it, so Start must have run before a
		/// request is sent.
		/// </summary>
		private CommonDialogUIManager commonDialogUIManager;
		
		/// <summary>
		/// Set by Initialize. The row uses it to raise and clear the shared busy flag around a
		/// request.
		/// </summary>
		private FriendRequestUIManager friendRequestUIManager;
		
		/// <summary>
		/// 状態
		/// </summary>
		private FriendRequest.Mode mode = FriendRequest.Mode.Invalid;
		
		/// <summary>
		/// プレイヤー情報
		/// </summary>
		private PlayerSnapshotPacket playerSnapshot;
		
		/// <summary>
		/// フレンドリクエスト用APIクライアント
		/// </summary>
		private FriendRequestApiClient friendRequestApiClient;
		
		/// <summary>
		/// タイマー
		/// </summary>
		private float timer = 3.0f;

		/// <summary>
		/// フォトフレーム背景UI通知先OBJ
		/// </summary>
		private GameObject bkFadeUINotifyObj;

		#endregion
		
		#region Property
		
		/// <summary>
		/// プレイヤー情報取得プロパティ
		/// </summary>
		public PlayerSnapshotPacket PlayerSnapshot
		{
			get{ return this.playerSnapshot; }
		}
		
		#endregion
		
		#region Method

		void Start()
		{
			// ダイアログUIマネージャ
			this.commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
		}

		void Update()
		{
			// Only Request mode does work each frame. The other modes wait for button, dialog or
			// fade callbacks.
			switch (this.mode)
			{
			case Mode.Request: // リクエスト中
				// リクエスト結果チェック
				if (this.friendRequestApiClient.CheckUpdateComplete() == false) break;
				
				// 通信中ダイアログ非表示
				this.commonDialogUIManager.OnCloseDialog();
				
				// エラー
				if (this.friendRequestApiClient.CheckError() == true)
				{
					ErrorPacket errorPacket = this.friendRequestApiClient.ErrorPacket;
					// The mode is set before the dialog opens so that OnTapDialogProc knows to
					// close it when OK is tapped.
					this.mode = FriendRequest.Mode.NetworkError;
					
					// エラーメッセージが複数行対応
					this.commonDialogUIManager.ErrDialog.initWithOKBtn(CommonDialog.DEFAULT_POSITION_Y, ErrorDialog.DEFAULT_WIDTH, ErrorDialog.DEFAULT_HEIGHT, ExLocalization.Get("Common_Error_Title"), errorPacket.message, null);
					
					// OKボタンタップ時に表示するオブジェクトの指定
					this.commonDialogUIManager.NotifyObj = this.gameObject;
					
					// エラーダイアログ表示
					this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.ERROR, 2.0f, false);

					// For these three result codes the request button is hidden, so the request
					// cannot be sent again. For other codes the button stays visible and the
					// player can retry.
					switch(errorPacket.errorCode)
					{
					case (int)PlayerFriendRequestResultCode.PLAYER_MY_SELF:// 自分自身へのリクエスト
					case (int)PlayerFriendRequestResultCode.PLAYER_FRIEND_MAX_OVER:// フレンドの上限をこえる設定をした
					case (int)PlayerFriendRequestResultCode.ALREADY_CONFIRMING:// すでに確認中
						// 申請中でなくなったのでボタンを無効化
						this.requestButton.gameObject.SetActive(false);
						break;
					default:
						// do nothing.
						break;
					}
					break;
				}
				
				// メンテナンス
				if (this.friendRequestApiClient.CheckMaintenance() == true)
				{
					// Maintenance is checked only after the error check has failed, so if both
					// flags are set the error dialog wins.
					MaintenancePacket maintenancePacket = this.friendRequestApiClient.MaintenancePacket;
					this.mode = FriendRequest.Mode.Maintenance;
					this.commonDialogUIManager.InfoDialog.initWithOKBtn(CommonDialog.DEFAULT_POSITION_Y, InformationDialog.DEFAULT_WIDTH, InformationDialog.DEFAULT_HEIGHT, maintenancePacket.title, maintenancePacket.message, null);
					
					// OKボタンタップ時に表示するオブジェクトの指定
					this.commonDialogUIManager.NotifyObj = this.gameObject;
					
					// メンテナンスダイアログ表示
					this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
					break;
				}
				
				// リクエスト結果
				{
					// Neither error nor maintenance was reported, so the request succeeded.
					PlayerFriendResultPacket resultPacket = this.friendRequestApiClient.GetResult();
					PlayerFriendPacket playerFriendPacket = resultPacket.playerFriendPacket;
					
					// 申請済みになったのでボタンを無効化
					this.mode = FriendRequest.Mode.Result;
					this.requestButton.gameObject.SetActive(false);

					string title = string.Empty;
					string detail = ExLocalization.Get("Friend_Request_OK_Detail");
					// Puts the target player's name in place of the [Name] tag in the localized
					// text.
					detail = ReplaceTagText.ReplaceText(detail, "[Name]", this.playerSnapshot.playerName);
					// Uses a fixed size of 600 by 350 instead of the InformationDialog defaults.
					this.commonDialogUIManager.InfoDialog.initWithOKBtn(CommonDialog.DEFAULT_POSITION_Y, 600, 350, title, detail, null);
					
					// OKボタンタップ時に表示するオブジェクトの指定
					this.commonDialogUIManager.NotifyObj = this.gameObject;
					
					// 結果ダイアログ表示
					this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				}
				break;
			default:
				// 通信中でない時は何もしない
				break;
			}
		}

		/// <summary>
		/// Initializes the specified playerSnapshot.
		/// </summary>
		/// <param name='playerSnapshot'>
		/// プレイヤー情報.
		/// </param>
		/// <param name='friendRequestUIManager'>
		/// フレンドリクエストUIマネージャ.
		/// </param>
		public void Initialize(PlayerSnapshotPacket playerSnapshot, FriendRequestUIManager friendRequestUIManager)
		{
			this.friendRequestUIManager = friendRequestUIManager;
			this.playerSnapshot = playerSnapshot;
			
			// 名前
			this.nameParam.supportEncoding = false;
			// With supportEncoding off, NGUI shows the player name exactly as typed and does not
			// read markup in it.
			this.nameParam.text = playerSnapshot.playerName;
			
			// レベル
			string levelText = ExLocalization.Get("Friend_Request_Level");
			levelText = ReplaceTagText.ReplaceText(levelText, "[Level]", playerSnapshot.level.ToString());
			this.levelParam.text = levelText;
			
			PlayerMonsterSnapshot playerMonsterSnapshot = playerSnapshot.playerMonsterSnapshot;
			
			MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
			// The dictionary indexer throws if the monster id has no master entry.
			MonsterMasterPacket monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[playerMonsterSnapshot.monsterId];
			// モンスターアイコン
			monsterIcon.InitializeFromMonsterMasterPacket(monsterMasterPacket, 1);
			
			// プレイヤーランクアイコン
			PlayerSubRankCode playerSubRankCode = playerSnapshot.playerSubRankCode;
			// D2 pads the sub rank to two digits, so code 3 gives "rank_badge03".
			this.playerRankSprite.spriteName = string.Format("rank_badge{0:D2}", (int)playerSubRankCode);
			// プレイヤーランク記録の一覧の初期化
			if(this.PlayerRankRecordGrid.transform.childCount > 0)
			{
				// Removes record icons left from an earlier Initialize on this row before new ones
				// are added.
				foreach (Transform child in this.PlayerRankRecordGrid.transform)
				{
					NGUITools.Destroy(child);
				}
			}
			// 友達リストの情報からプレイヤーランク記録一覧を生成
			List<string> friendRankRecordList = PlayerRankRecordHelper.GetDisplayRankRecordList(playerSnapshot);
			if(friendRankRecordList.Count > 0)
			{
				foreach(string rankRecord in friendRankRecordList)
				{
					GameObject rankRecordIcon = 
						NGUITools.AddChild(this.PlayerRankRecordGrid.gameObject, this.PlayerRankRecordIconPrefab);
					UISprite rankRecordIconSprite = rankRecordIcon.GetComponent<UISprite>();
					rankRecordIconSprite.spriteName = rankRecord;
				}
				this.PlayerRankRecordGrid.Reposition();
			}
			else
			{
				// With no records to show, the whole container holding the record grid is hidden.
				this.PlayerRankRecordGrid.transform.parent.gameObject.SetActive(false);
			}
			// Lays out the outer grid again after the record grid's contents or visibility have
			// changed.
			this.PlayerRankRecordAndNameGrid.Reposition();

			// リクエスト待ち
			this.mode = FriendRequest.Mode.Wait;
		}
		
		/// <summary>
		/// リクエストボタン押下.
		/// </summary>
		public void OnRequestButton()
		{
			// Only acts in Wait, so repeated taps while a request or its dialog is open are
			// ignored.
			if (this.mode == FriendRequest.Mode.Wait)
			{
				friendRequestUIManager.SetFriendRequestBusy(true);

				this.mode = FriendRequest.Mode.Request;
				
				// OKボタンタップ時に表示するオブジェクトの指定
				this.commonDialogUIManager.NotifyObj = this.gameObject;
				
				// ネットワーク通信中ダイアログ
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
				
				// リクエストパケット
				PlayerFriendRequestPacket packet = new PlayerFriendRequestPacket();
				packet.playerId = this.playerSnapshot.playerId;
				
				// A new client is made for each request, so Update reads only this request's
				// outcome.
				this.friendRequestApiClient = new FriendRequestApiClient();
				this.friendRequestApiClient.Request(packet);
			}
		}
		
		/// <summary>
		/// ダイアログのOKボタンタップ時の処理
		/// </summary>
		/// <param name='btnName'>
		/// ボタン名
		/// </param>
		public void OnTapDialogProc(ButtonName btnName)
		{
			// Only a result, error or maintenance dialog is dismissed here. The tap closes it,
			// returns the row to Wait and clears the shared busy flag.
			switch(this.mode)
			{
			case Mode.Result:			// リクエスト結果表示中
			case Mode.NetworkError:		// API通信エラー
			case Mode.Maintenance:		// APIメンテナンス
				this.commonDialogUIManager.OnCloseDialog();
				this.mode = FriendRequest.Mode.Wait;
				friendRequestUIManager.SetFriendRequestBusy(false);
				break;
			default:
				// do nothing. 
				break;
			}
		}
		
		/// <summary>
		/// モンスターアイコン長押し通知受け取り用メソッド
		/// </summary>
		public void OnHoldMonsterIcon()
		{
			if (this.mode != Mode.Wait) return;
			
			// モンスター画像の取得に失敗してたら処理を修了
			if(this.playerSnapshot.playerMonsterSnapshot.muid == -1) return;

			// se00
			Singleton<SoundManager>.Instance.PlaySe("se00");
			
			// 背景FADE UI表示
			FadeUI fadeUI = Singleton<CommonUIManager>.Instance.FadeUI;
			// Saves the fade UI's current notify target and takes it over, so that this row's
			// OnFinishedFadeOut is called. The saved target is put back when the detail view
			// finishes.
			this.bkFadeUINotifyObj = fadeUI.NotifyObj;
			fadeUI.NotifyObj = this.gameObject;
			fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
			
			this.mode = Mode.ShowMonsterDetailInit;
		}
		
		/// <summary>
		/// FadeOut終了検知
		/// </summary>
		public void OnFinishedFadeOut()
		{
			switch (this.mode)
			{
			// First fade-out after an icon hold: the monster detail UI is shown on top of the
			// faded screen.
			case Mode.ShowMonsterDetailInit:
				// モンスター情報
				MonsterDetailUI monsterDetailUI = Singleton<CommonUIManager>.Instance.MonsterDetailUI;
				monsterDetailUI.InitializeFromHelperMonsterPacket(this.playerSnapshot); 
				monsterDetailUI.NotifyObj = this.gameObject;
				Singleton<CommonUIManager>.Instance.ShowMonsterDetailUI();
				
				this.mode = Mode.ShowMonsterDetail;
				break;

			// A fade-out reported while the detail view is shown. The fade UI's earlier notify
			// target is put back, the screen fades in over 0.5 seconds, and the row returns to
			// Wait.
			case Mode.ShowMonsterDetail:
				// 背景FADE UI非表示
				FadeUI fadeUI = Singleton<CommonUIManager>.Instance.FadeUI;
				fadeUI.NotifyObj = this.bkFadeUINotifyObj;
				fadeUI.FadeIn(0.5f);

				this.mode = Mode.Wait;
				break;
			default:
				// do nothing.
				break;
			}
		}

		#endregion
	}
}
