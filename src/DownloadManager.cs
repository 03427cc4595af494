/*
 * Runs the startup download screen as a state machine that advances at most one step per frame. It
 * checks the app version through SDK events, fetches the server's asset version list and compares
 * it with the saved dlpack.list to decide which packages to fetch. Each package is downloaded with
 * a WWW coroutine and unpacked into the data folder under persistentDataPath. The localization
 * bundle is then loaded and the StartUp scene opened. Callbacks, animation events and dialog
 * buttons only set nextMode, and Update applies it while no fade runs. Both list files are
 * rewritten after every package, so a retry skips packages already finished.
 */
using System.Collections;
using UnityEngine;
using Newtonsoft.Json;
using System.IO;
using System.Collections.Generic;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.GALLANO;
using Gallerex.Sdk.AssetsVersion;
using Gallerex.Sdk.NguiEx;

/// <summary>
/// Awake dereferences the common UI, dialog, sound and resource singletons at once, so they must
/// exist before this component wakes, and every serialized reference below must be assigned in the
/// scene.
/// </summary>
public class DownloadManager : MonoBehaviour {
	/// <summary>
	/// Steps of the flow. Several values have no entry action in Update (Wait, the error steps,
	/// ZeroCheckUpdateWait, ZeroCheckUpdateVersionUp) and only hold the flow until an event,
	/// animation callback or dialog button sets nextMode. Nothing in this class leaves Wait.
	/// </summary>
	private enum Mode {
		Wait,
		Init,
		ZeroCheckUpdateStart,
		ZeroCheckUpdateWait,
		ZeroCheckUpdateError,
		ZeroCheckUpdateVersionUp,
		GetDownloadListStart,
		GetDownloadListWait,
		GetDownloadListError,
		CheckDownloadList,
		GetPackageDownloadStartWait,
		GetPackageDownloadStart,
		GetPackageDownloadWait,
		GetPackageDownloadError,
		GetPackageDownloadEnd,
		GetPackageDownloadEndWait,
		LoadLanguageStart,
		LoadLanguageWait,
		NextSceneWait,
		NextSceneEnd,
	}
	/// <summary>
	/// Current step; Update copies nextMode into it and runs that step's entry action only on a
	/// frame where the two differ.
	/// </summary>
	private Mode mode;
	/// <summary>
	/// Requested step. Setting it to the current mode does nothing, because no transition is
	/// detected.
	/// </summary>
	private Mode nextMode;

	[SerializeField]
	private GameObject downloadObject;
	[SerializeField]
	private UILabel downloadParam;
	[SerializeField]
	private UILabel downloadParam2;
	[SerializeField]
	private UISlider downloadGauge;
	[SerializeField]
	private Animator downloadIconAnimator;
	[SerializeField]
	private UITexture downloadInfoTexture;
	[SerializeField]
	private Animator downloadInfoAnimator;
	[SerializeField]
	private List<Texture> downloadInfoTextureList;
	/// <summary>
	/// Seconds an info image stays on screen after its in animation finishes, before the out
	/// animation is played.
	/// </summary>
	[SerializeField]
	private float downloadInfoTime = 5.0f;

	/// <summary>
	/// Seconds counted since the in animation finished; it only grows while isDownloadInfoActive is
	/// true.
	/// </summary>
	private float downloadInfoActiveTime;
	private bool isDownloadInfoActive;

	/// <summary>
	/// Index into downloadInfoTextureList, wrapped back to 0 past the end, so the list must not be
	/// empty when a download starts.
	/// </summary>
	private int downloadInfoIndex;

	private CommonUIManager commonUI;
	private FadeUI fadeUI;
	private CommonDialogUIManager commonDialogUIManager;
	private SoundManager soundManager;

	// アップデート情報
	private List<AssetVersion> saveDownloadList = new List<AssetVersion>();

	/// <summary>
	/// Packages still to fetch. Element 0 is always the one being downloaded, and it is removed
	/// only after its files and dlpack.list have been written.
	/// </summary>
	private List<AssetVersion> downloadList = new List<AssetVersion>();
	/// <summary>
	/// Packages finished in this run; with downloadList it gives the "n/total" counter.
	/// </summary>
	private List<AssetVersion> downloadEndList = new List<AssetVersion>();

	/// <summary>
	/// Server asset list, stored when the list request succeeds and read by CheckDownloadList,
	/// including on retries.
	/// </summary>
	private AssetsVersionPacket newAssetsVersionPacket;

	/// <summary>
	/// Finished request handed from the coroutine's finish callback to the GetPackageDownloadEnd
	/// entry action, so unpacking runs inside Update.
	/// </summary>
	private WWW tmpWWW;

	private ResourceManager resourceManager;
	private AssetBundleApiClient assetBundleApiClient;

	private PlayerPrefsUtil playerPrefsUtil;

