/*
 * Runs the tournament code entry screen. Digit buttons fill InputCodeLabelList one cell at a time,
 * and an accepted Participate tap joins the cell texts into a code and sets raceMatchEnterApiState
 * to Start. Update then polls a state machine (Start, Waiting, Result, Finish) against either the
 * party or the friend match-enter API manager, chosen by isParty from the menu's race mode. On a
 * result it copies the server reply into RaceEntryDataCache and switches to the helper-select
 * scene. On give-up it clears the input through OnShowList and returns to Invalid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Document;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Race.TournamentCodeInput
{
	/// <summary>
	/// レース・ディバイド画面のメニュー管理クラス
	/// </summary>
	public class RaceTournamentCodeInputUIManager : BaseUIManager
	{
		/// <summary>
		/// Holds one label per code digit, in entry order. updateInputCodeArea indexes it up to
		/// MAX_TOURNAMENT_INPUT_CODE_DIGIT minus one, so it needs at least that many labels.
		/// </summary>
		[SerializeField]													private List<UILabel> InputCodeLabelList = null;
		/// <summary>
		/// This button is enabled only while every digit cell is filled.
		/// </summary>
		[SerializeField]													private ButtonName ParticipateBtnName = null;

		/// <summary>
		/// Counts the digits entered so far, from 0 up to MAX_TOURNAMENT_INPUT_CODE_DIGIT; it is
		/// also the index of the next label to fill.
		/// </summary>
		private int inputDigit = 0;
		/// <summary>
		/// Built from the label texts when Participate is accepted, then sent to whichever API
		/// runs.
		/// </summary>
		private string friendMatchCode = string.Empty;
		/// <summary>
		/// Kept after the Result step so its fields can be copied into RaceEntryDataCache.
		/// </summary>
		private RaceFriendMatchEnterResultPacket raceFriendMatchEnterResultPacket = null;
		private RacePartyMatchEnterResultPacket racePartyMatchEnterResultPacket = null;

		/// <summary>
		/// レースマッチ生成API実行時のステータス管理
		/// </summary>
		private MenuConstants.API_STATE raceMatchEnterApiState = MenuConstants.API_STATE.Invalid;
		
		private RaceFriendMatchEnterApiManager apiManager = null;

		private RacePartyMatchEnterApiManager partyApiManager = null;

		/// <summary>
		/// Set from the menu race mode in OnShowList; it selects the party or friend branch in
		/// Update.
		/// </summary>
		private bool isParty = false;

		//========================================================================
		// 標準メソッド
		//------------------------------------------------------------------------
		void Awake()
		{
			// ボタン情報生成
			CreateButtonInfo();
		}

		void Start()
		{

		}

		void Update()
		{
			// Both branches step through the same states. The party API receives the typed code
			// together with MATCH_CODE, and its reply supplies the match code that is cached. The
			// friend API receives only the typed code, and that typed code is cached.
			if (isParty)
			{
				switch (raceMatchEnterApiState)
				{
				case MenuConstants.API_STATE.Start:
					//========================================
					// マッチ生成APIに入ってなかったら入る。
					//----------------------------------------
					{
						partyApiManager = RacePartyMatchEnterApiManager.Instance;
						// The state moves to Waiting right after StartApi, so the API is called
						// once for each pass through Start.
						partyApiManager.StartApi(this.gameObject, PartyMatchOpenTypeCode.MATCH_CODE, -1, friendMatchCode);
						
						// APIマネージャに投げてたら自体を待機状態にする。
						raceMatchEnterApiState	= MenuConstants.API_STATE.Waiting;
					}
					break;
				// Once the call completes, an error or maintenance result leaves the state at
				// Waiting, while a result packet moves it to Result. While incomplete, give-up
				// clears the input and returns to Invalid, and retry re-enters Start to call the
				// API again.
				case MenuConstants.API_STATE.Waiting:
					//========================================
					// リザルトフラグ確認。
					//----------------------------------------
					if (partyApiManager.IsApiComplete())
					{
						//----------------------------------------
						// 全快通信でエラー確認。
						//----------------------------------------
						if (partyApiManager.IsApiError() || partyApiManager.IsApiMaintenance()) { }

						//========================================
						// リザルト取っていたら次の処理へ。
						//----------------------------------------
						else if (partyApiManager.GetRacePartyMatchEnterResultPacket() != null)
						{
							raceMatchEnterApiState	= MenuConstants.API_STATE.Result;
						}
					}
					else if (partyApiManager.GiveUp)
					{
						//========================================
						// 歯車を消して、ボタンを入力可能に。
						//----------------------------------------
						OnShowList();
						// GiveUp is reset so a later Waiting does not act on a stale flag.
						partyApiManager.GiveUp		= false;
						raceMatchEnterApiState		= MenuConstants.API_STATE.Invalid;
					}
					else if (partyApiManager.Retry)
					{
						//========================================
						// マッチ生成APIに入るフラグをたてる。
						//----------------------------------------
						raceMatchEnterApiState	= MenuConstants.API_STATE.Start;
					}

					break;
				case MenuConstants.API_STATE.Result:
					//========================================
					// 取得したパーティーマッチを保持する。
					//----------------------------------------
					racePartyMatchEnterResultPacket = partyApiManager.GetRacePartyMatchEnterResultPacket();
					
					//========================================
					// racePartyMatchEnterResultPacketにあるステージIDをRaceEntryDataCacheに設定する。
					//----------------------------------------
					{
						RaceEntryDataCache instance     = RaceEntryDataCache.GetInstance();
						
						instance.matchingServerUrl		= this.racePartyMatchEnterResultPacket.hostname;
						// The code cached here is the server's partyMatchCode, not the typed one.
						instance.friendMatchCode        = this.racePartyMatchEnterResultPacket.partyMatchCode;
						instance.raceSeriesId			= this.racePartyMatchEnterResultPacket.raceSeriesId;
						instance.expire					= this.racePartyMatchEnterResultPacket.expire;
						instance.stageId			    = this.racePartyMatchEnterResultPacket.stageId;
						instance.keepaliveInterval		= this.racePartyMatchEnterResultPacket.keepaliveInterval;
						instance.keepaliveTimeoutPeriod = this.racePartyMatchEnterResultPacket.keepaliveTimeoutPeriod;
						// The receive time is stored as DateTime.Now ticks, which are local time
						// in 100-nanosecond units.
						instance.receiveDatetimeRaceMatchEnterResult = System.DateTime.Now.Ticks;
						instance.actionSkillTimeoutPeriod				= this.racePartyMatchEnterResultPacket.actionSkillTimeoutPeriod;
					}

					// シーン繊維後に、ヘルパーボタンを選択中にチェックスルーをするか、しないかを判断するフラグを設定。
					MenuUIInfo.getInstance().IsFromCodeInputToHelperSelect = true;
					
					//----------------------------------------
					// ヘルパー選択シーンに飛ばす。
					//----------------------------------------
					this.SetMainRootFsmString("NextSceneName", "RaceHelperSelect");
					// NextSceneName is written before the event that requests the scene switch.
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
					
					// Finish makes later frames do nothing, so the scene switch is requested only
					// once.
					raceMatchEnterApiState	= MenuConstants.API_STATE.Finish;
					break;
				case MenuConstants.API_STATE.Finish:
					//========================================
					// なにもない。
					//----------------------------------------
					break;
				default:
				break;
			}
			}
			// 通常
			else
			{
				switch (raceMatchEnterApiState)
				{
					case MenuConstants.API_STATE.Start:
						//========================================
						// マッチ生成APIに入ってなかったら入る。
						//----------------------------------------
						{
							apiManager = RaceFriendMatchEnterApiManager.Instance;
							// The friend API takes only the typed code.
							apiManager.StartApi(this.gameObject, friendMatchCode);
							
							// APIマネージャに投げてたら自体を待機状態にする。
							raceMatchEnterApiState	= MenuConstants.API_STATE.Waiting;
							
							break;						
						}
					// Same handling as the party Waiting case, using the friend API manager.
					case MenuConstants.API_STATE.Waiting:
						//========================================
						// リザルトフラグ確認。
						//----------------------------------------
						if (apiManager.IsApiComplete())
						{
							//----------------------------------------
							// 全快通信でエラー確認。
							//----------------------------------------
							if (apiManager.IsApiError() || apiManager.IsApiMaintenance()) { }
							
							//========================================
							// リザルト取っていたら次の処理へ。
							//----------------------------------------
							else if (apiManager.GetRaceFriendMatchEnterResultPacket() != null)
							{
								raceMatchEnterApiState	= MenuConstants.API_STATE.Result;
							}
						}
						else if (apiManager.GiveUp)
						{
							//========================================
							// 歯車を消して、ボタンを入力可能に。
							//----------------------------------------
							OnShowList();
							apiManager.GiveUp		= false;
							raceMatchEnterApiState	= MenuConstants.API_STATE.Invalid;	
						}
						else if (apiManager.Retry)
						{
							//========================================
							// マッチ生成APIに入るフラグをたてる。
							//----------------------------------------
							raceMatchEnterApiState	= MenuConstants.API_STATE.Start;
						}
						
						break;
					case MenuConstants.API_STATE.Result:
						//========================================
						// 取得したフレンズマッチリザルトパケットを保持する。
						//----------------------------------------
						raceFriendMatchEnterResultPacket	= apiManager.GetRaceFriendMatchEnterResultPacket();
						
						//========================================
						// RaceFriendMatchEnterResultPacketにあるステージIDをRaceEntryDataCacheに設定する。
						//----------------------------------------
						{
							// Friend replies also carry first-match reward data, and the code
							// cached is the one typed on this screen.
							RaceEntryDataCache instance     = RaceEntryDataCache.GetInstance();
							instance.stageId			    = this.raceFriendMatchEnterResultPacket.stageId;
							instance.raceSeriesId			= this.raceFriendMatchEnterResultPacket.raceSeriesId;
							instance.expire					= this.raceFriendMatchEnterResultPacket.expire;
							instance.friendMatchCode        = this.friendMatchCode;
							instance.matchingServerUrl		= this.raceFriendMatchEnterResultPacket.hostname;
							instance.receiveDatetimeRaceMatchEnterResult = System.DateTime.Now.Ticks;
							instance.keepaliveInterval		= this.raceFriendMatchEnterResultPacket.keepaliveInterval;
					  		instance.keepaliveTimeoutPeriod = this.raceFriendMatchEnterResultPacket.keepaliveTimeoutPeriod;
							instance.firstMatchReward			= this.raceFriendMatchEnterResultPacket.firstMatchReward;
							instance.firstMatchRewardPlayerIdList = 
								this.raceFriendMatchEnterResultPacket.firstMatchRewardPlayerIdList;
							instance.actionSkillTimeoutPeriod				= this.raceFriendMatchEnterResultPacket.actionSkillTimeoutPeriod;
						}
						
						// シーン繊維後に、ヘルパーボタンを選択中にチェックスルーをするか、しないかを判断するフラグを設定。
						MenuUIInfo.getInstance().IsFromCodeInputToHelperSelect = true;
						
						//----------------------------------------
						// ヘルパー選択シーンに飛ばす。
						//----------------------------------------
						this.SetMainRootFsmString("NextSceneName", "RaceHelperSelect");
						this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
						
						raceMatchEnterApiState	= MenuConstants.API_STATE.Finish;
						break;
					case MenuConstants.API_STATE.Finish:
						//========================================
						// なにもない。
						//----------------------------------------
						break;
					default:
						break;
				}
			}

			//========================================
			// アンドロイドのキータップチェック。
			//----------------------------------------
			CheckAndroidKeyTap();

			//========================================
			// 繊維プロシージャを実行していいフラグがたっていて、初期化が完了していたら。
			//----------------------------------------
			if (this.isMoveInEnabled && this.isInitializeComplete)
			{
				//========================================
				// 繊維実行フラグをFalseに。		
				//----------------------------------------
				this.isMoveInEnabled			= false;
				//========================================
				// ルートFSMに。MoveInFSMメソッド作ってないから飛ばすだけ。
				//----------------------------------------
				this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				// After the root move-in event, this manager's own FSM is advanced too. Clearing
				// isMoveInEnabled above keeps this to a single frame.
				this.SetUIManagerFsmEvent("DO_NEXT");
			}
		}
		
		//========================================================================
		// 独自メソッド
		//------------------------------------------------------------------------
		/// <summary>
		/// ステート：OnEnter。
		/// </summary>
		void OnInitialize()
		{
			//========================================
			// 現在のシーン名を入れる。
			//----------------------------------------
			MenuUIInfo menuUIInfo		= MenuUIInfo.getInstance();
			// Records this screen as the current scene in the shared MenuUIInfo.
			menuUIInfo.NowScene			= SceneNameDefine.SCENE.MAIN_RACE_TOURNAMENT_CODE_INPUT;
		}

		/// <summary>
		/// ステート：OnEnter。
		/// </summary>
		void OnShowList()
		{
			// 文字入力をクリアする
			clearInputCode();
			
			// OnShowList also runs on API give-up, so it both resets the entry and re-enables the
			// taps that an accepted Participate locked.
			MenuUIInfo menuUIInfo		= MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled	= true;		// ボタンタップ許可
			menuUIInfo.IsDateChangeCheckEnabled		= true;		// 日付変更チェック許可
			// isParty is refreshed only here, so the race mode at show time decides which API
			// Participate uses.
			isParty							= menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.PARTY_PLAY;

			apiManager = RaceFriendMatchEnterApiManager.Instance;
			partyApiManager = RacePartyMatchEnterApiManager.Instance;
		}
		
		/// <summary>
		/// ボタンのタップ処理。
		/// </summary>
		public override void OnTapProc(ButtonName btnName)
		{
			string name = btnName.getButtonName();
			
			//========================================
			// ボタンタップ許可フラグ取得。
			//----------------------------------------
			MenuUIInfo menuUIInfo	= MenuUIInfo.getInstance();
			Debug.Log("RaceTournamentCodeInput.OnTapProc() : btnName [" + name + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			// Taps are ignored while locked, e.g. after Back or an accepted Participate.
			if (!menuUIInfo.IsButtonTapEnabled) { return; }
			
			switch(name)
			{
				// Both back buttons lock further taps and return to the tournament entry select
				// scene.
				case "BackBtn":
				case "BackSceneBtn":
				{
					menuUIInfo.IsButtonTapEnabled= false;
					// SE．エントリーセットのキャンセルは se01 に修正
					SoundManager.Instance.PlaySe("se01", false, 1, null);
					this.SetMainRootFsmString("NextSceneName", "RaceTournamentEntrySelect");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
					break;
				}
				case "OneBtn":
				{
					// Each digit button passes its own digit; e.g. FourBtn writes 4 into the next
					// empty cell.
					updateInputCodeArea(1);
					break;
				}
				case "TwoBtn":
				{
					updateInputCodeArea(2);
					break;
				}
				case "ThreeBtn":
				{
					updateInputCodeArea(3);
					break;
				}
				case "FourBtn":
				{
					updateInputCodeArea(4);
					break;
				}
				case "FiveBtn":
				{
					updateInputCodeArea(5);
					break;
				}
				case "SixBtn":
				{
					updateInputCodeArea(6);
					break;
				}
				case "SevenBtn":
				{
					updateInputCodeArea(7);
					break;
				}
				case "EightBtn":
				{
					updateInputCodeArea(8);
					break;
				}
				case "NineBtn":
				{
					updateInputCodeArea(9);
					break;
				}
				case "ZeroBtn":
				{
					updateInputCodeArea(0);
					break;
				}
				case "ClearBtn":
				{
					SoundManager.Instance.PlaySe("se03", false, 1, null);
					// Clearing also disables Participate and resets the count to 0.
					clearInputCode();
					break;
				}
				case "ParticipateBtn":
				{
					// Only a full code proceeds. With fewer digits, the tap only plays a sound and
					// the state is left unchanged.
					if (inputDigit == MenuConstants.MAX_TOURNAMENT_INPUT_CODE_DIGIT)
					{
						menuUIInfo.IsButtonTapEnabled	= false; // SE再生が絡むので処理Lock
						SoundManager.Instance.PlaySe("se00", false, 1, null);
						// The code is rebuilt from the label texts in list order; e.g. with a
						// six-digit limit and taps 1, 2, 3, 4, 5, 6, it becomes "123456".
						this.friendMatchCode = string.Empty;
						foreach (var cell in InputCodeLabelList)
						{
							this.friendMatchCode += cell.text;
						}
						Debug.Log("inputCode [" + this.friendMatchCode + "]");
						// Update picks this up on its next frame and calls the API.
						raceMatchEnterApiState		= MenuConstants.API_STATE.Start;

					}
					else
					{
						SoundManager.Instance.PlaySe("se04", false, 1, null);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// ボタン情報を生成する。
		/// </summary>
        private void CreateButtonInfo()
		{
			// No buttons are built here. It only marks initialization complete so that the move-in
			// step in Update can run.
			this.isInitializeComplete	= true;
		}

		// 文字入力をクリアする
		private void clearInputCode()
		{
			// Every cell is reset to "-" and the count to 0, so the next digit goes into the first
			// cell.
			foreach (var cell in InputCodeLabelList)
			{
				cell.text               = "-";
			}
			this.inputDigit			    = 0;
			ParticipateBtnName.SetState(ButtonName.BUTTON_STATE.DISABLE);
		}

		// 入力コードへの文字入力
		private void updateInputCodeArea(int inputNumber)
		{
			Debug.Log("inputDigit [" + inputDigit + "]");
			SoundManager.Instance.PlaySe("se03", false, 1, null);
			// Digits beyond the limit are dropped, but the sound still plays.
			if (this.inputDigit < MenuConstants.MAX_TOURNAMENT_INPUT_CODE_DIGIT)
			{
				// For example, with two digits already entered, input 7 writes "7" into the third
				// label and the count becomes 3.
				InputCodeLabelList[this.inputDigit].text = string.Format("{0}", inputNumber);
				++this.inputDigit;
			}

			// The enabled state of Participate follows the count after every digit tap.
			if (this.inputDigit == MenuConstants.MAX_TOURNAMENT_INPUT_CODE_DIGIT)
			{
				ParticipateBtnName.SetState(ButtonName.BUTTON_STATE.ENABLE);
			}
			else
			{
				ParticipateBtnName.SetState(ButtonName.BUTTON_STATE.DISABLE);
			}
		}
	}
}
