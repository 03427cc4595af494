/*
 * Runs the race top menu screen. Awake registers this object as the shared instance, points the
 * common and monster box overflow dialogs at it, starts the race BGM, and builds the button unlock
 * flags and the schedule-filtered banner list. Update waits for that setup before firing the
 * move-in FSM events once, then each frame refreshes the scroll arrows and checks the back key.
 * FSM callbacks choose between the overflow dialog and the normal list, and tap handlers pick a
 * race mode and switch scene. Button taps are gated by MenuUIInfo.IsButtonTapEnabled, which each
 * accepted tap clears and EnableTapButton sets again.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Common.Global.Network;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Global;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Ad;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Network;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Sheet;
using Gallerex.Coffee.Global;
using Gallerex.Coffee.Global.Dialog;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Array;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.Sdk.NguiEx;
using Sdk = Gallerex.Global.Sdk;
using System;

namespace Gallerex.MonsterDash.Menu.Race
{
	public class RaceTopUIManager : BaseUIManager
	{
	
		[SerializeField]
		private GameObject uiScrollBarObj;
		
		[SerializeField]
		private UIScrollView uiScrollView;
		
		[SerializeField]
		private UIWidget dragArea;
		
		[SerializeField]
		private UISprite upSprite;
		
		[SerializeField]
		private UISprite downSprite;
		
		[SerializeField]
		private GameObject listInformationPanelObj;
		
		[SerializeField]
		private UITable uiTable;
		
		[SerializeField]
		private GameObject bannerObj;
		
		[SerializeField]
		private UIWidget buttonArea;
		
		/// <summary>
		/// Set in Awake; MultiPlayButton reads it in its Start.
		/// </summary>
		private static RaceTopUIManager instance;
		
		private MenuUIManager menuUIManager;
		
		public static RaceTopUIManager Instance
		{
		
			get
			{
				return instance;
			}
			
		}
		
		/// <summary>
		/// These unlock flags are computed once in CreateButtonInfo from the player level. A tap on
		/// a locked mode button does nothing.
		/// </summary>
		private bool isMultiEnabled;
		
		private bool isFriendMultiEnabled;
		
		private bool isPartyEnabled;
		
		private MenuUIInfo menuUIInfo;

        // Use this for initialization
        private void Awake()
		{
		
			// Set first so other objects' Start methods can find this manager.
			instance = this;
			commonDialogUIManager = CommonDialogUIManager.Instance;
			// Common dialog notifications go to this object, and OnTapDialogProc handles their
			// buttons.
			commonDialogUIManager.NotifyObj = gameObject;
			//BGM再生
			SoundManager.Instance.LoadBgmData("bgm27", false, "bgm27");
			SoundManager.Instance.PlayBgm("bgm27");
	
			menuUIManager = MenuUIManager.Instance;

			// Must be assigned before CreateButtonInfo, which reads its banner schedules.
			menuUIInfo = MenuUIInfo.getInstance ();

			monsterBoxOverflowDialog = menuUIManager.MonsterBoxOverflowDialog;
			monsterBoxOverflowDialog.DialogParentObj = gameObject;
			// The overflow dialog starts marked closed; the back button reads this flag.
			monsterBoxOverflowDialog.isDialogOpen = false;
		
			CreateButtonInfo();

			// The arrows stay hidden until OnValueChangeScrollBar sees the information panel
			// shown.
			upSprite.enabled = false;
			downSprite.enabled = false;
			
		}

		void Start() {
			RaceEntryDataCache.GetInstance ().Init ();
		}
		
		// Update is called once per frame
		void Update()
		{
		
			// isInitializeComplete is set at the end of CreateButtonInfo, and clearing
			// isMoveInEnabled makes the move-in run only once.
			if (isMoveInEnabled && isInitializeComplete)
			{
				isMoveInEnabled = false;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				//チュートリアルの動作に合わせる
				SetUIManagerFsmEvent("DO_NEXT");
			}
			else
			{
				// Runs on every frame that does not fire the move-in.
				OnValueChangeScrollBar();
				//戻るボタン処理
				CheckAndroidKeyTap();
			}
		}
		
		//初期化完了時に呼ばれるFSM処理
		private void OnInitialize()
		{
		
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_TOP;
		}
		
		void OnShowList()
		{
			PlayerObject pInfo = PlayerObject.getInstance ();
			
			var pmonList = pInfo.PlayerMonsterList;
			//オーバーしているか
			int over = 0;
			foreach (var t_monster in pmonList) {
				// Only monsters with status SET count against the box size.
				if (MonsterStatusCode.SET == t_monster.monsterStatusCode) {
					over++;
				}
			}

			int maxBoxSize = pInfo.PlayerStatus.monsterBoxSize;
			// The check is strictly greater: 50 counted monsters with a box of 50 is not overflow.
			if((over > maxBoxSize))
			{
                //次へ
                SetUIManagerFsmEvent("DO_NEXT");
			}
			else
			{
				// The popup call receives EnableTapButton; when it returns true, taps are enabled
				// here at once.
				if (commonDialogUIManager.StartPopupImageDialog(menuUIInfo.NowScene, EnableTapButton))
				{
					EnableTapButton();
				}

				// Date change checks resume here; OnShowDialog turns them off.
				menuUIInfo.IsDateChangeCheckEnabled = true;
				
				listInformationPanelObj.SetActive(true);
				isShowInformationPanel = true;
			}
		}
		
		void OnShowDialog()
		{
		
			// Paused while the overflow dialog is up.
			menuUIInfo.IsDateChangeCheckEnabled = false;
		
			monsterBoxOverflowDialog.Initialize();
			monsterBoxOverflowDialog.gameObject.SetActive(true);
			monsterBoxOverflowDialog.OnOpenDialog();
			
		}
		
		//ボタンイベント時に呼ばれる処理
		public override void OnTapProc(ButtonName btnName)
		{
		
			string buttonName = btnName.getButtonName();
			
			Debug.Log("RaceMenu.OnTapProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			// Taps are dropped while an earlier tap is still being handled. Each accepted branch
			// clears the flag before acting, so a double tap cannot start two scene switches.
			if (!menuUIInfo.IsButtonTapEnabled)
			{
				return;
			}

			switch(buttonName)
			{
                case "BackSceneBtn":
                    {
                        menuUIInfo.IsButtonTapEnabled = false;

                        //SE再生
                        SoundManager.Instance.PlaySe("se01");

                        // The overflow dialog is closed first if open, so leaving for Home does
                        // not leave it on screen.
                        if (monsterBoxOverflowDialog)
                        {
                            if (monsterBoxOverflowDialog.isDialogOpen)
                            {
                                monsterBoxOverflowDialog.OnCloseDialog();
                            }
                        }

                        SetMainRootFsmString("NextSceneName", "Home");
                        SetMainRootFsmEvent("DO_SCENE_SWITCH");
                        break;
                    }
				case "SinglePlayBtn":
					{
						menuUIInfo.IsButtonTapEnabled = false;

						//SE再生
						SoundManager.Instance.PlaySe("se00");
						//選択したレースモードを更新
						menuUIInfo.RaceMode = MenuUIInfo.RACE_MODE.SOLO_PLAY;

						if (menuUIInfo.LastSoloRaceKind == MenuUIInfo.RACE_KIND.NORMAL_RACE)
						{
							menuUIInfo.RaceKind = MenuUIInfo.RACE_KIND.NORMAL_RACE;
						}
						else
						{
							// Restores the race kind last used in solo play.
							menuUIInfo.RaceKind = menuUIInfo.LastSoloRaceKind;
						}

						MoveStageSelect(menuUIInfo.RaceMode);
						break;
					}

				case "GlobalMultiPlayBtn":
					// When the mode is locked, the tap is ignored and IsButtonTapEnabled stays
					// true.
					if (isMultiEnabled)
					{
						menuUIInfo.IsButtonTapEnabled = false;

						//SE再生
						SoundManager.Instance.PlaySe("se00");
						//選択したレースモードを更新
						menuUIInfo.RaceMode = MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY;
						// Every multiplayer and party mode uses EVENT_RACE.
						menuUIInfo.RaceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
						MoveStageSelect (menuUIInfo.RaceMode);
					}
					break;

				case "FriendMultiPlayBtn":
					if (isFriendMultiEnabled)
					{
						menuUIInfo.IsButtonTapEnabled = false;

						//SE再生
						SoundManager.Instance.PlaySe("se00");
						//選択したレースモードを更新
						menuUIInfo.RaceMode = MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY;
						menuUIInfo.RaceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
						MoveStageSelect (menuUIInfo.RaceMode);
					}
					break;

				case "PartyPlayBtn":
					if (isPartyEnabled)
					{
						menuUIInfo.IsButtonTapEnabled = false;

						//SE再生
						SoundManager.Instance.PlaySe("se00");
						//選択したレースモードを更新
						menuUIInfo.RaceMode = MenuUIInfo.RACE_MODE.PARTY_PLAY;
						menuUIInfo.RaceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
						MoveStageSelect (menuUIInfo.RaceMode);
					}
					break;

				default:
					// Buttons not named above go to the base handler.
					base.OnTapProc(btnName);
					break;
			}
		}


		//ボタンイベント時に呼ばれる処理
		public override void OnTapDialogProc(ButtonName btnName)
		{
		
			string buttonName = btnName.getButtonName();
			
			Debug.Log("RaceTopUIManager.OnTapDialogProc() : btnName [" + buttonName + "]");

			// Dialog taps are ignored unless the common dialog reports itself open.
			if (!commonDialogUIManager.IsDialogOpen)
			{
				return;
			}

			switch(buttonName)
			{
                // OK and Cancel both just close the dialog; they differ only in the sound played.
                case "OKBtn":
                    {
                        //SE再生
                        SoundManager.Instance.PlaySe("se00");
                        commonDialogUIManager.OnCloseDialog();
                        break;
                    }
				case "CancelBtn":
				case "BackKeyBtn":
					{
						//SE再生
						SoundManager.Instance.PlaySe("se01");
						commonDialogUIManager.OnCloseDialog();
						break;
					}
				default:
					break;
			}
		}
		
		public void OnValueChangeScrollBar()
		{
		
			// Skipped until OnShowList has shown the information panel.
			if (isShowInformationPanel)
			{
				UIScrollBar uiScrollBar = uiScrollBarObj.GetComponent<UIScrollBar>();
				
				//ScrollBar非表示中。（ScrollView内の要素が数個の場合）
				if (uiScrollBar.alpha < 1f)
				{
					upSprite.enabled = false;
					downSprite.enabled = false;
					uiScrollView.disableDragIfFits = true;
				}
				else
				{
					//下にスクロールできるか
					double value = Math.Round((double)uiScrollBar.value, 2, MidpointRounding.AwayFromZero);
					
					// The value is rounded to two places first, so 0.954 becomes 0.95 and counts
					// as the bottom. Near the top only the down arrow shows, near the bottom only
					// the up arrow, and in between both.
					if (value <= 0.05f)
					{
						upSprite.enabled = false;
						downSprite.enabled = true;
					}
					else if (value >= 0.95f)
					{
						upSprite.enabled = true;
						downSprite.enabled = false;
					}
					else
					{
						upSprite.enabled = true;
						downSprite.enabled = true;
					}

					uiScrollView.enabled = true;
					
					//上下にスクロールできるか
					if (uiScrollBar.barSize < 1f)
					{
						// A barSize below 1 means the content is longer than the view, so dragging
						// is allowed.
						uiScrollView.disableDragIfFits = false;
					}
					else
					{
						uiScrollView.disableDragIfFits = true;
					}
				}
			}
		}
		
		private void CreateButtonInfo()
		{

			var masterInfo = MasterDataContainer.GetInstance ();

			// Each mode unlocks when the player level is at least its threshold from GameDesign
			// master data.
			isMultiEnabled = PlayerObject.getInstance().PlayerStatus.level >= masterInfo.GameDesign.multiUnlockLevel;

			isFriendMultiEnabled = PlayerObject.getInstance().PlayerStatus.level >= masterInfo.GameDesign.friendUnlockLevel;

			isPartyEnabled = PlayerObject.getInstance().PlayerStatus.level >= masterInfo.GameDesign.partyUnlockLevel;

            var dateTimeUtil = DateTimeUtil.Instance;

            var nowDateTime = dateTimeUtil.NowDateTime;
			//バナー回り

			var allBannerScheduleList = menuUIInfo.BannerScheduleList;
			var bannerPacketList = new List<BannerPacket>();


			foreach (var bannerScheduleData in allBannerScheduleList) {
				var schedulePacket = bannerScheduleData.schedulePacket;

				// A banner is kept only inside its inclusive date window, on the matching weekday
				// for WEEKLY schedules, and only for the RACE display location.
				if (nowDateTime.CompareTo(schedulePacket.startDate) < 0 || nowDateTime.CompareTo(schedulePacket.endDate) > 0)
				{
					continue;
				}

				if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY)
				{
                    if (DayOfWeekUtil.GetDayOfWeekCode(nowDateTime.DayOfWeek) != schedulePacket.dayOfWeekCode)
					{
						continue;
					}
				}

				var bannerPacket = bannerScheduleData.bannerPacket;

				if (bannerPacket.displayLocationCode != DisplayLocationCode.RACE)
				{
					continue;
				}

				bannerPacketList.Add(bannerPacket);
			}


			Debug.Log ("bannerPacketList.Count [" + bannerPacketList.Count + "]");

			if (bannerPacketList.Count > 0) {
				bannerObj.SetActive (true);

				var banner = bannerObj.GetComponent<Banner>();
				
				banner.Initialize (bannerPacketList);

			} else {
				bannerObj.SetActive (false);
				// With no banner, the button area's top anchor offset drops to 0 to take up the
				// banner's space.
				buttonArea.topAnchor.absolute = 0;
			}

			// The layout is rebuilt after the banner is shown or hidden, so the table and scroll
			// view match.
			uiTable.repositionNow = true;
			uiTable.Reposition();
			
			uiScrollView.ResetPosition();
			
			// Lets Update fire the move-in events.
			isInitializeComplete = true;
		}
		
		private void MoveStageSelect(MenuUIInfo.RACE_MODE raceMoce)
		{
			//ステージ選択
			//フレンド対戦、パーティー対戦はステージ選択なしなのでエントリー選択に飛ばす
			if (raceMoce == MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY || raceMoce == MenuUIInfo.RACE_MODE.PARTY_PLAY)
			{
				SetMainRootFsmString("NextSceneName", "RaceTournamentEntrySelect");
			}
			else
			{
				SetMainRootFsmString("NextSceneName", "RaceStageSelect");
			}
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		private void EnableTapButton()
		{
			// Passed as the callback that reopens taps after the popup image dialog.
			menuUIInfo.IsButtonTapEnabled = true;
		}
	}
}
