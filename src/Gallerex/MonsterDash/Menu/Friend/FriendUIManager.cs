/*
 * Drives the friend menu screen. Awake registers the static instance, starts the BGM, points the
 * shared dialog manager at this GameObject and builds the banner and badge state from MenuUIInfo.
 * That build ends by raising isInitializeComplete. Update waits for that flag and isMoveInEnabled,
 * then relays out the table, resets the scroll view and sends the move-in and next FSM events
 * once. On other frames it refreshes the up/down scroll arrows, but only after OnShowList has
 * shown the list panel. Taps go through OnTapProc, which sets NextSceneName on the main root FSM
 * and sends DO_SCENE_SWITCH.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Friend
{
    /// <summary>
    /// フレンド画面UIマネージャー
    /// </summary>
    public class FriendUIManager : BaseUIManager
    {
        /// <summary>ＵＩスクロールバー</summary>
        [SerializeField]
        private UIScrollBar uiScrollBar;

        /// <summary>ＵＩスクロールビュー</summary>
        [SerializeField]
        private UIScrollView uiScrollView;
        
        /// <summary>上方向スクロールスプライト</summary>
        [SerializeField]
        private UISprite upSprite;
        
        /// <summary>下方向スクロールスプライト</summary>
        [SerializeField]
        private UISprite downSprite;

        /// <summary>リスト情報Panelオブジェクト</summary>
        [SerializeField]
        private GameObject listInformationPanelObj;
        
        /// <summary>Tableオブジェクト</summary>
        [SerializeField]
        private UITable uiTable;
        
        /// <summary>バナーオブジェクト</summary>
        [SerializeField]
        private GameObject bannerObj;

        /// <summary>新着フレンドバッヂオブジェクト</summary>      
        [SerializeField]
        private GameObject newFriendBadgeObj;
        
        /// <summary>フレンドリクエストバッヂオブジェクト</summary>      
        [SerializeField]
        private GameObject friendRequestBadgeObj;
        
        /// <summary>招待フレンドバッヂオブジェクト</summary>      
        [SerializeField]
        private GameObject invitedFriendBadgeObj;
        
        /// <summary>メニューUIマネージャー</summary>
        private MenuUIManager menuUIManager;

        /// <summary>フレンド画面UIマネージャー【静的】</summary>
        private static FriendUIManager instance;

        /// <summary>フレンド画面UIマネージャー【静的プロパティプロパティ】</summary>
        public static FriendUIManager Instance
        {
            // Returns null until some instance's Awake has run; a later Awake overwrites it with
            // the newer instance.
            get { return instance; }
        }
        
        // ---------------------------------------------------------------------------
        // Method Section
        // ---------------------------------------------------------------------------
        // -------------------------------------
        // シーン参照
        // -------------------------------------
        /// <summary>起動時処理</summary>
        void Awake()
        {
            // singletonize
            instance = this;
            
            // MenuUIManager取得
            menuUIManager = MenuUIManager.Instance;
            
            // BGMの読み込み
            Singleton<SoundManager>.Instance.LoadBgmData("bgm01", false, "bgm01");
            // BGMの再生
            Singleton<SoundManager>.Instance.PlayBgm("bgm01", 0f, 1f);

            // The shared dialog manager gets this screen's GameObject as NotifyObj, replacing
            // whatever object it held before.
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            commonDialogUIManager.NotifyObj = this.gameObject;

            // Badges and banner are built here at load from the current MenuUIInfo data; this call
            // also sets isInitializeComplete, which Update waits for.
            CreateButtonInfo();
        }
        
        // -------------------------------------
        // Unityメッソード
        // -------------------------------------
        /// <summary>Unityメソッド：初期更新処理</summary>
        private void Start()
        {
        }

        /// <summary>Unityメソッド：毎フレーム処理</summary>
        private void Update()
        {
            // AndroidのKeyTapチェック
            CheckAndroidKeyTap();

            // Clearing isMoveInEnabled makes the relayout and both FSM events run once per
            // move-in; on that frame the scroll-bar check is skipped.
            if (isMoveInEnabled && isInitializeComplete)
            {
                isMoveInEnabled = false;

                // Table、ScrollViewのリロード
                uiTable.repositionNow = true;
                // The table is laid out before ResetPosition so the scroll view resets against the
                // final content bounds.
                uiTable.Reposition();
                uiScrollView.ResetPosition();

                // MainRoot：FSM送信
                this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");

                // UIManager：FSM送信
                this.SetUIManagerFsmEvent("DO_NEXT");
            }
            else
            {
                // ScrollBar値変更チェック
                this.OnValueChangeScrollBar();
            }
        }
        
        /// <summary>初期化処理</summary>
        private void OnInitialize()
        {
            // Marks the shared MenuUIInfo as now being on the friend menu scene.
            MenuUIInfo info = MenuUIInfo.getInstance();
            info.NowScene = SceneNameDefine.SCENE.MENU_FRIEND;
        }
        
        private void OnShowList()
        {
            // Tapping and the date-change check are turned on only here, after the list is ready
            // to show.
            MenuUIInfo info = MenuUIInfo.getInstance();

            // ボタンタップを有効化
            info.IsButtonTapEnabled = true;

            // 日付を跨いだら画面更新するかのチェックを有効化
            info.IsDateChangeCheckEnabled = true;
            
            // リスト情報Panelアクティブ化
            listInformationPanelObj.SetActive(true);
            // OnValueChangeScrollBar does nothing until this flag is set, so the arrows keep their
            // prior state before the list is shown.
            isShowInformationPanel = true;
        }

        /// <summary>ボタンタップ時の共通処理</summary>
        public override void OnTapProc(ButtonName btnName)
        {
            string buttonName = btnName.getButtonName();
            Debug.Log("Friend.OnTapProc() : btnName [" + buttonName + "]");

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Each scene-switch case clears IsButtonTapEnabled at once, so further taps during the
            // transition are dropped until OnShowList enables them again.
            if(!menuUIInfo.IsButtonTapEnabled)
            {
                // ステートが遷移完了するまでキー操作を行わせない
                return;
            }

            switch (buttonName)
            {
            // [戻る]ボタン
            case "BackSceneBtn":
                // An open common dialog is closed before the switch to "Home" is requested.
                menuUIInfo.IsButtonTapEnabled = false;

                // SE再生
                Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);

                // ダイアログOpen中の場合Close
                if (commonDialogUIManager && commonDialogUIManager.IsDialogOpen)
                {
                    commonDialogUIManager.OnCloseDialog();
                }

                // The target name is written to the FSM before DO_SCENE_SWITCH is sent, so the
                // switch reads the chosen scene; every switch case follows this order.
                this.SetMainRootFsmString("NextSceneName", "Home");
                this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // [フレンドリスト]ボタン
            case "FriendListBtn":
                Debug.Log("Button::::FRIEND_LIST");
                menuUIInfo.IsButtonTapEnabled = false;

                // SE再生
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                // スクロールバーの位置を上に戻す
                menuUIInfo.ScrollBarValue = 0;

                this.SetMainRootFsmString("NextSceneName", "FriendList");
                this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // [フレンド検索]ボタン
            case "FriendSearchBtn":
                Debug.Log("Button::::FRIEND_SEARCH");
                menuUIInfo.IsButtonTapEnabled = false;

                // SE再生
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                this.SetMainRootFsmString("NextSceneName", "FriendSearch");
                this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // [フレンドリクエスト]ボタン
            case "FriendRequestListBtn":
                Debug.Log("Button::::FRIEND_REQUEST_LIST");
                menuUIInfo.IsButtonTapEnabled = false;

                // SE再生
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                this.SetMainRootFsmString("NextSceneName", "FriendRequestList");
                this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // [フレンド招待]ボタン
            case "FriendInviewBtn":
                // Matching is by exact string, so the case label must equal what getButtonName
                // returns for the invite button.
                Debug.Log("Button::::FRIEND_INVITE");
                menuUIInfo.IsButtonTapEnabled = false;

                // SE再生
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                this.SetMainRootFsmString("NextSceneName", "FriendInvite");
                this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // [バナー]
            case "Banner":
                // Banner taps only log; IsButtonTapEnabled stays as it is.
                Debug.Log("Button::::BANNER");
                break;

            // Names not handled here go to the base class handler.
            default:
                base.OnTapProc(btnName);
                break;
            }
        }
        
        /// <summary>ScrollBar値変更チェック</summary>
        private void OnValueChangeScrollBar()
        {
            // The arrow and drag state is updated every frame once the panel is shown, not only
            // when the value changes.
            if (isShowInformationPanel)
            {
                // スクロールバーの不透明度の初期値は0（仕様）
                if (uiScrollBar.alpha < 1)
                {
                    // While the bar's alpha is below 1, both arrows are hidden and dragging is
                    // disabled when the content fits.
                    upSprite.enabled = false;
                    downSprite.enabled = false;
                    uiScrollView.disableDragIfFits = true;
                }
                else
                {
                    // スクロールバーの値は0（上端）〜1（下端）となるので、小数第3位で四捨五入し小数第2位までにする
                    var value = Math.Round((double)uiScrollBar.value, 2, MidpointRounding.AwayFromZero);

                    // Example: a raw value of 0.047 rounds to 0.05, which counts as top, so only
                    // the down arrow shows. A value of 0.953 rounds to 0.95, so only the up arrow
                    // shows. A value of 0.5 shows both.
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

                    // スクロールの必要がある場合はスクロールを可能に
                    if (uiScrollBar.barSize < 1)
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
        /// Builds the banner list, the three badges and the friend notice flag from MenuUIInfo and
        /// saved prefs, then hides the list panel and marks initialization complete.
        /// </summary>
        private void CreateButtonInfo()
        {
            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            DateTime nowDateTime = dateTimeUtil.NowDateTime;
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            var bannerScheduleList = menuUIInfo.BannerScheduleList;
            var bannerPacketList = new List<BannerPacket>();

            foreach (var bannerSchedulePacket in bannerScheduleList)
            {
                var schedulePacket = bannerSchedulePacket.schedulePacket;

                // スケジュールに沿っていない場合はスルー
                if (nowDateTime.CompareTo(schedulePacket.startDate) < 0 || nowDateTime.CompareTo(schedulePacket.endDate) > 0)
                {
                    continue;
                }

                // 表示可能な曜日ではない場合はスルー
                if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY && DayOfWeekUtil.GetDayOfWeekCode(nowDateTime.DayOfWeek) != schedulePacket.dayOfWeekCode)
                {
                    continue;
                }

                var bannerPacket = bannerSchedulePacket.bannerPacket;

                // メニュー画面フレンド以外はスルー
                if (bannerPacket.displayLocationCode != DisplayLocationCode.FRIEND)
                {
                    continue;
                }

                bannerPacketList.Add(bannerPacket);
            }

            Debug.Log("bannerPacketList.Count [" + bannerPacketList.Count + "]");
            // The banner object is shown and initialized only when at least one banner passes all
            // filters; otherwise it is hidden.
            if (bannerPacketList.Count > 0)
            {
                bannerObj.SetActive(true);
                var banner = bannerObj.GetComponent<Banner>();

                banner.Initialize(bannerPacketList);
            }
            else
            {
                bannerObj.SetActive(false);
            }

            var playerFriend = menuUIInfo.PlayerFriend;

            // 保存済みのフレンドIDと自身のフレンドを比較し、新規に追加された数を取得する。
            int newFriendNum = 0;

            // プレイヤーのフレンド一覧
            var friendList = playerFriend.friendList;

            PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();

            //　リストを所持して保存するのではなく、フレンドIDを保存して比較するので、Listを取得する。
            List<int> friendIdList = playerPrefsUtil.FriendIdList;

            // 読み込んだフレンドが、プレイヤーがフレンドIDを保存していないフレンドIDだったら、数をカウントする。
            foreach (var friend in friendList)
            {
                if (!friendIdList.Contains(friend.playerId))
                {
                    ++newFriendNum;
                }
            }

            // 通知OFF
            menuUIManager.IsFriendNotice = false;

            // 新着フレンド
            if (newFriendNum > 0)
            {
                newFriendBadgeObj.SetActive(true);
                newFriendBadgeObj.GetComponentInChildren<UILabel>().text = string.Format("{0}", newFriendNum);

                // 通知ON
                menuUIManager.IsFriendNotice = true;
            }
            else
            {
                newFriendBadgeObj.SetActive(false);
            }

            // プレイヤーのフレンドリクエストリスト
            var friendRequestList = playerFriend.friendRequestList;

            // The request badge shows the raw count of pending requests and is hidden when there
            // are none.
            if (friendRequestList.Count > 0)
            {
                friendRequestBadgeObj.SetActive(true);
                friendRequestBadgeObj.GetComponentInChildren<UILabel>().text = string.Format("{0}", friendRequestList.Count);

                // 通知ON
                menuUIManager.IsFriendNotice = true;
            }
            else
            {
                friendRequestBadgeObj.SetActive(false);
            }

            // 招待状況
            var inviteNum = menuUIInfo.InviteNum;
            // The invite badge is always shown, even at zero, as the count followed by the
            // localized person unit.
            invitedFriendBadgeObj.SetActive(true);
            invitedFriendBadgeObj.GetComponentInChildren<UILabel>().text =
                string.Format("{0}", inviteNum) + ExLocalization.Get("Common_Unit_Person");

            // リスト情報Panel非アクティブ化
            listInformationPanelObj.SetActive(false);

            // 初期化完了
            isInitializeComplete = true;
        }
    }
}
