/*
 * Runs the monster menu top screen. Awake stores the static instance, starts bgm01 and builds the
 * content once. That content is the banners currently scheduled for the monster location plus a
 * badge counting new monsters, and building it marks the screen initialized. Update sends the
 * move-in events once, then on later frames refreshes the scroll arrows and the fusion campaign
 * label. OnTapProc maps each menu button to a scene switch. When the target is MonsterBox, it
 * first sets MonsterDataCache.MonsterBoxStatus to a different value for fusion, evolution, sale,
 * box and bestiary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Menu.Monster
{
	/// <summary>
	/// モンスターメニューを画面制御するための Component です。
	/// </summary>
	class MonsterTopManager : BaseUIManager
	{
		// UI
		[SerializeField] private UIScrollBar	uiScrollBar;				// スクロールバー
		[SerializeField] private UIScrollView	uiScrollView;				// スクロールビュー
		[SerializeField] private UISprite		upSprite;					// 上矢印スプライト
		[SerializeField] private UISprite		downSprite;					// 下矢印スプライト

		// 各メニュー情報設置用LabelGameObject
		[SerializeField] private GameObject	listInformationPanelObj;		// メインパネル
		[SerializeField] private UITable	uiTable;						// UITable
		[SerializeField] private GameObject	bannerObj;						// バナー
		[SerializeField] private GameObject	newMonsterObj;					// 新着関連
		[SerializeField] private UILabel	fusionCampaignLabel;			// 配合キャンペーン発生中Label

		// singletonobject
		private static MonsterTopManager instance;

		// Instance
		public static MonsterTopManager Instance
		{
			// Set in Awake and never cleared here, so it refers to the most recently awakened
			// screen.
			get { return instance; }
		}

		#region Mono
		/// <summary>
		/// Awake() 
		/// </ summary>
		private void Awake()
		{
			instance = this;

			// BGMの再生
			Singleton<SoundManager>.Instance.LoadBgmData("bgm01", false, "bgm01");
			Singleton<SoundManager>.Instance.PlayBgm("bgm01", 0f, 1f);

			// リストの作成
			CreateButtonList();

			// スプライトが有効の時は矢印が表示される
			upSprite.enabled = false;
			// The arrows start hidden; OnValueChangeScrollBar sets them each frame once the list
			// is shown.
			downSprite.enabled = false;
		}

		/// <summary>
		/// Start() 
		/// </ summary>
		void Start()
		{
		}

		/// <summary>
		/// OnUpdate() 
		/// </ summary>
		private void Update()
		{
			// 端末の戻るボタンチェック
			CheckAndroidKeyTap();

			// 画面移動開始フラグの監視
			if (isMoveInEnabled && isInitializeComplete)
			{
				// The flag is cleared first, so the move-in events go out once. CreateButtonList
				// already set isInitializeComplete during Awake.
				isMoveInEnabled = false;

				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				SetUIManagerFsmEvent("DO_NEXT");
			}
			else
			{
				// ScrollBarの値が変更した時の処理
				OnValueChangeScrollBar();
				
				// 配合キャンペーン発生中Labelの更新
				OnUpdateFusionCampaignTxt();
			}
		}
		#endregion

		#region event
		/// <summary>
		/// OnInitialize() 
		/// </ summary>
		private void OnInitialize()
		{
			// 画面情報を設定する
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MENU_MONSTER;

			// モンスタートップ画面表示時にキャッシュ値をリセットしたい項目はこちらに追加する
			MonsterDataCache.getInstance().ResetMonsterTop();

		}

		/// <summary>
		/// OnShowList() 
		/// </ summary>
		private void OnShowList()
		{
			// Shows the list panel and allows taps. isShowInformationPanel also gates the arrow
			// updates in OnValueChangeScrollBar.
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
			menuUIInfo.IsDateChangeCheckEnabled = true;
			listInformationPanelObj.SetActive(true);
			this.isShowInformationPanel = true;
		}

		/// <summary>
		/// ユーザが触ったボタンごとに処理を呼びだす
		/// </summary>
		/// <param name="btnName">名前</param>
		public override void OnTapProc(ButtonName btnName)
		{
			string name = btnName.getButtonName();
			// メニュー情報
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

			Debug.Log("MonsterTop.OnTapProc() : btnName [" + name + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			// Ignored while a previous tap is being handled. Each case below clears the flag
			// before switching scenes, so a second tap cannot start another switch.
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}

			// ボタン名毎にイベント処理
			switch (name)
			{
				// タグメニューを閉じる
				case "BackSceneBtn":
					menuUIInfo.IsButtonTapEnabled = false;
					// se01
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);
					//クエストメインファイルに戻る
					if (commonDialogUIManager && commonDialogUIManager.IsDialogOpen)
					{
						// Any open dialog is closed before leaving for Home.
						commonDialogUIManager.OnCloseDialog();
					}
					SetMainRootFsmString("NextSceneName", "Home");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// チーム編成へ
				case "01_TeamEdit":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					SetMainRootFsmString("NextSceneName", "MonsterTeamEdit");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// 配合へ
				case "02_Fusion":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					// MonsterBox is entered with the main-monster selection status for fusion.
					MonsterDataCache.getInstance().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER;
					SetMainRootFsmString("NextSceneName", "MonsterBox");	// モンスターボックスへ
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// 進化へ
				case "03_Evolution":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

					// 進化関連で使用する値をリセットする
					MonsterDataCache monsterDataCache = MonsterDataCache.getInstance();
					// Clears evolution selections left from an earlier visit: ids go to -1, lists
					// to null and the material page to 0, so the box starts a fresh evolution
					// choice.
					monsterDataCache.MonsterEvolutionMainMuId = -1;
					monsterDataCache.MonsterEvolutionMaterialMonsterId = -1;
					monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic = null;
					monsterDataCache.MonsterEvolutionOwnMonsterList = null;
					monsterDataCache.MonsterEvolutionMaterialPageNo	= 0;

					monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER;
					SetMainRootFsmString("NextSceneName", "MonsterBox");	// モンスターボックスへ
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// 売却へ
				case "04_Sale":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					MonsterDataCache.getInstance().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.SALE;
					SetMainRootFsmString("NextSceneName", "MonsterBox");	// モンスターボックスへ
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// BOXへ
				case "05_Box":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					// A plain box visit uses status NONE.
					MonsterDataCache.getInstance().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.NONE;
					SetMainRootFsmString("NextSceneName", "MonsterBox");	// モンスターボックスへ
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// 進化素材一覧へ
				case "06_EvolutionGoods":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					// Evolution goods has its own scene and sets no box status.
					SetMainRootFsmString("NextSceneName", "MonsterEvolutionGoods");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// 図鑑へ
				case "07_Beastiary":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					MonsterDataCache.getInstance().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.BEASTIARY;
					SetMainRootFsmString("NextSceneName", "MonsterBox");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				default:
					// Button names not listed here go to the base class handler.
					base.OnTapProc(btnName);
					break;
			}
		}
		#endregion

		#region Private function
		/// <summary>
		/// ScrollBarの値が変更した時の処理
		/// </summary>
		private void OnValueChangeScrollBar()
		{
			// Does nothing until OnShowList sets the panel flag.
			if (isShowInformationPanel)
			{
				// An alpha below 1 is treated as the bar being hidden. Both arrows are then
				// hidden, and dragging is off when the content fits.
				if (uiScrollBar.alpha < 1f)
				{
					upSprite.enabled = false;
					downSprite.enabled = false;
					uiScrollView.disableDragIfFits = true;
				}
				else
				{
					// The value is rounded to two places, away from zero at the midpoint. For
					// example, 0.049 becomes 0.05 and shows only the down arrow, 0.5 shows both,
					// and 0.951 becomes 0.95 and shows only the up arrow.
					double value = Math.Round(uiScrollBar.value, 2, MidpointRounding.AwayFromZero);
					if (value <= 0.05){  //▲非表示　▼表示
						upSprite.enabled = false;
						downSprite.enabled = true;
					}else if (value >= 0.95){  //▲表示　▼非表示
						upSprite.enabled = true;
						downSprite.enabled = false;
					}else{  //▲表示　▼表示
						upSprite.enabled = true;
						downSprite.enabled = true;
					}

					uiScrollView.enabled = true;
					// A bar size below 1 means the content overflows the view, so dragging stays
					// on. At 1 it is turned off when the content fits.
					if (uiScrollBar.barSize < 1f)
					{
						uiScrollView.disableDragIfFits = false;
					}
					else
					{
						uiScrollView.disableDragIfFits = true;
					}

				}
			}
		}

		/// <summary>
		/// リストの作成
		/// </summary>
		private void CreateButtonList()
		{
			// 現在時間を取得する
			DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
			DateTime nowDateTime = dateTimeUtil.NowDateTime;

			// メニュー情報を取得する
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// Schedules come from MenuUIInfo. A banner is kept only if now lies within its start
			// and end dates, its weekday matches for WEEKLY schedules, and its location is
			// MONSTER.
			List<BannerSchedulePacket> bannerScheduleList = menuUIInfo.BannerScheduleList;

			// バナー表示情報を設定する
			List<BannerPacket> bannerPacketList = new List<BannerPacket>();
			foreach (BannerSchedulePacket bannerSchedule in bannerScheduleList)
			{
				SchedulePacket schedulePacket = bannerSchedule.schedulePacket;

				// 日付チェック(期間内か)
				if (nowDateTime.CompareTo(schedulePacket.startDate) < 0 ||	// 取ってくるDateTimeはDBに登録されているDateTimeそのままではない高確率で別の値になってしまっている
					nowDateTime.CompareTo(schedulePacket.endDate) > 0) 		// 検索するDateTime(現在)とスケージュール情報に含まれるstartDateとendDateの値の微妙な差自体がいつでもなくならないため
				{														// 文字列として比較した方が無難ではある
					// CompareTo returns 0 at the exact start or end, so both boundaries count as
					// inside the period.
					continue;
				}

				// 曜日指定が正しいかのチェック(曜日指定or全曜日指定)
				ScheduleTypeCode scheduleTypeCode = schedulePacket.scheduleTypeCode;
				// Schedules that are not WEEKLY pass on any day.
				if (scheduleTypeCode == ScheduleTypeCode.WEEKLY)
				{
					if (DayOfWeekUtil.GetDayOfWeekCode(nowDateTime.DayOfWeek) !=
						schedulePacket.dayOfWeekCode)
					{
						continue;
					}
				}

				// 表示位置の確認(モンスター画面のみにバナーを表示する場合、モンスター画面以外の時は
				// スルーする)
				BannerPacket bannerPacket = bannerSchedule.bannerPacket;
				DisplayLocationCode displayLocationCode = bannerPacket.displayLocationCode;
				if (displayLocationCode != DisplayLocationCode.MONSTER)
				{
					continue;
				}

				// バナー表示情報を登録する
				bannerPacketList.Add(bannerPacket);
			}

			// バナー表示情報が存在しない場合は表示しない
			Debug.Log("bannerPacketList.Count [" + bannerPacketList.Count + "]");
			// With no banner left, the banner object is hidden. Otherwise the Banner component
			// gets the filtered list.
			if (bannerPacketList.Count > 0)
			{
				bannerObj.SetActive(true);
				Banner banner = bannerObj.GetComponent<Banner>();
				banner.Initialize(bannerPacketList);
			}
			else
			{
				bannerObj.SetActive(false);
			}

			// 各メニュー配置情報の状態を更新する
			uiTable.repositionNow = true;
			// Lays out the table again after the banner was shown or hidden, then resets the
			// scroll position.
			uiTable.Reposition();
			uiScrollView.ResetPosition();

			// 新着取得
			PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
			int newMonsterTotal = playerPrefsUtil.NewMonsterMuIdList.Count;
			if (newMonsterTotal > 0)
			{
				newMonsterObj.SetActive(true);
				// 新着数更新
				UILabel totalTxt = newMonsterObj.GetComponentInChildren<UILabel>();
				// Counts above MAX_BADGE_COUNT show the fixed text "99+"; smaller counts show the
				// number itself.
				totalTxt.text = (newMonsterTotal > MenuConstants.MAX_BADGE_COUNT) ? "99+" : string.Format("{0}", newMonsterTotal);
			}
			else
			{
				newMonsterObj.SetActive(false);
			}

			// Marks the screen ready, which lets Update send the move-in events.
			isInitializeComplete = true;
		}

		/// <summary>
		/// 配合キャンペーン発生中Labelの更新
		/// </summary>
		private void OnUpdateFusionCampaignTxt()
		{
			// 現在時間を取得する
			DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
			DateTime nowDateTime = dateTimeUtil.NowDateTime;

			// メニュー情報を取得する
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// Runs every frame. Only FUSION_CAMPAIGN entries count, and only while inside their
			// dates and, for WEEKLY schedules, on the matching weekday.
			List<FusionCampaignPacket> fusionCampaignList = menuUIInfo.FusionCampaignList;

			// 表示テキストを設定する
			string showText = string.Empty;
			foreach (FusionCampaignPacket fusionCampaign in fusionCampaignList)
			{
				CampaignPacket campaignPacket = fusionCampaign.campaignPacket;
				SchedulePacket schedulePacket = campaignPacket.schedulePacket;

				// キャンペーンタイプチェック
				CampaignTypeCode campaignTypeCode = campaignPacket.campaignTypeCode;
				if (campaignTypeCode != CampaignTypeCode.FUSION_CAMPAIGN)
				{
					continue;
				}

				// 日付チェック(期間内か)
				if (nowDateTime.CompareTo(schedulePacket.startDate) < 0 ||	// 取ってくるDateTimeはDBに登録されているDateTimeそのままではない高確率で別の値になってしまっている
					nowDateTime.CompareTo(schedulePacket.endDate) > 0) 		// 検索するDateTime(現在)とスケージュール情報に含まれるstartDateとendDateの値の微妙な差自体がいつでもなくならないため
				{														// 文字列として比較した方が無難ではある
					continue;
				}

				// 曜日指定が正しいかのチェック(曜日指定or全曜日指定)
				ScheduleTypeCode scheduleTypeCode = schedulePacket.scheduleTypeCode;
				if (scheduleTypeCode == ScheduleTypeCode.WEEKLY)
				{
					if (DayOfWeekUtil.GetDayOfWeekCode(nowDateTime.DayOfWeek) !=
						schedulePacket.dayOfWeekCode)
					{
						continue;
					}
				}

				// Each match overwrites the text, so the last matching campaign in list order
				// wins. With no match, the label is set to an empty string.
				showText = campaignPacket.showText;

				// 複数存在した場合は最後に見つかったものを適応
			}

			// 配合キャンペーン発生中Labelの更新
			fusionCampaignLabel.text = showText;
		}

		#endregion
	}
}