	/// <summary>
	/// JSON list of the AssetVersion entries already installed, relative to persistentDataPath.
	/// </summary>
	private static string DL_LIST_FILE_NAME = "dlpack.list";
	/// <summary>
	/// JSON list of PackageCacheInfo entries, i.e. which files each package wrote into the data
	/// folder.
	/// </summary>
	private static string FILE_LIST_FILE_NAME = "file.list";

	// Bridge
	private static string GALLEREX_BRIDGE_NAME = "GallerexBridge";

	/// <summary>
	/// Request in flight; HttpDispose disposes it and sets it to null.
	/// </summary>
	private WWW www;
	/// <summary>
	/// Highest progress seen for the current request, from 0 to 1; it drives the gauge and the
	/// stall timer.
	/// </summary>
	private float wwwProgress;
	private bool isError;
	private bool isTimeout;

	private delegate void httpErrorDelegate();
	private delegate void httpFinishDelegate(WWW www);

	/// <summary>
	/// Handlers replaced by HttpRequestPackageDownload before each request; HttpRequest calls
	/// exactly one of the three.
	/// </summary>
	private httpErrorDelegate OnHttpError;
	private httpErrorDelegate OnHttpTimeout;
	private httpFinishDelegate OnHttpFinish;

	private List<PackageCacheInfo> packageCacheInfo = new List<PackageCacheInfo>();

	/// <summary>
	/// Links a package's assetName to the flattened file names it wrote. After the last download,
	/// files in the data folder that no entry lists are deleted.
	/// </summary>
	public class PackageCacheInfo {
		public string packageName { get; set; }

		public List<string> fileNameList { get; set; }
	}

	void Awake() {
		// The screen starts blacked out so nothing shows until Start fades in, and dialog
		// notifications are routed to this object.
		commonUI = CommonUIManager.Instance;
		fadeUI = commonUI.FadeUI;

		// 起動した時はブラックアウト状態
		fadeUI.BlackOut();

		commonDialogUIManager = CommonDialogUIManager.Instance;
		commonDialogUIManager.NotifyObj = this.gameObject;

		soundManager = SoundManager.Instance;

		resourceManager = ResourceManager.Instance;

		playerPrefsUtil = new PlayerPrefsUtil();

		// Results of Version.CheckUpdate arrive only through these two handlers.
		GallerexEventManager.checkUpdateSuccessEvent += checkUpdateSuccessEvent;
		GallerexEventManager.checkUpdateErrorEvent += checkUpdateErrorEvent;

		// Unity converts a missing GameObject to false, so the bridge object is created only when
		// none with that name exists.
		if (GameObject.Find(GALLEREX_BRIDGE_NAME) == false) {
			GameObject obj = new GameObject(GALLEREX_BRIDGE_NAME);
			obj.AddComponent<GallerexBridge>();
		}

		ApiClientConfig.Uid = SystemInfo.deviceUniqueIdentifier;
		Debug.Log("ApiClientConfig.uid [" + ApiClientConfig.Uid + "]");
		// The stored player id string becomes an int, or -1 when it is missing or not numeric:
		// "42" gives 42, "abc" gives -1.
		string idStr = playerPrefsUtil.PlayerIdStr;
		int id;
		ApiClientConfig.playerId = idStr != null && int.TryParse(idStr, out id) ? id : -1;
		ApiClientConfig.appVersion = "1.4.0";
		ApiClientConfig.LanguageCode = Gallerex.Sdk.Codes.LanguageCode.JA;
		// This server and appId are replaced in checkUpdateSuccessEvent according to whether the
		// app is released.
		ApiClientConfig.server = "https://api.prod.game-server.example/monster-dash/";
		ApiClientConfig.appId = 19;
		ApiClientConfig.PlatformCode = Gallerex.Sdk.Codes.PlatformCode.ANDROID;
	}

