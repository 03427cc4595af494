using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Menu.Login.Regist.Data;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Race;
using Gallerex.MonsterDash.Menu.Login.Regist.Dialog;
using Newtonsoft.Json;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Login.Regist
{
	/// <summary>
	/// 登録UI管理クラス
	/// </summary>
	[RequireComponent (typeof(AudioSource))]
	public class RegistUIManager : Gallerex.MonsterDash.Menu.Common.BaseUIManager
	{
		// Webビュー用UIPrefab
		[SerializeField]
		private Object webViewUIPref;
		// 画面移動オブジェクト
		[SerializeField]
		private UIPanel mainRootPanel;

		// モンスターをモンスターリストの領域に追加する邪魔オブジェクト
		[SerializeField]
		private GameObject monsterItemParent;
		// 戻るボタン
		[SerializeField]
		private GameObject backSceneBtn;
		// タイトルラベルオブジェクト
		[SerializeField]
		private GameObject titleLabelObj;

		// 利用規約
		[SerializeField]
		private GameObject termsOfUseArea;

		// プレイヤー名入力
		[SerializeField]
		private GameObject inputPlayerNameArea;

		// データ引継ぎ入力
		[SerializeField]
		private GameObject inputDataTakeoverArea;

		// 選択エリア
		[SerializeField]
		private GameObject selectMonsterArea;
		// モンスターリストアイテム
		[SerializeField]
		private List<MonsterItemInfo> monsterItemInfoList = null;

		// 決定モンスターイメージ
		[SerializeField]
		private UITexture confirmSelectMonsterTexture;
		// 決定モンスター属性
		[SerializeField]
		private UISprite confirmSelectMonsterAttributeTypeSprite;
		// 決定モンスター名
		[SerializeField]
		private UILabel confirmSelectMonsterNameLabel;

		// 決定モンスター
		private MonsterItemInfo selectMonsterItemInfo;
		/// <summary>
		/// The select monster item info.
		/// </summary>
		public MonsterItemInfo SelectMonsterItemInfo {
			get {
				return this.selectMonsterItemInfo;
			}
			set {
				this.selectMonsterItemInfo = value;
			}
		}
		// モンスターリストアイテムの初期化フラグ
		private bool isMonsterItemInitialized = false;

		// 決定エリア
		[SerializeField]
		private GameObject confirmRegistArea;

		// 決定モンスターのMonsterIcon
		[SerializeField]
		private MonsterIcon monsterIcon;

		// エラーから遷移した場所
		private ERROR_FROM errFrom = ERROR_FROM.INVALID;

		// フェードアウトフラグ
		private bool isRegistFadeOut = false;

		// プレイヤー名Validate API接続フラグ
		private bool isValidateApiConnect = false;
		// プレイヤー名確定モンスター名反映フラグ
		private bool isConfirmMonsterNameUpdate = false;
		// 登録API接続フラグ
		private bool isRegistApiConnect = false;
		// オブジェクト移動フラグ
		private bool isMoveOut = true;
		
		// プレイヤー名Validate APIクライアント
		private ValidateApiClient validateApiClient;
		// 登録APIクライアント
		private RegistApiClient registApiClient;
		// プレイヤー名
		public string playerName;
		private int apiErrorCode;
		private string apiErrorMessage;

		// 読み込みフラグ
		private bool isLoad = false;
		// モンスターテクスチャ名
		private string monsterTextureName = null;
		// リソースマネージャー
		private ResourceManager resMng;

		// 大会開始API接続フラグ
		private bool isRaceSeriesStartApiConnect = false;
		// レース開始API接続フラグ
		private bool isRaceStartApiConnect = false;

		// 大会UID
		private string rsuid;

		// 属性とリストとのマップ
		private Dictionary<AttributeTypeCode, int> attributeIndexDic = new Dictionary<AttributeTypeCode, int>(){
			{AttributeTypeCode.FIRE, 0},
			{AttributeTypeCode.WATER, 1},
			{AttributeTypeCode.WOOD, 2}
		};
		// リーダーモンスターリスト
		private List<MonsterMasterPacket> leaderMonsterMasterPacketList;

		// チュートリアルダイアログのOKボタンを押した
		private bool isTapOKBtn = false;

		// プレイヤーID
		private int playerId = -1;

		// データ引継ぎ用プレイヤーID
		public string dataTakeoverPlayerId;
		// データ引継ぎ用認証コード
		public string dataTakeoverCode;
		// API用トークン
		private string dataTakeoverToken;
		
		// データ引継ぎAPIクライアント
		private DataMigrationApiClient dataMigrationApiClient;
		// データ引継ぎAPI接続フラグ
		private bool isDataMigrationApiConnect = false;

		// ダイアログ詳細文字サイズバックアップ
		private int informationDialogDetailFontSizeBk = 0;

		// チュートリアル導入ダイアログ用高さ
		[SerializeField]
		private int tutorialIntroDialogHeight = 360;
		// チュートリアル導入ダイアログ用詳細文字サイズ
		[SerializeField]
		private int tutorialIntroDialogDetailFontSize = 26;

		// infoDialog開きフラグ
		private bool isInfoDialogOpen = false;

		// エラー発生時のAPI接続先
		private enum ERROR_FROM {
			INVALID = 0,
			INPUT_PLAYER_NAME,
			REGIST,
			DATA_DOWNLOAD,
			RACE_SERIES,
			DATA_TAKEOVER
		}

		void Awake() {
			this.resMng = Singleton<ResourceManager>.Instance;

			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			if (this.leaderMonsterMasterPacketList == null) {
				this.leaderMonsterMasterPacketList = menuUIInfo.LeaderMonsterMasterList;
			}
			this.commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			// ダイアログ通知先設定
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			this.webViewUIManager = Singleton<WebViewUIManager>.Instance;
			this.webViewUIManager.NotifyObj = this.gameObject;
			this.webViewUIManager.UIRootPanel = this.mainRootPanel;
		}

		void Start() {
			isMoveOut = true;
			this.dataTakeoverToken = null;
		}

		void Update() {
			// API接続中
			if (isRegistApiConnect) {
				// 処理完了チェック
				if (registApiClient.CheckUpdateComplete()) {
					isRegistApiConnect = false;
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				}
			} else if (isValidateApiConnect) {
				// 処理完了チェック
				if (validateApiClient.CheckUpdateComplete()) {
					isValidateApiConnect = false;
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				}
			} else if (isRaceSeriesStartApiConnect) {
				// 処理完了チェック
				if (RaceSeriesStartApiManager.Instance.IsApiComplete()) {
					isRaceSeriesStartApiConnect = false;
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				} else {
					if (RaceSeriesStartApiManager.Instance.IsApiError()) {
						isRaceSeriesStartApiConnect = false;
						SetUIManagerFsmEvent("DO_NEXT");
						return;
					}
				}
			} else if (isRaceStartApiConnect) {
				// 処理完了チェック
				if (RaceStartApiManager.Instance.IsApiComplete()) {
					isRaceStartApiConnect = false;
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				} else {
					if (RaceStartApiManager.Instance.IsApiError()) {
						isRaceStartApiConnect = false;
						SetUIManagerFsmEvent("DO_NEXT");
						return;
					}
				}
			} else if (isDataMigrationApiConnect) {
				// 処理完了チェック
				if (dataMigrationApiClient.CheckUpdateComplete()) {
					isDataMigrationApiConnect = false;
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				}
			}
			if (isConfirmMonsterNameUpdate) {
				if(SelectMonsterItemInfo != null) {
					this.confirmSelectMonsterNameLabel.text = this.SelectMonsterItemInfo.GetMonsterName();
					this.isConfirmMonsterNameUpdate = false;
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				}
			} else if (isRegistFadeOut && !Singleton<CommonUIManager>.Instance.FadeUI.IsFade()) {
				this.isRegistFadeOut = false;
				string activeStateName = this.uiManagerFsm.Fsm.ActiveStateName;
				if (activeStateName.Equals("Tutorial")) {
					Singleton<GlobalParameter>.Instance.isTutorial = true;
					MenuUIInfo.getInstance().MaxPlayerMonsterMuId = PlayerObject.getInstance().MaxPlayerMonsterMuId;
					Singleton<CommonUIManager>.Instance.IndicatorUI.Show();
					Application.LoadLevel("Race");
					MetapsAnalyticsScript.TrackEvent("tutorial", "start");
				} else if (activeStateName.Equals("Login")) {
					Application.LoadLevel("StartUp");
				}
				return;
			}
			if (this.confirmRegistArea.activeSelf) {
				if (this.isLoad) {
					if (this.monsterTextureName != null) {
						if (resMng.GetLoadState(this.monsterTextureName) == ResourceManager.LoadState.END) {
							this.confirmSelectMonsterTexture.mainTexture = resMng.GetTexture(this.monsterTextureName);
							resMng.ReleaseAssetBundle(this.monsterTextureName);
							this.isLoad = false;
						}
					} else {
						this.isLoad = false;
					}
				}
				return;
			}

			// Escapeキー押下時
			if(Application.platform == RuntimePlatform.Android) {
				if(Input.GetKey(KeyCode.Escape)) {
					MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
					// ボタンタップ不可能
					if(menuUIInfo.IsButtonTapEnabled == false) {
						return;
					}
					ButtonName btnName = new ButtonName();
					// WebViewを開いている場合は
					if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("ShowWebView")
					    && this.webViewUIManager.IsShowingWebView)
					{
						btnName.button = ButtonNameDefine.BUTTON.CLOSE;
						this.webViewUIManager.OnTapProc(btnName);
					} else {
						btnName.button = ButtonNameDefine.BUTTON.BACK_SCENE;
						OnTapProc(btnName);
					}
					return;
				}
			}
		}

		#region //INFO:コールバック処理(ダイアログ内で呼ばれる処理)

		// プレイヤー名入力
		public void OnClosedInputPlayerNameDialog () {
			this.playerName = this.playerName.Trim();
			if(this.playerName.Length == 0) {
				this.errKind = ERROR_KIND.NICKNAME_BLANK;
				SetUIManagerFsmEvent("DO_ERROR");
			} else {
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		// データ引継ぎ入力
		public void OnClosedInputDataTakeoverDialog () {
			if (this.yesOrNo == YES_NO.YES) {
				this.dataTakeoverPlayerId = this.dataTakeoverPlayerId.Trim();
				if (this.dataTakeoverPlayerId.Length != 9) {
					this.errKind = ERROR_KIND.NICKNAME_BLANK;
					SetUIManagerFsmEvent("DO_ERROR");
					return;
				}
				this.dataTakeoverCode = this.dataTakeoverCode.Trim();
				if (this.dataTakeoverCode.Length == 0) {
					this.errKind = ERROR_KIND.NICKNAME_BLANK;
					SetUIManagerFsmEvent("DO_ERROR");
					return;
				}
				SetUIManagerFsmEvent("DO_NEXT");
			} else {
				SetUIManagerFsmEvent("DO_CANCEL");
			}
		}

		// INFOダイアログ
		public void OnClosedInformationDialog () {
			this.isInfoDialogOpen = false;
			if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("ShowTutorialIntroDialog")) {
				if (isTapOKBtn == true) {
					this.commonDialogUIManager.InfoDialog.DetailLabel.fontSize = this.informationDialogDetailFontSizeBk;
					SetUIManagerFsmEvent("DO_NEXT");
				}
			} else {
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}
		private void OnClosedTutorialDialog() {
			this.isInfoDialogOpen = false;
			if (isTapOKBtn == true) {
				this.commonDialogUIManager.InfoDialog.DetailLabel.fontSize = this.informationDialogDetailFontSizeBk;
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		// ネットワークダイアログ
		public void OnClosedNetworkDialog () {
			switch (this.errKind) {
			case ERROR_KIND.NONE:
				SetUIManagerFsmEvent("DO_NEXT");
				break;
			case ERROR_KIND.MAINTENANCE:
				SetUIManagerFsmEvent("DO_MAINTENANCE");
				break;
			default:
				SetUIManagerFsmEvent("DO_ERROR");
				break;
			}
		}

		// エラーダイアログ
		public override void OnClosedErrorDialog () {
			if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error")) {
				if(this.errFrom == ERROR_FROM.INPUT_PLAYER_NAME) {
					SetUIManagerFsmEvent("DO_NEED_INPUT_PLAYER_NAME");
				} else if(this.errFrom == ERROR_FROM.REGIST) {
					SetUIManagerFsmEvent("DO_NEED_REGIST");
				} else if(this.errFrom == ERROR_FROM.DATA_DOWNLOAD) {
					SetUIManagerFsmEvent("DO_NEED_DATA_DOWNLOAD");
				} else if(this.errFrom == ERROR_FROM.RACE_SERIES) {
					SetUIManagerFsmEvent("DO_NEED_RACE_SERIES");
				} else if(this.errFrom == ERROR_FROM.DATA_TAKEOVER) {
					SetUIManagerFsmEvent("DO_DATA_TAKEOVER");
				} else {
					base.OnClosedErrorDialog();
				}
			} else {
				base.OnClosedErrorDialog();
			}
		}

		// モンスター選択ダイアログを閉じた後
		public void OnClosedSelectMonsterDialog() {
			SetUIManagerFsmEvent("DO_NEXT");
		}

		// 確認ダイアログ
		public void OnClosedConfirmDialog () {
			// Yesの場合
			if (this.yesOrNo == YES_NO.YES) {
				SetUIManagerFsmEvent("DO_NEXT");
			} else if (this.yesOrNo == YES_NO.NO) {
				SetUIManagerFsmEvent("DO_CANCEL");
			} else {
			}
		}

		// 接続開始時
		public void CompleteOpenHandler() {
			if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("TermsOfUse")) {
				// ダイアログを閉じる入力受付可
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				menuUIInfo.IsButtonTapEnabled = true;
			}
		}

		// ダイアログ接続後
		public void CompleteCloseHandler() {
			if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("TermsOfUse")) {
				if (this.yesOrNo == YES_NO.YES) {
					SetUIManagerFsmEvent("DO_NEXT");
				} else if (this.yesOrNo == YES_NO.NO) {
					this.errKind = ERROR_KIND.DISAGREE_TERMS_OF_USE;
					SetUIManagerFsmEvent("DO_ERROR");
				}
			}
		}

		// Webビュー閉じる
		public override void OnCloseWebView () {
			SetUIManagerFsmEvent("DO_NEXT");
		}

		#endregion
		#region //INFO:Fsmからの呼び出し処理

		// 初期化
		private void OnInitialize() {
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.NowScene = SceneNameDefine.SCENE.REGIST;

			this.backSceneBtn.transform.localScale = Vector3.zero;
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(false);

			PlayerObject player = PlayerObject.getInstance();
			if (player.IsInitialized() && player.PlayerId != -1 && player.IsTutorialComplete == false) {
				this.playerId = player.PlayerId;
				this.SelectMonsterItemInfo = null;
				// 登録済プレイヤーが保持するモンスター
				List<PlayerMonsterPacket> playerMonsterPacketList = player.PlayerMonsterList;
				// チュートリアルのリーダーモンスター
				Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = menuUIInfo.LeaderMonsterDictionary;
				foreach(KeyValuePair<int, MonsterMasterPacket> leaderMonster in monsterMasterDictionary) {
					Debug.Log("leaderMonster.monsterId [" + leaderMonster.Value.monsterId +"]");
				}

				// 登録済プレイヤーが保持するモンスターと、リーダーモンスターに一致するものがあるか
				foreach(PlayerMonsterPacket playerMonster in playerMonsterPacketList) {
					Debug.Log("playerMonster.monsterId [" + playerMonster.monsterId +"]");
					if(monsterMasterDictionary.ContainsKey(playerMonster.monsterId)) {
						// 一致しているものがあれば、選択画面をスキップ
						this.SelectMonsterItemInfo = new MonsterItemInfo();
						this.SelectMonsterItemInfo.init(monsterMasterDictionary[playerMonster.monsterId]);
						SetUIManagerFsmEvent("DO_SKIP");
						return;
					}
				}
			} else if(this.playerName != null && this.SelectMonsterItemInfo != null) {
				// ネットワークエラー後の遷移
				// プレイヤー名とモンスターが元々保持されている場合
				SetUIManagerFsmEvent("DO_SKIP");
				return;
			}

			// 登録初期化
			this.playerName = string.Empty;
			this.dataTakeoverPlayerId = string.Empty;
			this.dataTakeoverCode = string.Empty;
			this.errKind = ERROR_KIND.NONE;
			this.SelectMonsterItemInfo = null;
			SetUIManagerFsmEvent("DO_NEXT");
		}

		// 利用規約
		private void OnTermsOfUse() {
			this.termsOfUseArea.SetActive(true);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(false);
	
			if (this.isInfoDialogOpen == false) {
				this.termsOfUseArea.GetComponentInChildren<InformationDialog>().OnOpenDialog();
				this.isInfoDialogOpen = true;
			}
			// ダイアログを閉じる入力受付可
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
		}

		// Webビュー
		private void OnShowWebView() {
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// ページを開く
			this.webViewUIManager.Initialize(menuUIInfo.URL.tosUrl, Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_WebView_TitleTermsOfUse"), null);
			this.webViewUIManager.Show(0, 0, (int)this.mainRootPanel.width, (int)this.mainRootPanel.height, WebViewUIManager.WEBVIEW_MODE.FULL_SCREEN);
		}

		// プレイヤー名入力
		private void OnInputPlayerName() {
			if (this.isMoveOut) {
				this.isMoveOut = false;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			}
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(true);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(false);

			// ヘッダ用タイトルラベル変更
			this.titleLabelObj.GetComponent<UILabel>().text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_Title_InputNickname");
			this.titleLabelObj.transform.localPosition = new Vector3(-200, 0, 0);
			this.backSceneBtn.transform.localScale = Vector3.zero;

			InputPlayerNameDialog inputPlayerNameDialog = this.inputPlayerNameArea.GetComponentInChildren<InputPlayerNameDialog>();
			inputPlayerNameDialog.InputPlayerName.value = this.playerName;
			inputPlayerNameDialog.OnOpenDialog();
		}

		// プレイヤー名チェック初期化
		private void OnCheckPlayerNameInit() {
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(false);

			this.errKind = ERROR_KIND.NONE;
			// ネットワークダイアログ表示(APIConnect)
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);

			ValidatePacket validatePakcet = new ValidatePacket();
			validatePakcet.word = this.playerName;

			// プレイヤー名チェックAPIクライアント
			this.validateApiClient = new ValidateApiClient();
			this.validateApiClient.Request(validatePakcet);
			SetUIManagerFsmEvent("DO_NEXT");
		}
		// プレイヤー名チェック完了待ち
		private void OnCheckPlayerNameWait() {
			this.isValidateApiConnect = true;
		}
		// プレイヤー名チェック完了時
		private void OnCheckPlayerNameResult() {
			// エラーの場合
			if (this.validateApiClient.CheckError()) {
				this.errPacket = this.validateApiClient.ErrorPacket;
				this.errFrom = ERROR_FROM.INPUT_PLAYER_NAME;
				this.errKind = ERROR_KIND.API;
				this.commonDialogUIManager.OnCloseDialog();
			} else if (this.validateApiClient.CheckMaintenance()) {
				this.maintenancePacket = this.validateApiClient.MaintenancePacket;
				this.errFrom = ERROR_FROM.INPUT_PLAYER_NAME;
				this.errKind = ERROR_KIND.MAINTENANCE;
				this.commonDialogUIManager.OnCloseDialog();
			} else {
				this.errKind = ERROR_KIND.NONE;
				this.commonDialogUIManager.OnCloseDialog();
			}
		}

		// モンスター選択
		private void OnSelectMonsterInfo() {
			// 各リスト設定後、すぐに遷移するので、ダイアログを使用しない
			SetUIManagerFsmEvent("DO_NEXT");		
		}

		// モンスター選択
		private void OnSelectMonster() {
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(true);
			this.confirmRegistArea.SetActive(false);

			// 前の選択が残ってしまうので、ここでnull
			this.SelectMonsterItemInfo = null;

			if (this.isMonsterItemInitialized == false) {
				foreach(MonsterMasterPacket monsterMasterPacket in this.leaderMonsterMasterPacketList) {
					// 属性からリストのインデックスを取得
					int index = -1;
					if(this.attributeIndexDic.ContainsKey(monsterMasterPacket.attributeTypeCode)) {
						index = this.attributeIndexDic[monsterMasterPacket.attributeTypeCode];
					}
					if(index == -1) {
						continue;
					}
					this.monsterItemInfoList[index].init(monsterMasterPacket);
				}
				this.isMonsterItemInitialized = true;
			}

			this.backSceneBtn.transform.localScale = Vector3.one;
			this.titleLabelObj.transform.localPosition = new Vector3(-120, 0, 0);
			this.titleLabelObj.GetComponent<UILabel>().text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_Title_FirstMonster");
			// ボタンタップ可能にする
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
		}

		// 確認
		private void OnRegistConfirm() {
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(true);

			int modelId = this.SelectMonsterItemInfo.ModelId;
			this.monsterTextureName = "md" + modelId.ToString("00000");
			
			// サムネイル画像読み込み
			if (resMng.GetLoadState(this.monsterTextureName) == ResourceManager.LoadState.END) {
				this.confirmSelectMonsterTexture.mainTexture = resMng.GetTexture(this.monsterTextureName);
				isLoad = false;
			} else {
				resMng.LoadAssetBundleData("data/", this.monsterTextureName, 0);
				resMng.LoadTexture(string.Empty, this.monsterTextureName, this.monsterTextureName, 0);
				this.confirmSelectMonsterTexture.mainTexture = null;
				isLoad = true;
			}

			monsterIcon.InitializeFromMonsterId(this.SelectMonsterItemInfo.MonsterId);
			monsterIcon.SetObjectActiveInfo(false);

			// 決定ボタンをタップ可能にする
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
		}

		// 登録初期化
		private void OnRegistInit() {
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(false);

			this.errKind = ERROR_KIND.NONE;
			// ネットワークダイアログ表示(APIConnect)
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
			AttributeTypeCode attributeType = this.SelectMonsterItemInfo.AttributeType;
			PlayerRegistPacket playerRegistPacket = new PlayerRegistPacket();
			playerRegistPacket.attributeTypeCode = attributeType;
			playerRegistPacket.monsterId = this.SelectMonsterItemInfo.MonsterId;
			playerRegistPacket.playerName = this.playerName;
			Debug.Log("attributeType [" + attributeType + "], monsterId [" + this.SelectMonsterItemInfo.MonsterId + "], playerName [" + this.playerName +"]");
			// 登録APIクライアント
			this.registApiClient = new RegistApiClient();
			this.registApiClient.Request(playerRegistPacket);
			SetUIManagerFsmEvent("DO_NEXT");
		}
		// 登録完了待ち
		private void OnRegistWait() {
			StartCoroutine(AsyncRegist());
		}
		private IEnumerator AsyncRegist () {
			this.isRegistApiConnect = true;
			while (this.isRegistApiConnect) {
				yield return null;
			}
		}
		// 登録完了時
		private void OnRegistResult() {
			// 登録APIからエラーが返ってきた場合はダイアログを開かせない
			if (this.registApiClient.CheckError()) {
				this.errPacket = this.registApiClient.ErrorPacket;
				this.errFrom = ERROR_FROM.REGIST;
				this.errKind = ERROR_KIND.API;
				this.commonDialogUIManager.OnCloseDialog();
			} else if (this.registApiClient.CheckMaintenance()) {
				this.maintenancePacket = this.registApiClient.MaintenancePacket;
				this.errFrom = ERROR_FROM.REGIST;
				this.errKind = ERROR_KIND.MAINTENANCE;
				this.commonDialogUIManager.OnCloseDialog();
			} else {
				PlayerRegistResultPacket playerRegistResultPacket = this.registApiClient.GetResult();
				PlayerProfilePacket playerProfilePacket = playerRegistResultPacket.playerProfilePacket;
				PlayerPacket playerPacket = playerRegistResultPacket.playerPacket;
				PlayerObject.initialize(playerProfilePacket, playerPacket);
				this.playerId = playerProfilePacket.playerId;
				ApiClientConfig.playerId = this.playerId;
				string playerIdStr = string.Format("{0:D9}", playerId);
				Debug.Log("Regist : playerId [" + playerIdStr + "]");
				#if UNITY_EDITOR
				#else
				SmartBeat.SmartBeat.setUserId(playerId.ToString());
				#endif
				PlayerPrefsUtil ppUtil = new PlayerPrefsUtil();
				ppUtil.SetInitValue();
				ppUtil.PlayerIdStr = playerIdStr;
				ApiClientConfig.playerId = this.playerId;
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		// データダウンロード初期化
		private void OnDataDownloadInit() {
			// ネットワークダイアログ表示(APIConnect)
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);

			this.errKind = ERROR_KIND.NONE;
			SetUIManagerFsmEvent("DO_NEXT");
		}
		// データダウンロード完了待ち
		private void OnDataDownloadWait() {
			SetUIManagerFsmEvent("DO_NEXT");
		}
		// データダウンロード完了待ち
		private IEnumerator AsyncDataDownload () {
			yield return null;
		}
		// データダウンロード完了時
		private void OnDataDownloadResult() {
			SetUIManagerFsmEvent("DO_NEXT");
		}
		
		// 大会初期化
		private void OnRaceSeriesInit() {
			this.errKind = ERROR_KIND.NONE;
			// ダイアログが開いた状態で来ると、２回目が反映されないので、条件付
			if (!this.commonDialogUIManager.IsDialogOpen) {
				// ネットワークダイアログ表示(APIConnect)
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
			}

			// プレイヤーリスト
			List<RaceSeriesStartTeamPacket> raceSeriesStartTeamPacketList = new List<RaceSeriesStartTeamPacket>();
			RaceSeriesStartTeamPacket raceSeriesStartTeamPacket = new RaceSeriesStartTeamPacket();
			raceSeriesStartTeamPacket.playerId = this.playerId;
			raceSeriesStartTeamPacket.teamId = 0;
			raceSeriesStartTeamPacket.extraMemberPlayerId = -1;
			raceSeriesStartTeamPacketList.Add(raceSeriesStartTeamPacket);
			
			RaceSeriesStartApiManager.Instance.StartApi(this.gameObject, null, null, this.SelectMonsterItemInfo.TournamentId, raceSeriesStartTeamPacketList, false);
			SetUIManagerFsmEvent("DO_NEXT");
		}
		// 大会待ち
		private void OnRaceSeriesWait() {
			StartCoroutine(AsyncRaceSeries());
		}
		private IEnumerator AsyncRaceSeries () {
			this.isRaceSeriesStartApiConnect = true;
			while (this.isRaceSeriesStartApiConnect) {
				yield return null;
			}
		}
		// 大会完了時
		private void OnRaceSeriesResult() {
			RaceSeriesStartResultPacket raceSeriesStartResultPacket = RaceSeriesStartApiManager.Instance.GetRaceSeriesStartResultPacket();
			// 大会APIからエラーが返ってきた場合
			if (raceSeriesStartResultPacket == null) {
				this.errPacket = RaceSeriesStartApiManager.Instance.GetErrorPacket();
				this.errFrom = ERROR_FROM.RACE_SERIES;
				this.errKind = ERROR_KIND.API;
			} else {
				// 大会キャッシュに追加
				RaceDataCache.GetInstance().RaceSeriesStartResult = raceSeriesStartResultPacket;
				this.rsuid = raceSeriesStartResultPacket.rsuid;
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		// 初期化
		private void OnRaceInit() {
			this.errKind = ERROR_KIND.NONE;
			// ダイアログが開いた状態で来ると、２回目が反映されないので、条件付
			if (!this.commonDialogUIManager.IsDialogOpen) {
				// ネットワークダイアログ表示(APIConnect)
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
			}

			// プレイヤーリスト
			List<int> playerIdList = new List<int>();
			playerIdList.Add(this.playerId);

			RaceStartApiManager.Instance.StartApi(this.gameObject, this.rsuid, null, playerIdList);
			SetUIManagerFsmEvent("DO_NEXT");
		}
		// レース開始待ち
		private void OnRaceWait() {
			StartCoroutine(AsyncRace());
		}
		private IEnumerator AsyncRace() {
			this.isRaceStartApiConnect = true;
			while (this.isRaceStartApiConnect) {
				yield return null;
			}
		}
		// レース開始結果
		private void OnRaceResult() {
			RacePacket racePacket = RaceStartApiManager.Instance.GetRacePacket();
			// APIからエラーが返ってきた場合
			if (racePacket == null) {
				this.errPacket = RaceStartApiManager.Instance.GetErrorPacket();
				this.errFrom = ERROR_FROM.RACE_SERIES;
				this.errKind = ERROR_KIND.API;
			} else {
				// 大会キャッシュに追加
				RaceDataCache.GetInstance().Race = racePacket;
				this.errKind = ERROR_KIND.NONE;
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		private void OnShowTutorialIntroDialog() {
			TutorialDialog tutorialDialog = this.commonDialogUIManager.TutDialog;
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
			
			string title = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_TutorialIntroDialogTitle");
			string detail = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_TutorialIntroDialogDetail"); // チュートリアルレースを体験しましょう
			
			this.informationDialogDetailFontSizeBk = tutorialDialog.DetailLabel.fontSize;

			tutorialDialog.initBase("Menu_Regist_TutorialIntroDialogTitle", "Menu_Regist_TutorialIntroDialogDetail", "Tutorial/welcome");
			tutorialDialog.DetailLabel.fontSize = this.tutorialIntroDialogDetailFontSize;
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.TUTORIAL, 2.0f, false);
		}

		// チュートリアルに移動
		private void OnTutorial() {
			this.isRegistFadeOut = true;
			// シーン遷移フェード開始
			Singleton<CommonUIManager>.Instance.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
		}

		// データ引継ぎ入力
		private void OnDataTakeoverInput() {
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(true);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(false);

			// API用Tokenを発行していなければ発行
			if (this.dataTakeoverToken == null) {
				this.dataTakeoverToken = Gallerex.MonsterDash.Race.Util.CreateDataTakeOverApiToken(-1);
			}

			InputDataTakeoverDialog inputDataTakeoverDialog = this.inputDataTakeoverArea.GetComponentInChildren<InputDataTakeoverDialog>();
			inputDataTakeoverDialog.InputPlayerId.value = string.Empty;
			if (!string.IsNullOrEmpty(this.dataTakeoverPlayerId)) {
				inputDataTakeoverDialog.InputPlayerId.value = this.dataTakeoverPlayerId;
			}
			inputDataTakeoverDialog.InputDataTakeoverCode.value = string.Empty;
			if (!string.IsNullOrEmpty(this.dataTakeoverCode)) {
				inputDataTakeoverDialog.InputDataTakeoverCode.value = this.dataTakeoverCode;
			}
			inputDataTakeoverDialog.OnOpenDialog();
		}

		// データ引継ぎ確認初期化
		private void OnDataTakeoverCheckInit() {
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
			this.errKind = ERROR_KIND.NONE;

			this.errPacket = null;
			this.maintenancePacket = null;

			string modelData = SystemInfo.deviceUniqueIdentifier;

			DataMigrationPacket dataMigrationPacket = new DataMigrationPacket();
			dataMigrationPacket.playerId = int.Parse(this.dataTakeoverPlayerId);
			dataMigrationPacket.serialCodeId = this.dataTakeoverCode;
			dataMigrationPacket.dataMigrationToken = this.dataTakeoverToken;
			dataMigrationPacket.modelData = modelData;
			
			// データ引継ぎAPIクライアント
			this.dataMigrationApiClient = new DataMigrationApiClient();
			this.dataMigrationApiClient.Request(dataMigrationPacket);
			SetUIManagerFsmEvent("DO_NEXT");
		}
		// データ引継ぎ確認完了待ち
		private void OnDataTakeoverCheckWait() {
			this.isDataMigrationApiConnect = true;
		}
		// データ引継ぎ確認完了時
		private void OnDataTakeoverCheckResult() {
			if (this.dataMigrationApiClient.CheckError()) {
				this.errPacket = this.dataMigrationApiClient.ErrorPacket;
				this.errFrom = ERROR_FROM.DATA_TAKEOVER;
				this.errKind = ERROR_KIND.API;
				this.commonDialogUIManager.OnCloseDialog();
			} else if (this.dataMigrationApiClient.CheckMaintenance()) {
				this.maintenancePacket = this.dataMigrationApiClient.MaintenancePacket;
				this.errKind = ERROR_KIND.API;
				this.errKind = ERROR_KIND.MAINTENANCE;
				this.commonDialogUIManager.OnCloseDialog();
			} else {
				// データ引継ぎ新規スイッチで遷移はさせない
				this.commonDialogUIManager.OnCloseDialog();
			}
		}

		// データ引継ぎ結果表示
		private void OnDataTakeoverResult() {
			DataMigrationResultPacket dataMigrationResultPacket = this.dataMigrationApiClient.GetResult();
			string saveData = dataMigrationResultPacket.saveData;

			DataMigrationEntity dataMigrationEntity = JsonConvert.DeserializeObject<DataMigrationEntity>(saveData);

			PlayerPrefsUtil ppUtil = new PlayerPrefsUtil();
			ppUtil.SetDataFromDataMigrationEntity(dataMigrationEntity);
			ppUtil.PlayerIdStr = this.dataTakeoverPlayerId;

			InformationDialog infoDialog = this.commonDialogUIManager.InfoDialog;
			string title = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_TakeoverResultDialogTitle");
			string detail = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_TakeoverResultDialogDetail");
			infoDialog.init(0, 608, 320, title, detail);
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
		}

        // ログイン画面へ
        private void OnLogin() {
			this.isRegistFadeOut = true;
			// シーン遷移フェード開始
			Singleton<CommonUIManager>.Instance.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
		}
		#endregion

		#region //INFO:共通処理

		// エラー発生
		public override void OnError() {
			this.termsOfUseArea.SetActive(false);
			this.inputPlayerNameArea.SetActive(false);
			this.inputDataTakeoverArea.SetActive(false);
			this.selectMonsterArea.SetActive(false);
			this.confirmRegistArea.SetActive(false);

			string title = string.Empty;
			string detail = string.Empty;
			switch (this.errKind) {
			case ERROR_KIND.NICKNAME_BLANK:
				InformationDialog informationDialog = this.commonDialogUIManager.InfoDialog;
				title = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_Title_InputNickname");
				detail = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_Error_NameBlank");
				informationDialog.initWithOKBtn(0, 608, 320, title, detail, null);
				this.commonDialogUIManager.NotifyObj = this.gameObject;
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				break;
			case ERROR_KIND.DISAGREE_TERMS_OF_USE:
				informationDialog = this.commonDialogUIManager.InfoDialog;
				title = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_Title_Warning");
				detail = Gallerex.Sdk.NguiEx.ExLocalization.Get("Menu_Regist_Error_DisagreeTermOfUse");
				string btnTxt = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_Back");
				informationDialog.initWithOKBtn(0, 608, 320, title, detail, btnTxt);
				this.commonDialogUIManager.NotifyObj = this.gameObject;
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				break;
			default:
				base.OnError();
				break;
			}
		}

		// ボタンタップ
		public override void OnTapProc (ButtonName btnName) {
			string buttonName = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("Regist.OnTapProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			// ボタンタップ不可能
			if(menuUIInfo.IsButtonTapEnabled == false) {
				return;
			}

			switch (buttonName) {
			case "BackSceneBtn" :
				string activeStateName1 = this.uiManagerFsm.Fsm.ActiveStateName;
				if (activeStateName1.Equals("SelectMonster") || activeStateName1.Equals("RegistConfirm")) {
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1);
					SetUIManagerFsmEvent("DO_CANCEL");
				}
				break;
			// 選択済モンスター・名前変更ボタンタップ時 or モンスタータップ時
			case "MonsterBtn" :
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
				this.isConfirmMonsterNameUpdate = true;
				break;
			// モンスター選択キャンセルボタンタップ時
			case "CancelBtn" :
				Singleton<SoundManager>.Instance.PlaySe("se01", false, 1);
				SetUIManagerFsmEvent("DO_CANCEL");
				break;
			// 決定ボタンタップ時
			case "OKBtn" :
				if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("RegistConfirm")) {
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
					SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
					this.isMoveOut = true;
					SetUIManagerFsmEvent("DO_NEXT");
				}
				break;
			// 利用規約に同意ボタン
			case "AgreeBtn" :
				this.yesOrNo = YES_NO.YES;
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
				this.termsOfUseArea.GetComponentInChildren<InformationDialog>().OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1);
				break;
			// 利用規約に同意しないボタン
			case "DisgreeBtn" :
				this.yesOrNo = YES_NO.NO;
				Singleton<SoundManager>.Instance.PlaySe("se01", false, 1);
				this.termsOfUseArea.GetComponentInChildren<InformationDialog>().OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1);
				break;
			case "TakeOverBtn" :
				string activeStateName2 = this.uiManagerFsm.Fsm.ActiveStateName;
				if (activeStateName2.Equals("InputPlayerName")) {
					// データ引継ぎでユーザー登録状態に遷移されないよう対策
					this.playerName = string.Empty;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
					SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
					this.isMoveOut = true;
					this.inputPlayerNameArea.GetComponentInChildren<InputPlayerNameDialog>().OnCloseDialog();
					Singleton<SoundManager>.Instance.PlaySe("se05", false, 1);
					SetUIManagerFsmEvent("DO_DATA_TAKEOVER");
				}
				break;
			default :
				break;
			}
		}

		// ダイアログ内ボタンタップ
		public override void OnTapDialogProc (ButtonName btnName) {
			string buttonName = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("Regist.OnTapDialogProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			// ボタンタップ不可能
			if(menuUIInfo.IsButtonTapEnabled == false) {
				return;
			}
			string activeStateName = this.uiManagerFsm.Fsm.ActiveStateName;
			switch (buttonName) {
			// プレイヤー名入力OKボタンタップ時
			case "OKBtn" : 
				if (activeStateName.Equals("InputPlayerName")) {
					if (this.playerName != null && this.playerName.Length > 0) {
						menuUIInfo.IsButtonTapEnabled = false;
						Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
						this.inputPlayerNameArea.GetComponentInChildren<InputPlayerNameDialog>().OnCloseDialog();
						Singleton<SoundManager>.Instance.PlaySe("se05", false, 1);
					}
				// 登録完了OKタップ時
				} else if (activeStateName.Equals("SelectMonsterInfo") 
				           || activeStateName.Equals("Error")
				           || activeStateName.Equals("Maintenance")) {
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
					this.commonDialogUIManager.OnCloseDialog();
				} else if (activeStateName.Equals("ShowTutorialIntroDialog")
					   || activeStateName.Equals("DataTakeoverResult")) {
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
					isTapOKBtn = true;
					this.commonDialogUIManager.OnCloseDialog();
				}
				break;
			// 戻るボタンタップ時
			case "BackBtn" :
				if (activeStateName.Equals("DataTakeoverInput")) {
					menuUIInfo.IsButtonTapEnabled = false;
					// dataTakeoverToken消しておく
					this.dataTakeoverToken = null;
					this.yesOrNo = YES_NO.NO;
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1);
					this.inputDataTakeoverArea.GetComponentInChildren<InputDataTakeoverDialog>().OnCloseDialog();
					Singleton<SoundManager>.Instance.PlaySe("se05", false, 1);
				}
				break;
			// データ引継ぐボタンタップ時
			case "TakeOverBtn" :
				if (activeStateName.Equals("DataTakeoverInput")) {
					menuUIInfo.IsButtonTapEnabled = false;
					this.yesOrNo = YES_NO.YES;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
					this.inputDataTakeoverArea.GetComponentInChildren<InputDataTakeoverDialog>().OnCloseDialog();
					Singleton<SoundManager>.Instance.PlaySe("se05", false, 1);
				}
				break;
			// 利用規約ページ遷移
			case "TermsOfUseBtn" :
				menuUIInfo.IsButtonTapEnabled = false;
				// ダイアログを開いている間にシーンが切り替わらないように
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1);
				SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
				break;
			default:
				break;
			}
		}
		#endregion

	}
}
