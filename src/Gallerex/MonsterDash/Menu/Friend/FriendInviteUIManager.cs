/*
 * Runs the invite screen. Once initialization and move-in are done, it shows the list panel, then
 * sends invite text to the share target whose button is tapped. Each text is a localized template
 * with the player's id and the invite URL filled in. On every frame where the move-in does not
 * fire, Update also keeps the up and down scroll arrows and the drag setting in step with the
 * scroll bar.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.SNS;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.Sdk.Purchase;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Friend
{
		/**
		 *	@brief	マイフレンド(友達を誘う)画面UI管理Script
		 *	@note
		 */
		public class FriendInviteUIManager : BaseUIManager
		{
				[SerializeField]
				private UIScrollBar uiScrollBar;
				[SerializeField]
				private UIScrollView uiScrollView;
				[SerializeField]
				private UISprite upSprite;
				[SerializeField]
				private UISprite downSprite;

				[SerializeField]
				private GameObject listInformationPanelObj;			//	友達を誘うパネルオブジェクト

				/// <summary>
				/// Awake hides the list panel and both arrows. OnShowList reveals the panel and
				/// turns on the arrow logic.
				/// </summary>
				void Awake()
				{
						CreateButtonInfo();
						upSprite.enabled = false;
						downSprite.enabled = false;
				}

				// Use this for initialization
				void Start ()
				{
				}
	
				// Update is called once per frame
				void Update ()
				{
						CheckAndroidKeyTap();

						if(true == isMoveInEnabled && true == isInitializeComplete)
						{
								isMoveInEnabled = false;
								this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
								this.SetUIManagerFsmEvent("DO_NEXT");
						}
						else
						{
								OnValueChangeScrollBar();
						}
				}

				void OnInitialize()
				{
						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
						menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_FRIEND_INVITE;
				}

				void OnShowList()
				{
						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
						menuUIInfo.IsButtonTapEnabled = true;
						menuUIInfo.IsDateChangeCheckEnabled = true;

						this.listInformationPanelObj.SetActive(true);

						// Until this is set, OnValueChangeScrollBar does nothing, so the arrows
						// stay hidden as Awake left them.
						isShowInformationPanel = true;
				}


				void OnShowDialog()
				{

				}
				public override void OnTapProc(ButtonName btnName)
				{
						string action = btnName.getButtonName();
						MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
	
						Debug.Log("FriendInvite.OnTapProc() : btnName [" + action + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

						//	ボタンタップ不可時は実行しない
						if(false == menuUIInfo.IsButtonTapEnabled)
						{
								return;
						}

						// The URL packet and the player id are read before the switch, so they are
						// fetched even for the back button.
						UrlPacket          up = menuUIInfo.URL;
						PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
						string    playeridStr = playerPrefsUtil.PlayerIdStr;

						switch(action)
						{
							case "BackSceneBtn":
								//	ボタンタップ中は無効にする
								menuUIInfo.IsButtonTapEnabled = false;
								Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
								SetMainRootFsmString("NextSceneName", "FriendTop");
								SetMainRootFsmEvent("DO_SCENE_SWITCH");
								break;
							case "FriendInviteLineBtn":
									// text is declared in this case but used by the later cases
									// too, since the whole switch body is one scope. [InviteCode]
									// becomes the player id string, then [InviteURL] becomes
									// inviteUrl.
									string text = ReplaceTagText.ReplaceKey("Menu_Friend_InviteLine_Text", "[InviteCode]", playeridStr);
									text        = ReplaceTagText.ReplaceText(text, "[InviteURL]", up.inviteUrl);
									zLine.SendMessage(text);
									break;
							case "FriendInviteFaceBookBtn":
									// Unlike the other targets, this one shares officialSiteUrl
									// and sends no invite code.
									zFb.ShareURL(up.officialSiteUrl);
									break;
							case "FriendInviteTwitterBtn":
									text = ReplaceTagText.ReplaceKey("Menu_Friend_InviteTwitter_Text", "[InviteCode]", playeridStr);
									text = ReplaceTagText.ReplaceText(text, "[InviteURL]", up.inviteUrl);
									zTwitter.SendMessage(text);
									break;
							case "FriendInviteSMSBtn":
									text = ReplaceTagText.ReplaceKey("Menu_Friend_InviteSms_Text", "[InviteCode]", playeridStr);
									text = ReplaceTagText.ReplaceText(text, "[InviteURL]", up.inviteUrl);
									zSMS.SendMessage(text);
									break;
							case "FriendInviteEMailBtn":
									text = ReplaceTagText.ReplaceKey("Menu_Friend_InviteMail_Text", "[InviteCode]", playeridStr);
									text = ReplaceTagText.ReplaceText(text, "[InviteURL]", up.inviteUrl);
									zMail.SendMessage(ExLocalization.Get("Menu_Friend_InviteMail_Title"), text);
									break;
							default:
									break;
						}
				}

				///
				///スクロールバーの値の変更
				///
				void OnValueChangeScrollBar()
				{
						if(true == isShowInformationPanel)
						{
								// A scroll bar that is not fully opaque counts as hidden: both
								// arrows go off, and dragging is off when the content fits.
								if(1.0f > uiScrollBar.alpha)
								{
										this.upSprite.enabled   = false;
										this.downSprite.enabled = false;
										uiScrollView.disableDragIfFits = true;	//	ScrollBarが非表示は、ドラッグ判定しない
								}
								else
								{
										// The value is rounded to two places. 0.03 is at or below
										// 0.05, so only the down arrow shows; 0.97 is at or above
										// 0.95, so only the up arrow shows; 0.5 shows both.
										double val2 = System.Math.Round(uiScrollBar.value, 2, System.MidpointRounding.AwayFromZero);
										if(val2 <= 0.05f)
										{
												this.upSprite.enabled   = false;
												this.downSprite.enabled = true;
										}
										else if(val2 >= (1.0f - 0.05f))
										{
												this.upSprite.enabled   = true;
												this.downSprite.enabled = false;
										}
										else
										{
												this.upSprite.enabled   = true;
												this.downSprite.enabled = true;
										}
										this.uiScrollView.enabled = true;

										// barSize below 1 means the bar covers less than the whole
										// track, so dragging is allowed. At 1, dragging is turned
										// off when the content fits.
										if(1.0f > uiScrollBar.barSize)
										{
												uiScrollView.disableDragIfFits = false;	//	ScrollBarが表示は、ドラッグ判定する
										}
										else
										{
												uiScrollView.disableDragIfFits = true;	//	ScrollBarが非表示は、ドラッグ判定しない
										}
								}
						}
				}

				/// <summary>
				/// ボタン情報1、ボタン表示情報1の作成
				/// </summary>
				void CreateButtonInfo()
				{
						// isInitializeComplete is set at once, because nothing has to be built
						// here before the move-in.
						this.listInformationPanelObj.SetActive(false);

						isInitializeComplete = true;
				}
		}
}