	void Start() {
		// Update ignores steps while this fade runs, so the version check begins only after the
		// fade has finished.
		fadeUI.FadeIn(0.5f);
		mode = Mode.Init;
		// Init differs from ZeroCheckUpdateStart, which makes the first transition fire.
		nextMode = Mode.ZeroCheckUpdateStart;

		downloadGauge.value = 0.5f;
		// The gauge stays hidden until the first package request shows it.
		downloadGauge.gameObject.SetActive(false);

		downloadIconAnimator.Play("iconWait");

		// 自動ロックを防止
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update() {
		// All stepping waits for the fade; this is also what delays LoadLevel until the fade out
		// started in NextSceneWait has completed.
		if (fadeUI.IsFade() == false) {
			// An entry action that sets nextMode again (for example Start to Wait) takes effect on
			// the next frame, not this one.
			if (mode != nextMode) {
				mode = nextMode;

				switch (nextMode) {
				case Mode.ZeroCheckUpdateStart:
					CheckUpdateStart();
					break;
				case Mode.GetDownloadListStart:
					HttpRequestDownloadList();
					nextMode = Mode.GetDownloadListWait;
					break;
				// The download itself begins only when the icon's in animation calls
				// OnIconInFinishEvent.
				case Mode.GetPackageDownloadStartWait:
					downloadGauge.value = 0.0f;
					downloadIconAnimator.Play("iconIn");
					break;
				case Mode.GetPackageDownloadStart:
					// The list can already be empty here after the last package has finished, in
					// which case the flow goes straight to the language load.
					if (downloadList.Count > 0) {
						HttpRequestPackageDownload();
						nextMode = Mode.GetPackageDownloadWait;
					} else {
						// DLするやつがなければ
						nextMode = Mode.LoadLanguageStart;
					}
					break;
				case Mode.GetPackageDownloadEnd:
					// Unpacks the WWW stored by the finish callback and decides the next step.
					HttpFinishPackageDownload(tmpWWW);

					break;
				case Mode.GetPackageDownloadEndWait:
					// When this out animation ends, OnIconOutFinishEvent loops back to start the
					// next package.
					downloadIconAnimator.Play("iconOut");
					break;
				case Mode.LoadLanguageStart:
					LoadLanguage();
					nextMode = Mode.LoadLanguageWait;
					break;

				case Mode.NextSceneWait:
					// 自動ロックの設定を戻す
					Screen.sleepTimeout = SleepTimeout.SystemSetting;

					// ブラックアウト
					fadeUI.FadeOut(0.5f);
					// Set at once but applied only after the fade out ends, because the whole of
					// Update waits while a fade runs.
					nextMode = Mode.NextSceneEnd;
					break;
				case Mode.NextSceneEnd:
					Application.LoadLevel("StartUp");
					break;
				}
			}

			switch (mode) {
			case Mode.GetDownloadListWait:
				// The list request is polled every frame until the client reports completion.
				if (assetBundleApiClient.CheckUpdateComplete()) {
					if (assetBundleApiClient.CheckError()) {
						// リトライできるか
						if (assetBundleApiClient.ErrorPacket.errorLevel < 1) {
							HttpErrorDownloadList();
						} else {
							nextMode = Mode.Wait;
						}
						return;
					} else {
						if (assetBundleApiClient.CheckMaintenance()) {
							// メンテならメンテに遷移する
							nextMode = Mode.Wait;
							return;
						} else {
							newAssetsVersionPacket = assetBundleApiClient.GetResult().assetsVersionPacket;
							nextMode = Mode.CheckDownloadList;
						}
					}
				}

				break;
			case Mode.GetPackageDownloadWait:
				Debug.Log("GetPackageDownloadWait : " + wwwProgress * 100.0f + "%");
				downloadGauge.value = wwwProgress;
				// Shows the current package and the total: with 2 finished and 3 left, the label
				// ends in "3/5".
				downloadParam.text = ExLocalization.Get("Download_Text2") + " " + (downloadEndList.Count + 1) + "/" + (downloadList.Count + downloadEndList.Count);
				break;

			case Mode.LoadLanguageWait:
				// Once the Japanese asset has loaded, the bundle is released, the text is loaded
				// into ExLocalization and the asset released before moving on.
				if (resourceManager.GetLoadState("Japanese") == ResourceManager.LoadState.END) {
					resourceManager.ReleaseAssetBundle("Localization");

					ExLocalization.Load(resourceManager.GetObject("Japanese") as TextAsset);

					resourceManager.Release("Japanese");

					nextMode = Mode.NextSceneWait;
				}
				break;
			case Mode.CheckDownloadList:
				// Polled, but CheckDownloadList always sets a different nextMode, so it runs once
				// per entry into this step.
				CheckDownloadList();
				break;
			}

			// The rotating info image hides after downloadInfoTime; its out animation calls
			// OnDownloadInfoOutFinish, which shows the next image.
			if (isDownloadInfoActive) {
				downloadInfoActiveTime += Time.deltaTime;
				if (downloadInfoActiveTime >= downloadInfoTime) {
					isDownloadInfoActive = false;
					downloadInfoAnimator.Play("infoImageOut");
				}
			}
		}
	}

	/// <summary>
	/// アップデートチェック開始
	/// </summary>
	private void CheckUpdateStart() {
		// Runs again on every retry from the error dialog, so the SDK is configured each time
		// before CheckUpdate. Debug purchase is enabled only in the editor.
		Settings.DebugLogColor = "yellow";
		Settings.ShowDebugLog = true;
		if (Application.isEditor) {
			Settings.DebugPurchase = true;
		} else {
			Settings.DebugPurchase = false;
		}
		Settings.NetworkTimeOut = 10.0f;
		Settings.CurrentAppVersion = 16;
		Settings.marketType = MARKET_TYPE.GOOGLE_PLAY;
		Settings.Initialize(19, string.Empty, RuntimePlatform.Android, ENV_TYPE.PRODUCTION);
		Version.CheckUpdate();

		// Held here until one of the two events registered in Awake arrives.
		nextMode = Mode.ZeroCheckUpdateWait;
	}

	/// <summary>
	/// バージョンチェック\u3000success
	/// </summary>
	/// <param name="updateType">アップデートタイプ(0:アップデート不要/1:任意アップデート/2:強制アップデート)</param>
	private void checkUpdateSuccessEvent(int updateType) {
		Debug.Log("[zero]*** app version check success ***");
		Debug.Log("[zero]CheckUpdate() : UpdateType= " + updateType);
		Debug.Log("[zero]IsReleased() : " + Version.IsReleased());
		Debug.Log("[zero]GetMarketURL() : " + Version.GetMarketURL());

		// Chooses the API server and appId from the release state before any list request is made.
		if (Version.IsReleased()) {
			ApiClientConfig.server = "https://api.prod.game-server.example/monster-dash/";
			ApiClientConfig.appId = 19;
		} else {
			ApiClientConfig.server = "http://api.stg.game-server.example/monster-dash/";
			ApiClientConfig.appId = 8;
		}

		// Only 2 (forced) blocks the flow: the download UI is hidden and a notice shown; 0 and 1
		// both go on to the list request.
		if (updateType == 2) {
			commonDialogUIManager.OnCloseDialog();
			nextMode = Mode.ZeroCheckUpdateVersionUp;
			InformationDialog dlg = commonDialogUIManager.InfoDialog;
			string title = ExLocalization.Get("Menu_NeedVersionUp_Title");
			string detail = ExLocalization.Get("Menu_NeedVersionUp_Detail");
			dlg.initWithOKBtn(0, 608, 320, title, detail);
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
			downloadObject.SetActive(false);
			downloadParam2.enabled = false;
		} else {
			nextMode = Mode.GetDownloadListStart;
			downloadParam.text = ExLocalization.Get("Download_Text1");
		}
	}

	/// <summary>
	/// バージョンチェック\u3000failed
	/// </summary>
	/// <param name="error">APIエラー</param>
	private void checkUpdateErrorEvent(long error) {
		Debug.LogError("[zero]*** バージョンチェック\u3000failed ***");
		Debug.LogError("[zero]Version.CheckUpdate() : errorCode= " + error);

		// Yes retries the version check and No quits; see OnTapDialogProc.
		commonDialogUIManager.OnCloseDialog();
		nextMode = Mode.ZeroCheckUpdateError;
		string title = ExLocalization.Get("Common_Connecting_Error");
		string btnLeft1 = ExLocalization.Get("Common_NO");
		string btnRight1 = ExLocalization.Get("Common_YES");
		commonDialogUIManager.ConfirmDialogTypeB.initWithBtn(60, 600, 350, null, title, btnLeft1, btnRight1);
		commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.alignment = NGUIText.Alignment.Center;
		commonDialogUIManager.NotifyObj = this.gameObject;
		commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
	}
	// ダイヤログが閉じられたイベントがきた
	public void OnClosedInformationDialog() {
		// Leaving the forced-update notice opens the store page and quits the app; in any other
		// step, closing does nothing.
		switch (mode) {
		// VersionUpのインフォメーションを閉じたらマーケットに遷移させる
		case Mode.ZeroCheckUpdateVersionUp:
			Application.OpenURL(Version.GetMarketURL());
			Application.Quit();
			break;
		}
	}

	private void downloadInfoUpdate() {
		// Shows the current image and restarts the timer; the timer runs only once the in
		// animation calls OnDownloadInfoInFinish.
		downloadInfoTexture.mainTexture = downloadInfoTextureList[downloadInfoIndex];
		downloadInfoAnimator.Play("infoImageIn");
		downloadInfoActiveTime = 0;
	}

	// アニメ再生終了
	public void OnDownloadInfoInFinish() {
		isDownloadInfoActive = true;
	}

	public void OnDownloadInfoOutFinish() {
		// With 3 images the order is 0, 1, 2, 0, and so on.
		downloadInfoIndex++;
		if (downloadInfoIndex >= downloadInfoTextureList.Count) {
			downloadInfoIndex = 0;
		}
		downloadInfoUpdate();
	}

	/// <summary>
	/// ダウンロードが必要なアセットバンドルをチェックしてリスト化する
	/// </summary>
	private void CheckDownloadList() {
		// Cleared on every run so a retry rebuilds all three lists from the saved files.
		downloadList.Clear();
		downloadEndList.Clear();
		packageCacheInfo.Clear();

		if (File.Exists(Application.persistentDataPath + "/" + DL_LIST_FILE_NAME)) {
			string str = string.Empty;
			using (FileStream fs = new FileStream(Application.persistentDataPath + "/" + DL_LIST_FILE_NAME, FileMode.Open, FileAccess.Read)) {
				using (StreamReader sr = new StreamReader(fs)) {
					if (sr != null) {
						str = sr.ReadToEnd();
						saveDownloadList = JsonConvert.DeserializeObject<List<AssetVersion>>(str);

						// A server asset is queued when it has no saved entry or its version
						// differs. Saved {A v1, B v1, C v1} and server {A v2, B v1, D v1} queue A
						// and D, and C is dropped from saveDownloadList.
						foreach (AssetVersion newItem in newAssetsVersionPacket.assetVersionList) {
							AssetVersion oldItem = saveDownloadList.Find(x => x.assetName.Equals(newItem.assetName));
							if (oldItem != null) {
								if (oldItem.version.Equals(newItem.version) == false) {
									downloadList.Add(newItem);
								}
							} else {
								downloadList.Add(newItem);
							}
						}

						// Names are collected first, because removing from saveDownloadList while
						// iterating it would break the enumeration.
						List<string> removeNameList = new List<string>();
						foreach (AssetVersion oldItem in saveDownloadList) {
							if (newAssetsVersionPacket.assetVersionList.Find(x => x.assetName.Equals(oldItem.assetName)) == null) {
								removeNameList.Add(oldItem.assetName);
							}
						}

						foreach (string removeItem in removeNameList) {
							saveDownloadList.Remove(saveDownloadList.Find(x => x.assetName.Equals(removeItem)));
						}
					} else {
						foreach (AssetVersion asset in newAssetsVersionPacket.assetVersionList) {
							downloadList.Add(asset);
						}
					}
				}
			}
		} else {
			// Without a saved list every server asset is queued, and the data folder is created
			// for the files.
			foreach (AssetVersion asset in newAssetsVersionPacket.assetVersionList) {
				downloadList.Add(asset);
			}

			if (Directory.Exists(Application.persistentDataPath + "/data/") == false) {
				Directory.CreateDirectory(Application.persistentDataPath + "/data/");
			}
		}

		// Restores the package-to-files map; without the file it stays empty from the Clear above.
		if (File.Exists(Application.persistentDataPath + "/" + FILE_LIST_FILE_NAME)) {
			string str = string.Empty;
			using (FileStream fs = new FileStream(Application.persistentDataPath + "/" + FILE_LIST_FILE_NAME, FileMode.Open, FileAccess.Read)) {
				using (StreamReader sr = new StreamReader(fs)) {
					if (sr != null) {
						str = sr.ReadToEnd();
						packageCacheInfo = JsonConvert.DeserializeObject<List<PackageCacheInfo>>(str);
					}
				}
			}
		}

		// Info images only start rotating when something is to be downloaded.
		if (downloadList.Count > 0) {
			downloadInfoIndex = 0;
			downloadInfoUpdate();

			CommonUIManager.Instance.MonsterIconCache.Release();

			nextMode = Mode.GetPackageDownloadStartWait;
		} else {
			nextMode = Mode.LoadLanguageStart;
		}
	}

	private void LoadLanguage() {
		// Starts loading the Localization bundle from the data folder and the Japanese asset
		// inside it; LoadLanguageWait in Update polls the result.
		resourceManager.LoadAssetBundleData("data/", "Localization", 0);
		resourceManager.LoadData(string.Empty, "Japanese", "Localization", null, 0);
	}

	public void OnIconInFinishEvent() {
		// Animation event at the end of the icon's in animation; it starts the actual request.
		nextMode = Mode.GetPackageDownloadStart;
	}
	public void OnIconOutFinishEvent() {
		// The iconOut played after the last package runs outside this step, so its end event is
		// ignored and does not restart the loop.
		if (mode == Mode.GetPackageDownloadEndWait) {
			nextMode = Mode.GetPackageDownloadStartWait;
		}
	}

	/// <summary>
	/// DLリクエスト発行
	/// </summary>
	private void HttpRequestDownloadList() {
		// A new client for each attempt, so a retry starts from a fresh request that Update polls.
		assetBundleApiClient = new AssetBundleApiClient();
		assetBundleApiClient.Request();
	}

	/// <summary>
	/// アップデート情報取得エラー
	/// </summary>
	private void HttpErrorDownloadList() {
		commonDialogUIManager.OnCloseDialog();
		// Yes requests the list again and No quits.
		nextMode = Mode.GetDownloadListError;
		string title = ExLocalization.Get("Common_Connecting_Error");
		string btnLeft1 = ExLocalization.Get("Common_NO");
		string btnRight1 = ExLocalization.Get("Common_YES");
		commonDialogUIManager.ConfirmDialogTypeB.initWithBtn(60, 600, 350, null, title, btnLeft1, btnRight1);
		commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.alignment = NGUIText.Alignment.Center;
		commonDialogUIManager.NotifyObj = this.gameObject;
		commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
	}

	/// <summary>
	/// ダウンロード発行
	/// </summary>
	private void HttpRequestPackageDownload() {
		OnHttpError = delegate() {
			HttpErrorPackageDownload();
		};
		OnHttpTimeout = delegate() {
			HttpTimeoutPackageDownload();
		};
		// The callback only stores the result and requests GetPackageDownloadEnd, so unpacking and
		// file writes happen in Update.
		OnHttpFinish = delegate(WWW objWWW) {
			downloadGauge.value = 1.0f;
			nextMode = Mode.GetPackageDownloadEnd;
			tmpWWW = objWWW;
		};
		// Always the head of the list; it is removed only once it has been unpacked.
		StartCoroutine(HttpRequest(downloadList[0].url));
		downloadGauge.gameObject.SetActive(true);
		downloadGauge.value = 0.0f;
	}

	/// <summary>
	/// ダウンロード中のエラー
	/// </summary>
	private void HttpErrorPackageDownload() {
		// Also called from inside the unpack on bad data or write failures. Yes goes back to
		// CheckDownloadList, which skips packages already recorded in dlpack.list, and No quits.
		HttpDispose();
		commonDialogUIManager.OnCloseDialog();
		nextMode = Mode.GetPackageDownloadError;
		string title = ExLocalization.Get("Common_Connecting_Error");
		string btnLeft1 = ExLocalization.Get("Common_NO");
		string btnRight1 = ExLocalization.Get("Common_YES");
		commonDialogUIManager.ConfirmDialogTypeB.initWithBtn(60, 600, 350, null, title, btnLeft1, btnRight1);
		commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.alignment = NGUIText.Alignment.Center;
		commonDialogUIManager.NotifyObj = this.gameObject;
		commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
	}

	/// <summary>
	/// タイムアウトエラー
	/// </summary>
	private void HttpTimeoutPackageDownload() {
		// Same dialog and retry path as an error; only the log tells a timeout apart.
		HttpDispose();
		commonDialogUIManager.OnCloseDialog();
		nextMode = Mode.GetPackageDownloadError;
		string title = ExLocalization.Get("Common_Connecting_Error");
		string btnLeft1 = ExLocalization.Get("Common_NO");
		string btnRight1 = ExLocalization.Get("Common_YES");
		commonDialogUIManager.ConfirmDialogTypeB.initWithBtn(60, 600, 350, null, title, btnLeft1, btnRight1);
		commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.alignment = NGUIText.Alignment.Center;
		commonDialogUIManager.NotifyObj = this.gameObject;
		commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
	}

	/// <summary>
	/// ダウンロード完了
	/// </summary>
	/// <param name="www"></param>
	private void HttpFinishPackageDownload(WWW www) {
		// Package layout: "ABBC", an Int32 file count, "INFO", then per file an Int32 length and a
		// BinaryReader string name, then "DATA", then the file bytes in the same order. Any
		// exception is caught at the end and opens the error dialog.
		using (MemoryStream ms = new MemoryStream(www.bytes)) {
			using (BinaryReader br = new BinaryReader(ms)) {
				try {
					// 識別文字列（先頭4バイト）読み込み
					byte[] id = br.ReadBytes(4);

					// 最初の4バイトが 'ABBC' であることをチェック
					if ((id[0] == 'A') && (id[1] == 'B') && (id[2] == 'B') && (id[3] == 'C')) {
						// 続く4バイトをファイル数（unsigned int）として取得
						int count = br.ReadInt32();

						// 次の4バイトが 'INFO' であることをチェック
						byte[] idInfo = br.ReadBytes(4);
						if ((idInfo[0] == 'I') && (idInfo[1] == 'N') && (idInfo[2] == 'F') && (idInfo[3] == 'O')) {
							// 各ファイルパスとファイルデータのサイズを事前に取得
							int[] length = new int[count];
							string[] filePath = new string[count];
							for (int i = 0; i < count; i++) {
								length[i] = br.ReadInt32();
								filePath[i] = br.ReadString();
								// Slashes are removed, so "sub/a.bin" becomes "suba.bin". Any name
								// that still fails IsPlainFileName rejects the package before a
								// single file is written.
								filePath[i] = filePath[i].Replace("/", string.Empty);
								if (!IsPlainFileName(filePath[i])) {
									Debug.Log("File Format Error");
									HttpErrorPackageDownload();
									return;
								}
							}

							// 次の4バイトが 'DATA' であることをチェック
							byte[] idData = br.ReadBytes(4);
							if ((idData[0] == 'D') && (idData[1] == 'A') && (idData[2] == 'T') && (idData[3] == 'A')) {
								for (int i = 0; i < count; i++) {
									Debug.Log("AssetBundle Write : " + Application.persistentDataPath + "/data/" + filePath[i]);
									// FileMode.Create overwrites an existing file of the same
									// name.
									using (FileStream fs = new FileStream(Application.persistentDataPath + "/data/" + filePath[i], FileMode.Create)) {
										using (BinaryWriter bw = new BinaryWriter(fs)) {
											try {
												bw.Write(br.ReadBytes(length[i]));
											} catch (System.Exception e) {
												Debug.Log("File Save Error : " + e);
												Debug.Log(filePath[i]);
												HttpErrorPackageDownload();
												return;
											}
										}
									}
								}

								// The saved entry for this package is replaced with the new
								// version in memory; it reaches disk with dlpack.list below.
								var oldData = saveDownloadList.Find(x => x.assetName.Equals(downloadList[0].assetName));
								if (oldData == null) {
									saveDownloadList.Add(downloadList[0]);
								} else {
									saveDownloadList.Remove(oldData);
									saveDownloadList.Add(downloadList[0]);
								}

								// The file list becomes exactly this package's names: old {a, b}
								// and new {b, c} first grow to {a, b, c}, then a is removed,
								// leaving {b, c}.
								PackageCacheInfo cacheInfo = packageCacheInfo.Find(x => x.packageName.Equals(downloadList[0].assetName));
								if (cacheInfo != null) {
									foreach (var item in filePath) {
										if (cacheInfo.fileNameList.Find(x => x.Equals(item)) == null) {
											cacheInfo.fileNameList.Add(item);
										}
									}
									bool check = false;
									List<string> removeList = new List<string>();
									foreach (var item in cacheInfo.fileNameList) {
										check = false;
										foreach (var path in filePath) {
											if (item.Equals(path)) {
												check = true;
												break;
											}
										}

										if (!check) {
											removeList.Add(item);
										}
									}
									foreach (var item in removeList) {
										cacheInfo.fileNameList.Remove(item);
									}
								} else {
									PackageCacheInfo cInfo = new PackageCacheInfo();
									cInfo.packageName = downloadList[0].assetName;
									cInfo.fileNameList = new List<string>();
									foreach (var item in filePath) {
										cInfo.fileNameList.Add(item);
									}

									packageCacheInfo.Add(cInfo);
								}

								// file.list is written before dlpack.list, so if the run stops
								// between the two writes, the package version is not recorded and
								// the package is downloaded again next time.
								using (FileStream f = new FileStream(Application.persistentDataPath + "/" + FILE_LIST_FILE_NAME, FileMode.Create)) {
									using (StreamWriter w = new StreamWriter(f)) {
										try {
											string json = JsonConvert.SerializeObject(packageCacheInfo);
											w.Write(json);
										} catch (System.Exception e) {
											Debug.Log("File List Save Error : " + e);
											HttpErrorPackageDownload();
											return;
										}
									}
								}
							}
						} else {
							Debug.Log("File Format Error");
							HttpErrorPackageDownload();
							return;
						}
					} else {
						Debug.Log("File Format Error");
						HttpErrorPackageDownload();
						return;
					}
					HttpDispose();
					// The head moves to the finished list only after its files and file.list are
					// on disk.
					downloadEndList.Add(downloadList[0]);
					downloadList.RemoveAt(0);

					// dlpack.list is rewritten after each package, so finished versions survive a
					// failure later on.
					using (FileStream f = new FileStream(Application.persistentDataPath + "/" + DL_LIST_FILE_NAME, FileMode.Create)) {
						using (StreamWriter w = new StreamWriter(f)) {
							try {
								string json = JsonConvert.SerializeObject(saveDownloadList);
								w.Write(json);
							} catch (System.Exception e) {
								Debug.Log("Package List Save Error : " + e);
								HttpErrorPackageDownload();
								return;
							}
						}
					}

					// まだリストにあるからもう一周
					if (downloadList.Count > 0) {
						// The iconOut animation and OnIconOutFinishEvent lead to the next package.
						nextMode = Mode.GetPackageDownloadEndWait;
					} else {
						// 全部終わったから使われていないパッケージを削除
						string[] fileNames = Directory.GetFiles(Application.persistentDataPath + "/data/");
						foreach (string file in fileNames) {
							bool check = false;
							foreach (var cacheInfo in packageCacheInfo) {
								// Compares the part after the last "/" with the stored flattened
								// names.
								string fileName = file.Substring(file.LastIndexOf("/") + 1);
								if (cacheInfo.fileNameList.Find(x => x.Equals(fileName)) != null) {
									check = true;
									break;
								}
							}

							if (!check) {
								File.Delete(file);
							}
						}

						nextMode = Mode.LoadLanguageStart;

						foreach (var item in downloadEndList) {
							Debug.Log(item.assetName);
						}

						// Plays the out animation directly; its end event is ignored because the
						// language load is already requested.
						downloadIconAnimator.Play("iconOut");
					}
				} catch(System.Exception e) {
					Debug.Log("HttpFinishPackageDownload Error : " + e);
					HttpErrorPackageDownload();
				}
			}
		}
	}

	/// <summary>
	/// Accepts a name only when it is non-empty, is not "." or "..", has no directory part
	/// according to Path.GetFileName, and has no character that is invalid in file names.
	/// </summary>
	private static bool IsPlainFileName(string name) {
		return !string.IsNullOrEmpty(name)
			&& name != "." && name != ".."
			&& name == Path.GetFileName(name)
			&& name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
	}

	// ダイヤログが閉じられたイベントがきた
	public void OnClosedConfirmDialog() {
	}

	/// <summary>
	/// ダイアログのボタンが押された
	/// </summary>
	/// <param name="btnName"></param>
	public void OnTapDialogProc(ButtonName btnName) {

		// All three error steps use the same Yes/No dialog, so the current mode decides what a tap
		// does: Yes (right) retries that step and No (left) quits.
		switch (btnName.getButtonName()) {
		case "RightBtn":
			switch (mode) {
			// DLリスト取得失敗のダイアログを変更
			case Mode.ZeroCheckUpdateError:
				soundManager.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				nextMode = Mode.ZeroCheckUpdateStart;
				break;
			case Mode.GetDownloadListError:
				soundManager.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				nextMode = Mode.GetDownloadListStart;
				break;
			case Mode.GetPackageDownloadError:
				soundManager.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				// A package retry goes back to CheckDownloadList, not to the download step, so the
				// queue is rebuilt from the saved lists and the icon returns to its waiting loop.
				nextMode = Mode.CheckDownloadList;
				downloadIconAnimator.Play("iconWait");
				break;
			}
			break;
		case "LeftBtn":
			switch (mode) {
			// DLリスト取得失敗のダイアログを変更
			case Mode.ZeroCheckUpdateError:
				soundManager.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				Application.Quit();
				break;
			case Mode.GetDownloadListError:
				soundManager.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				Application.Quit();
				break;
			case Mode.GetPackageDownloadError:
				soundManager.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				Application.Quit();
				break;
			}
			break;
		case "OKBtn":
			switch (mode) {
			// VersionUpのインフォメーションを閉じたらマーケットに遷移させる
			case Mode.ZeroCheckUpdateVersionUp:
				soundManager.PlaySe("se00", false, 1.0f);
				// Closing the notice leads to OnClosedInformationDialog, which opens the store
				// page.
				commonDialogUIManager.OnCloseDialog();
				break;
			}
			break;
		}
	}

	/// <summary>
	/// HTTPをNULLにするだけだけど、推奨されているので明示的にやっている
	/// </summary>
	private void HttpDispose() {
		// 推奨されるNULL化
		if (www != null) {
			// The null check makes a second call a no-op, which matters because both the timeout
			// and the error handler call this.
			www.Dispose();
			www = null;
		}
	}

	/// <summary>
	/// DLリクエスト
	/// </summary>
	/// <param name="url"></param>
	/// <returns></returns>
	private IEnumerator HttpRequest(string url) {
		// Resets progress and flags, starts the request, waits for HttpCheckTimeout, then calls
		// exactly one of the three handlers.
		wwwProgress = 0.0f;
		isError = false;
		isTimeout = false;

		Debug.Log("HttpRequest : " + url);
		www = new WWW(url);

		yield return StartCoroutine(HttpCheckTimeout(www));

		// Timeout is checked first because the timeout path has already disposed the request and
		// cleared the field.
		if (isTimeout) {
			Debug.Log("HttpRequest Error : TimeOut");
			isError = true;
			OnHttpTimeout();
		} else {
			if (string.IsNullOrEmpty(www.error) == false) {
				Debug.Log("HttpRequest Error : " + www.error);
				isError = true;
				OnHttpError();
			} else {
				OnHttpFinish(www);
			}
		}
	}

	/// <summary>
	/// タイムアウトチェック
	/// </summary>
	/// <param name="www"></param>
	/// <returns></returns>
	private IEnumerator HttpCheckTimeout(WWW www) {
		// The stall timer restarts whenever progress rises. If progress stays at 0.4 from time 12,
		// the request is dropped at time 42. Time.time follows Time.timeScale.
		float startTime = Time.time;
		while (!www.isDone) {
			if (www.progress > wwwProgress) {
				startTime = Time.time;
				wwwProgress = www.progress;
				yield return null;
			} else {
				if (Time.time - startTime >= 30.0f) {	// 30秒無通信
					HttpDispose();
					isTimeout = true;
					break;
				} else {
					yield return null;
				}
			}
		}

		// Waits one more frame before HttpRequest reads the result.
		yield return null;
	}

	/// <summary>
	/// アプリ初回起動と同じで、ダウンロードデータを削除
	/// </summary>
	public static void DownLoadDataDelete() {
		// Without these lists the next CheckDownloadList queues every asset again; existing files
		// in the data folder are overwritten or swept as downloads finish.
		File.Delete(Application.persistentDataPath + "/" + DL_LIST_FILE_NAME);
		File.Delete(Application.persistentDataPath + "/" + FILE_LIST_FILE_NAME);
	}
}
