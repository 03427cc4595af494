/*
 * Drives the gacha selection menu. On Awake it builds one panel for each gacha schedule whose date
 * window contains the current time, in the order premium, normal, then event. The panels are
 * numbered as consecutive pages of a paged view, and the page to open is chosen from a challenge
 * mission, a banner or the last selected gacha. Update handles the back key, fires the move-in
 * events once the panels exist, and keeps the left and right page arrows in step with the current
 * page. Taps on a panel's single or multi button write the chosen gacha, kind and pull count into
 * the shared MenuUIInfo, then switch to the GachaConfirm scene. Button taps are gated by
 * MenuUIInfo.IsButtonTapEnabled, which is cleared before each scene switch and while the detail
 * WebView is open; the monster box overflow dialog routes its answer to the shop or the monster
 * box.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Gacha
{
    /// <summary>
    /// ガシャに関する処理
    /// </summary>
    public class GachaUIManager : BaseUIManager
    {
        /// <summary>
        /// ガシャパネルのプレハブ（イベント）
        /// </summary>
        [SerializeField]
        private Object eventGachaPref;

        /// <summary>
        /// ガシャパネルのプレハブ（プレミアム）
        /// </summary>
        [SerializeField]
        private Object premiumGachaPref;

        /// <summary>
        /// ガシャパネルのプレハブ（ノーマル）
        /// </summary>
        [SerializeField]
        private Object normalGachaPref;

        /// <summary>
        /// ガシャパネルのプレハブが生成されるオブジェクトの親
        /// </summary>
        [SerializeField]
        private GameObject gachaPanelParent;

        /// <summary>
        /// 左ページの矢印
        /// </summary>
        [SerializeField]
        private UISprite pageLeft;

        /// <summary>
        /// 右ページの矢印
        /// </summary>
        [SerializeField]
        private UISprite pageRight;

        /// <summary>
        /// PagedView
        /// </summary>
        [SerializeField]
        private UIPagedView pagedView;

        /// <summary>
        /// ガシャP所持数を保持するラベル
        /// </summary>
        [SerializeField]
        private UILabel gachaPointLabel;

        /// <summary>
        /// メダル所持数を保持するラベル
        /// </summary>
        [SerializeField]
        private UILabel medalLabel;

        /// <summary>
        ///  選択されているガシャの情報
        /// </summary>
        public GachaInfo selectedGachaInfo;

        /// <summary>
        /// メニューUIマネージャ
        /// </summary>
        private MenuUIManager menuUIManager = null;

        /// <summary>
        /// 現在のページの数値
        /// </summary>
        private int currentPage = 0;

        /// <summary>
        /// ガシャ詳細WebViewを表示しているかどうか
        /// </summary>
        private bool isShowGachaWebView = false;

        /// <summary>
        /// 年齢
        /// </summary>
        private static Dictionary<string, int> age;

        /// <summary>
        /// 所有数超過ダイアログ(基底のmonsterBoxOverflowDialog)
        /// </summary>
        private MonsterBoxOverflowDialog dialog { get { return monsterBoxOverflowDialog; } set { monsterBoxOverflowDialog = value; } }


        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // Bgm再生
            SoundManager.Instance.LoadBgmData("bgm01", false, "bgm01");
            SoundManager.Instance.PlayBgm("bgm01", 0.0f, 1.0f);

            // Cached once here because the dialog setup, the WebView setup, OnInitialize and
            // OnShowList all read or write this manager's state.
            menuUIManager = MenuUIManager.Instance;

            // ダイアログ設定
            dialog = menuUIManager.MonsterBoxOverflowDialog;
            // The dialog property writes the base class's monsterBoxOverflowDialog field, so the
            // base class and this class work on the menu manager's one dialog instance. It gets
            // this screen's GameObject as DialogParentObj and is marked closed, so the back-key
            // and back-button checks start from a closed state.
            dialog.DialogParentObj = gameObject;
            dialog.isDialogOpen = false;

            // ボタンリスト作成
            CreateButtonList();

            // 情報パネルの初期描画処理が完了していない状態へ設定
            isShowInformationPanel = false;

            // ページ送りボタンを非表示へ設定
            pageLeft.enabled = false;
            // Both arrows stay hidden until OnShowList sets isShowInformationPanel; after that,
            // Update shows or hides them every frame.
            pageRight.enabled = false;

            // WebViewUIManager初期化
            webViewUIManager = WebViewUIManager.Instance;
            webViewUIManager.NotifyObj = gameObject;
            // The WebView is tied to the menu's root panel and its camera object starts inactive;
            // ShowGachaWebView later initializes and shows it on demand.
            webViewUIManager.UIRootPanel = menuUIManager.MenuUIRootPanel;
            webViewUIManager.CameraObj.SetActive(false);
        }

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
        }


        /// <summary>
        /// Update
        /// </summary>
        private void Update()
        {
            // The back key closes an open overflow dialog, blocks further taps and switches to
            // Home. The return skips the move-in and arrow handling for this frame.
            if (IsTapAndroidEscape())
            {
                // ダイアログが開かれている場合は閉じる
                if (dialog && dialog.isDialogOpen)
                {
                    dialog.OnCloseDialog();
                }

                // ボタンのタップを抑制
                MenuUIInfo.getInstance().IsButtonTapEnabled = false;

                // 効果音再生
                SoundManager.Instance.PlaySe("se01", false, 1.0f);

                // 画面遷移
                SetMainRootFsmString("NextSceneName", "Home");
                // As in every scene switch in this class, NextSceneName is written on the main FSM
                // before DO_SCENE_SWITCH is sent.
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                return;
            }

            // 移動可能かつ初期化が完了している場合は移動処理を行う
            if (isMoveInEnabled && isInitializeComplete)
            {
                // isMoveInEnabled is cleared first, so the move-in and DO_NEXT events are sent
                // only once. They are sent only after CreateButtonList has set
                // isInitializeComplete.
                isMoveInEnabled = false;
                // The move-in goes to the main root FSM, while DO_NEXT advances this screen's own
                // UI manager FSM.
                SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                SetUIManagerFsmEvent("DO_NEXT");
                return;
            }

            // 情報パネルを表示している場合
            if (isShowInformationPanel)
            {
                // ページが１ページだけの場合は左右のページ送りボタンを非表示へ変更する
                if (pagedView.totalPages <= 1)
                {
                    // This branch covers both an empty list (0 pages) and a single panel.
                    pageLeft.enabled = false;
                    pageRight.enabled = false;
                }
                else
                {
                    // 左端にいるので左ページ送りボタンを非表示にして右ページ送りボタンを表示する
                    if (pagedView.CurrentPage == 0)
                    {
                        pageLeft.enabled = false;
                        pageRight.enabled = true;
                    }
                    // 右端にいるので左ページ送りボタンを表示して右ページ送りボタンを非表示にする
                    else if (pagedView.CurrentPage + 1 == pagedView.totalPages)
                    {
                        // Example with totalPages 3: CurrentPage 0 takes the branch above and
                        // shows only the right arrow, 2 satisfies 2 + 1 == 3 and shows only the
                        // left arrow, and 1 falls to the else with both arrows shown.
                        pageLeft.enabled = true;
                        pageRight.enabled = false;
                    }
                    else
                    {
                        pageLeft.enabled = true;
                        pageRight.enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// ガシャ情報画面初期化処理
        /// </summary>
        private void OnInitialize()
        {
            // メニューUI情報取得
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // NowScene is set on every initialization; BeforeScene only decides whether the extra
            // restoration below runs.
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MENU_GACHA;

            // ガシャ実行画面から遷移してきた場合
            if (menuUIInfo.BeforeScene == SceneNameDefine.SCENE.MAIN_GACHA_PRODUCTION_RUN_GACHA)
            {
                // When returning from the gacha run scene, unused assets are released, the black
                // fade curtain is lifted, the 3D menu areas are reactivated and MenuUIManager's
                // Update is turned back on.
                Resources.UnloadUnusedAssets();
                // シーン間フェード用の真っ黒幕を開く
                CommonUIManager.Instance.FadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
                // 3Dメニュー表示
                menuUIManager.VariabilityAreaObj.SetActive(true);
                menuUIManager.BtnAreaObj.SetActive(true);
                // Updateを有効にする
                menuUIManager.enabled = true;
            }
        }

        /// <summary>
        /// ガシャリスト表示
        /// </summary>
        private void OnShowList()
        {
            // モンスターボックスオーバーフローダイアログを開く必要性を確認する
            PlayerObject playerObject = PlayerObject.getInstance();
            // Counts the player's monsters whose status is SET, to compare against the monster box
            // size.
            List<PlayerMonsterPacket> playerMonsterList = playerObject.PlayerMonsterList;
            int setMonsterCount = 0;
            foreach (PlayerMonsterPacket playerMonsterPacket in playerMonsterList)
            {
                if (playerMonsterPacket.monsterStatusCode == MonsterStatusCode.SET)
                {
                    setMonsterCount++;
                }
            }

            // セットモンスター数がモンスターボックスサイズ以上である場合
            // 選択したモンスターが手に入らない可能性あり
            int monsterBoxSize = playerObject.PlayerStatus.monsterBoxSize;
            // Example: with a box size of 50 and 50 set monsters, the list is not enabled and the
            // UI FSM is advanced with DO_NEXT instead.
            if (setMonsterCount >= monsterBoxSize)
            {
                // 次の状態へ遷移するためのイベント
                uiManagerFsm.Fsm.Event("DO_NEXT");
                // On this path the tap flags are not touched and isShowInformationPanel stays
                // false, so Update keeps both page arrows hidden.
                return;
            }

            // 前回のページに移動
            if (pagedView.TotalPages > 0)
            {
                // currentPage holds the page chosen in CreateButtonList, or 0; gotoPage is skipped
                // when no panel was built.
                pagedView.gotoPage(currentPage);
            }

            // ボタンタップ可能へ変更
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Taps, the date-change check and the menu buttons are enabled only here, after the
            // box-size check has passed.
            menuUIInfo.IsButtonTapEnabled = true;
            menuUIInfo.IsDateChangeCheckEnabled = true;
            // Setting isShowInformationPanel after this starts Update's per-frame arrow handling.
            menuUIManager.IsMenuButtonTapEnabled = true;

            // 情報パネルの描画終了
            isShowInformationPanel = true;
        }

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        private void OnShowDialog()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // The date-change check is turned off while the overflow dialog is shown; OnShowList
            // is where it is turned on again.
            menuUIInfo.IsDateChangeCheckEnabled = false;

            // The dialog is initialized before its object is activated and its open animation is
            // started.
            dialog.Initialize();
            dialog.gameObject.SetActive(true);
            dialog.OnOpenDialog();
        }

        /// <summary>
        /// モンスターボックスオーバーフローがOPENされた時
        /// </summary>
        public void OnOpenedMonsterBoxOverflowDialog()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Once the dialog is open, the menu buttons are made tappable again while the
            // date-change check stays off.
            menuUIInfo.IsDateChangeCheckEnabled = false;
            menuUIManager.IsMenuButtonTapEnabled = true;
        }

        /// <summary>
        /// モンスターボックスオーバーフローがCLOSEされた時
        /// </summary>
        public override void OnClosedMonsterBoxOverflowDialog()
        {
            // ダイアログのクローズイベントが無効な場合
            if (isDialogCloseEventDisabled)
            {
                // The back button sets isDialogCloseEventDisabled just before it closes the
                // dialog. The close that follows therefore does not start a second scene switch on
                // top of the Home transition.
                return;
            }

            // ダイアログの選択番号でシーン遷移を変更する
            switch (dialog.dialogAnswer)
            {
                // 拡張
                case MonsterBoxOverflowDialog.DIALOG_ANSWER.EXTENSION:
                    // EXTENSION goes straight to ShopTop.
                    SetMainRootFsmString("NextSceneName", "ShopTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // 合成
                case MonsterBoxOverflowDialog.DIALOG_ANSWER.FUSION:
                    // FUSION and SALE both go to MonsterBox, but first store in MonsterDataCache
                    // the mode that MonsterBox should open in.
                    MonsterDataCache.getInstance().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER;
                    SetMainRootFsmString("NextSceneName", "MonsterBox");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // 売却
                case MonsterBoxOverflowDialog.DIALOG_ANSWER.SALE:
                    MonsterDataCache.getInstance().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.SALE;
                    SetMainRootFsmString("NextSceneName", "MonsterBox");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // Any other answer leaves the player on this screen with no transition.
                default:
                    break;
            }
        }

        /// <summary>
        /// タップ処理
        /// </summary>
        /// <param name="btnName">タップされたボタン</param>
        public override void OnTapProc(ButtonName btnName)
        {
            // Only "BackSceneBtn" is handled; every other name falls to default and is ignored.
            string name = btnName.getButtonName();
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("Gacha.OnTapProc() : btnName [" + name + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // Taps arriving while IsButtonTapEnabled is false are dropped before any button name
            // is checked.
            if (!menuUIInfo.IsButtonTapEnabled) { return; }

            switch (name)
            {
                /** メニュー **/

                // もどる
                case "BackSceneBtn" :
                    // Taps are disabled first, so a repeated tap during the transition is stopped
                    // by the check above.
                    menuUIInfo.IsButtonTapEnabled = false;
                    // 効果音再生
                    SoundManager.Instance.PlaySe("se01", false, 1.0f);
                    // ダイアログのクローズイベントを無効へ設定
                    isDialogCloseEventDisabled = true;
                    // ダイアログのCLOSEアニメ開始
                    if (dialog.isDialogOpen) { dialog.OnCloseDialog(); }
                    // 画面遷移（ホーム）
                    SetMainRootFsmString("NextSceneName", "Home");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                default :
                    break;
            }
        }

        /// <summary>
        /// 召喚ボタンタップ処理（単体召喚）
        /// </summary>
        public void OnTapSingleGachaBtn()
        {
            // メニューUI情報取得
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // selectedGachaInfo is read here and below, so it must be assigned before this button
            // can be tapped.
            Debug.Log("OnTapSingleGachaBtn() : selectedGachaInfo.GachaType [" + selectedGachaInfo.GachaType + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled) { return; }

            // メニューUI情報へ値を設定
            menuUIInfo.SelectedGachaInfo = selectedGachaInfo;
            // SelectedGachaId is also what CreateButtonList uses to reopen this gacha's page when
            // the list is rebuilt.
            menuUIInfo.SelectedGachaId = selectedGachaInfo.GachaId;
            // A single pull always sets GachaCount to 1, whatever the gacha type.
            menuUIInfo.GachaCount = 1;

            // 選択したガシャ種別がノーマルガシャ
            if (selectedGachaInfo.GachaType == GachaTypeCode.NORMAL)
            {
                // 選択したガシャに無料ガシャがついている、かつプレイヤーのフリーガシャ利用可否が利用可能、である場合
                if (selectedGachaInfo.GachaSchedule.freeDailyGacha && PlayerObject.getInstance().Player.playerStatusPacket.freeGacha)
                {
                    // The free pull needs both flags to be true: the schedule offers a daily free
                    // pull and the player's status still allows one. If either is false, a normal
                    // single pull is used.
                    menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.NORMAL_FREE;
                }
                else
                {
                    menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.NORMAL_SINGLE;
                }

                // Each branch stores the type, disables taps, plays se00 and then switches to
                // GachaConfirm, which reads the values stored in MenuUIInfo.
                menuUIInfo.GachaType = GachaTypeCode.NORMAL;
                menuUIInfo.IsButtonTapEnabled = false;

                // 効果音再生
                SoundManager.Instance.PlaySe("se00", false, 1.0f);

                // 画面遷移（召喚確認画面へ遷移）
                SetMainRootFsmString("NextSceneName", "GachaConfirm");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
            // 選択したガシャ種別がプレミアムガシャ
            else if (selectedGachaInfo.GachaType == GachaTypeCode.PREMIER)
            {
                menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.PREMIUM_SINGLE;
                menuUIInfo.GachaType = GachaTypeCode.PREMIER;
                menuUIInfo.IsButtonTapEnabled = false;
                // 効果音再生
                SoundManager.Instance.PlaySe("se00", false, 1.0f);
                SetMainRootFsmString("NextSceneName", "GachaConfirm");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
            // 選択したガシャ種別がイベントガシャ
            else if (selectedGachaInfo.GachaType == GachaTypeCode.EVENT)
            {
                // A gacha type other than the three handled here leaves the selection stored in
                // MenuUIInfo but causes no transition, and taps stay enabled.
                menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.EVENT_SINGLE;
                menuUIInfo.GachaType = GachaTypeCode.EVENT;
                menuUIInfo.IsButtonTapEnabled = false;
                // 効果音再生
                SoundManager.Instance.PlaySe("se00", false, 1.0f);
                SetMainRootFsmString("NextSceneName", "GachaConfirm");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
        }

        /// <summary>
        /// 召喚ボタンタップ処理（複数召喚）
        /// </summary>
        public void OnTapMultiGachaBtn()
        {
            // メニューUI情報取得
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("OnTapMultiGachaBtn() : selectedGachaInfo.GachaType [" + selectedGachaInfo.GachaType + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled) { return; }

            // メニューUI情報へ値を設定
            menuUIInfo.SelectedGachaInfo = selectedGachaInfo;
            // Unlike the single pull, GachaCount is set per branch below, because the multi count
            // depends on the type and the payment.
            menuUIInfo.SelectedGachaId = selectedGachaInfo.GachaId;

            // 選択したガシャ種別がノーマルガシャ
            if (selectedGachaInfo.GachaType == GachaTypeCode.NORMAL)
            {
                // Normal multi pulls are capped at 10: a MultiGachaCount of 3 gives 3, and 15
                // gives 10.
                menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.NORMAL_MULTI;
                menuUIInfo.GachaCount = Mathf.Min(selectedGachaInfo.MultiGachaCount, 10);
                menuUIInfo.GachaType = GachaTypeCode.NORMAL;
                menuUIInfo.IsButtonTapEnabled = false;
                // 効果音再生
                SoundManager.Instance.PlaySe("se00", false, 1.0f);
                SetMainRootFsmString("NextSceneName", "GachaConfirm");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
            // 選択したガシャ種別がプレミアムガシャ
            else if (selectedGachaInfo.GachaType == GachaTypeCode.PREMIER)
            {
                menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.PREMIUM_MULTI;
                // Premium multi pulls are always 10.
                menuUIInfo.GachaCount = 10;
                menuUIInfo.GachaType = GachaTypeCode.PREMIER;
                menuUIInfo.IsButtonTapEnabled = false;
                // 効果音再生
                SoundManager.Instance.PlaySe("se00", false, 1.0f);
                SetMainRootFsmString("NextSceneName", "GachaConfirm");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
            // 選択したガシャ種別がイベントガシャ
            else if (selectedGachaInfo.GachaType == GachaTypeCode.EVENT)
            {
                // Crystal event pulls are fixed at 10, and medal event pulls are capped like
                // normal ones. Any other payment type leaves GachaKind and GachaCount as an
                // earlier selection set them.
                if (selectedGachaInfo.PaymentType == PaymentTypeCode.CRYSTAL)
                {
                    menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.EVENT_MULTI_CRYSTAL;
                    menuUIInfo.GachaCount = 10;
                }
                else if (selectedGachaInfo.PaymentType == PaymentTypeCode.MEDAL)
                {
                    menuUIInfo.GachaKind = MenuUIInfo.GACHA_KIND.EVENT_MULTI_MEDAL;
                    menuUIInfo.GachaCount = Mathf.Min(selectedGachaInfo.MultiGachaCount, 10);
                }

                menuUIInfo.GachaType = GachaTypeCode.EVENT;
                menuUIInfo.IsButtonTapEnabled = false;
                // 効果音再生
                SoundManager.Instance.PlaySe("se00", false, 1.0f);
                SetMainRootFsmString("NextSceneName", "GachaConfirm");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
        }

        /// <summary>
        /// ボタン生成
        /// </summary>
        private void CreateButtonList()
        {
            // デートのクラス取得
            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            // 現在の時刻を保存
            System.DateTime nowDateTime = dateTimeUtil.NowDateTime;

            // メニューUI情報取得
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // 取得したリストを保存
            AllGachaSchedulePacket allGachaSchedulePacket = menuUIInfo.AllGachaSchedule;
            // ページ会わせ＋１のint型を作る
            int pageNo = 0;

            // プレイヤー情報取得
            PlayerObject playerObject = PlayerObject.getInstance();
            // プレイヤーのメダル所持数取得
            int playMedal = playerObject.PlayerStatus.medal;

            // 容器を作る
            Dictionary<int, GachaInfo> gachaInfoHashMap = new Dictionary<int, GachaInfo>();
            // プレミアムガシャを取得
            List<GachaSchedulePacket> premierGachaSchedulePacketList = allGachaSchedulePacket.premierGachaSchedulePacketList;
            // A null list is skipped. All three lists add their active entries to one page
            // sequence, so premium panels come first, then normal, then event. For example, 2
            // premium, 1 normal and 3 event schedules in their windows give pages 0-1, 2 and 3-5,
            // with TotalPages 6.
            if (premierGachaSchedulePacketList != null)
            {
                foreach (GachaSchedulePacket gachaScheduleElement in premierGachaSchedulePacketList)
                {
                    System.DateTime startDate = gachaScheduleElement.startDate;
                    System.DateTime endDate = gachaScheduleElement.endDate;

                    // 開始日前または終了日後の場合はガシャ情報表示対象外
                    if (nowDateTime.CompareTo(startDate) < 0 || nowDateTime.CompareTo(endDate) > 0)
                    {
                        // A schedule is shown only when startDate <= now <= endDate. Both bounds
                        // are inclusive, because only strictly earlier or strictly later times are
                        // skipped.
                        continue;
                    }

                    // ガシャIDを保存
                    int gachaId = gachaScheduleElement.gachaId;
                    // ガシャの名前を保存
                    string gachaName = gachaScheduleElement.gachaName;
                    // ガシャのテキストを保存
                    string gachaText = gachaScheduleElement.gachaText;
                    // ガシャの種類を保存
                    GachaTypeCode gachaTypeCode = gachaScheduleElement.gachaTypeCode;
                    // プレミアムガシャのプレファブを生成
                    var premiumGachaClone = Instantiate(premiumGachaPref, Vector3.zero, Quaternion.identity) as GameObject;
                    // The clone is activated, placed under gachaPanelParent and given a local
                    // scale of one, so that it adds no scaling of its own relative to the parent.
                    premiumGachaClone.SetActive(true);
                    // オブジェクトクローンの親を作る
                    premiumGachaClone.transform.parent = gachaPanelParent.transform;
                    // 親を元にスケール設定
                    premiumGachaClone.transform.localScale = Vector3.one;
                    // GachaInfoを設定
                    GachaInfo gachaInfo = premiumGachaClone.GetComponent<GachaInfo>();
                    // １０回召喚テキスト
                    string tenConvocation = ExLocalization.Get("Menu_Gacha_Multi");
                    // 「＃回」の＃を置き換える
                    tenConvocation = ReplaceTagText.ReplaceText(tenConvocation, "[GachaCount]", string.Format("{0}", 10));
                    // 生成したガシャ情報にスケジュールを渡す
                    gachaInfo.init(gachaScheduleElement, gachaName, tenConvocation, pageNo);
                    // The map from gachaId to panel is used at the end to turn a target gacha id
                    // into a page. Dictionary.Add throws if an id appears twice across the three
                    // lists.
                    gachaInfoHashMap.Add(gachaId, gachaInfo);
                    pageNo++;
                }
            }
            // Gacha points are read once and used both for the normal panels' count text and for
            // the point label at the end.
            int gachaPoint = playerObject.PlayerStatus.gachaPoint;
            Debug.Log("Gacha point [" + gachaPoint + "]");
            // ノーマルガシャを取得
            List<GachaSchedulePacket> normalGachaSchedulePacketList = allGachaSchedulePacket.normalGachaSchedulePacketList;
            if (normalGachaSchedulePacketList != null)
            {
                foreach (GachaSchedulePacket gachaScheduleElement in normalGachaSchedulePacketList)
                {
                    System.DateTime startDate = gachaScheduleElement.startDate;
                    System.DateTime endDate = gachaScheduleElement.endDate;

                    // 開始日前または終了日後の場合はガシャ情報表示対象外
                    if (nowDateTime.CompareTo(startDate) < 0 || nowDateTime.CompareTo(endDate) > 0)
                    {
                        continue;
                    }

                    // ガシャIDを保存
                    int gachaId = gachaScheduleElement.gachaId;
                    // ガシャの名前を保存
                    string gachaName = gachaScheduleElement.gachaName;
                    // ガシャのテキストを保存
                    string gachaText = gachaScheduleElement.gachaText;
                    // ガシャの種類を保存
                    GachaTypeCode gachaTypeCode = gachaScheduleElement.gachaTypeCode;
                    var normalGachaClone = Instantiate(normalGachaPref, Vector3.zero, Quaternion.identity) as GameObject;
                    normalGachaClone.SetActive(true);
                    // オブジェクトクローンの親を作る
                    normalGachaClone.transform.parent = gachaPanelParent.transform;
                    // 親を元にスケール設定
                    normalGachaClone.transform.localScale = Vector3.one;
                    // GachaInfoを設定
                    GachaInfo gachaInfo = normalGachaClone.GetComponent<GachaInfo>();
                    // 一気に召喚テキスト
                    string randomSummon = ExLocalization.Get("Menu_Gacha_Multi");
                    // The count shown on the multi button is points divided by the schedule's
                    // per-pull cost, using integer division and capped at 10, and used only when
                    // the quotient is above 1. For example, 350 at 100 gives 3, 2500 at 100 gives
                    // 10, and 150 at 100 gives a quotient of 1, so the text stays 10.
                    int convocationCount = 10;
                    if (gachaPoint / gachaScheduleElement.gachaPoint > 1)
                    {
                        convocationCount = Mathf.Min(gachaPoint / gachaScheduleElement.gachaPoint, 10);
                    }
                    else
                    {
                        convocationCount = 10;
                    }
                    // 「＃」を置き換える
                    randomSummon = ReplaceTagText.ReplaceText(randomSummon, "[GachaCount]", string.Format("{0}", convocationCount));
                    // 生成したガシャ情報にスケジュールを渡す
                    gachaInfo.init(gachaScheduleElement, gachaName, randomSummon, pageNo);
                    // Same bookkeeping as for premium panels: the panel is keyed by gachaId and
                    // takes the current pageNo.
                    gachaInfoHashMap.Add(gachaId, gachaInfo);
                    pageNo++;
                }
            }
            // イベントガシャを取得
            List<GachaSchedulePacket> eventGachaSchedulePacketList = allGachaSchedulePacket.eventGachaSchedulePacketList;
            if (eventGachaSchedulePacketList != null)
            {
                foreach (GachaSchedulePacket gachaScheduleElement in eventGachaSchedulePacketList)
                {
                    System.DateTime startDate = gachaScheduleElement.startDate;
                    System.DateTime endDate = gachaScheduleElement.endDate;

                    // 開始日前または終了日後の場合はガシャ情報表示対象外
                    if (nowDateTime.CompareTo(startDate) < 0 || nowDateTime.CompareTo(endDate) > 0)
                    {
                        continue;
                    }

                    // ガシャIDを保存
                    int gachaId = gachaScheduleElement.gachaId;
                    // ガシャの名前を保存
                    string gachaName = gachaScheduleElement.gachaName;
                    // ガシャのテキストを保存
                    string gachaText = gachaScheduleElement.gachaText;
                    // ガシャの種類を保存
                    GachaTypeCode gachaTypeCode = gachaScheduleElement.gachaTypeCode;
                    // Event panels are built the same way as the other two kinds, from the event
                    // prefab.
                    var eventGachaClone = Instantiate(eventGachaPref, Vector3.zero, Quaternion.identity) as GameObject;
                    eventGachaClone.SetActive(true);
                    // オブジェクトクローンの親を作る
                    eventGachaClone.transform.parent = gachaPanelParent.transform;
                    // 親を元にスケール設定
                    eventGachaClone.transform.localScale = Vector3.one;
                    // GachaInfoを設定
                    GachaInfo gachaInfo = eventGachaClone.GetComponent<GachaInfo>();

                    // 「X回」のテキスト
                    string convocationCount = ExLocalization.Get("Menu_Gacha_Multi");
                    // Crystal event panels always show 10 and medal panels show the medal-based
                    // count; for any other payment type, the "[GachaCount]" tag is left in the
                    // text as it is.
                    Debug.Log("gachaSchedulePacket.paymentTypeCode [" + gachaScheduleElement.paymentTypeCode + "]");
                    // ガシャが10回召喚だったとき
                    if (gachaScheduleElement.paymentTypeCode == PaymentTypeCode.CRYSTAL)
                    {
                        // 「#」を置き換える
                        convocationCount = ReplaceTagText.ReplaceText(convocationCount, "[GachaCount]", string.Format("{0}", 10));
                    }

                    // ガシャがメダルで引ける時
                    if (gachaScheduleElement.paymentTypeCode == PaymentTypeCode.MEDAL)
                    {
                        // 最小の召喚制限確認用の数値
                        int convocationLimitCount = 10;
                        // This follows the same rule as normal points, using medals held and the
                        // schedule's medal cost: 40 medals at 5 each gives 8, 12 at 5 gives 2, and
                        // 7 at 5 gives a quotient of 1, so the text stays 10.
                        if (playMedal / gachaScheduleElement.medal > 1)
                        {
                            convocationLimitCount = Mathf.Min(playMedal / gachaScheduleElement.medal, 10);
                        }
                        else
                        {
                            convocationLimitCount = 10;
                        }

                        // 「#」を置き換える
                        convocationCount = ReplaceTagText.ReplaceText(convocationCount, "[GachaCount]", string.Format("{0}", convocationLimitCount));
                    }

                    // 生成したガシャ情報にスケジュールを渡す
                    gachaInfo.init(gachaScheduleElement, gachaName, convocationCount, pageNo);
                    gachaInfoHashMap.Add(gachaId, gachaInfo);
                    pageNo++;
                }
            }
            // ページ送りにする全ての数を保存
            pagedView.TotalPages = pageNo;

            // 遷移元で指定されたガシャのページに移動する
            if (pageNo > 0)
            {
                // The page is chosen only when at least one panel exists; otherwise currentPage
                // keeps its value. The priority is the challenge mission target, then the banner
                // target, then the last selected gacha, with page 0 as the fallback.
                MissionMasterPacket challengeMission = menuUIInfo.ChallengeMission;
                BannerItemPacket bannerItemPacket = menuUIInfo.SelectedBannerItem;
                // チャレンジミッションからの遷移の場合
                if (challengeMission != null && gachaInfoHashMap.ContainsKey(challengeMission.transViewGachaId))
                {
                    currentPage = gachaInfoHashMap[challengeMission.transViewGachaId].PageNo;
                    Debug.Log("gachaId [" + challengeMission.transViewGachaId + "], currentPage [" + currentPage + "]");
                    // The mission and the banner are cleared once used, so a later visit does not
                    // jump to the same page again. If their target gacha is not in the list, the
                    // reference is left in place and the next rule is tried.
                    menuUIInfo.ChallengeMission = null;
                }
                // バナーからの遷移の場合
                else if (bannerItemPacket != null && gachaInfoHashMap.ContainsKey(bannerItemPacket.transViewGachaId))
                {
                    currentPage = gachaInfoHashMap[bannerItemPacket.transViewGachaId].PageNo;
                    Debug.Log("gachaId [" + bannerItemPacket.transViewGachaId + "], currentPage [" + currentPage + "]");
                    menuUIInfo.SelectedBannerItem = null;
                }
                else
                {
                    // SelectedGachaId is not cleared here. A rebuild after a tap therefore reopens
                    // the page of the gacha last tapped, provided it is still inside its date
                    // window.
                    currentPage = 0;
                    // 選択したガシャと同一のページへ移動
                    if (gachaInfoHashMap.ContainsKey(menuUIInfo.SelectedGachaId))
                    {
                        currentPage = gachaInfoHashMap[menuUIInfo.SelectedGachaId].PageNo;
                        Debug.Log("gachaId [" + menuUIInfo.SelectedGachaId + "], currentPage [" + currentPage + "]");
                    }
                }
            }

            // ガシャP所持数設定
            if (gachaPointLabel != null) { gachaPointLabel.text = string.Format("{0}", gachaPoint); }

            // メダル所持数設定
            if (medalLabel != null) { medalLabel.text = string.Format ("{0}", playerObject.PlayerStatus.medal); }

            // ボタン生成完了
            isInitializeComplete = true;
        }

        /// <summary>
        /// ガシャ詳細WebView表示
        /// </summary>
        /// <returns>true:WebView表示ok, false:WebView表示ng</returns>
        /// <param name="gachaSchedulePacket">表示したいガチャのスケジュール</param>
        public bool ShowGachaWebView (GachaSchedulePacket gachaSchedulePacket)
        {
            // URLが設定されていない場合
            if (string.IsNullOrEmpty(gachaSchedulePacket.detailUrl))
            {
                // Returns false without changing anything when the schedule has no detail URL or a
                // WebView is already open.
                return false;
            }

            // WebView表示済みの場合
            if (isShowGachaWebView)
            {
                return false;
            }

            // The guard is set before the view is initialized and shown, so a second call before
            // OnCloseWebView returns false.
            isShowGachaWebView = true;

            string url = gachaSchedulePacket.detailUrl;
            string title = gachaSchedulePacket.detailTitle;

            // WebView初期化
            webViewUIManager.Initialize(url, title, null);

            // ボタンのタップを抑制
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Taps are blocked while the WebView is up; OnCloseWebView restores them.
            menuUIInfo.IsButtonTapEnabled = false;

            // WebView表示
            webViewUIManager.Show(0, 0, 610, 800, WebViewUIManager.WEBVIEW_MODE.WINDOW);

            // The view is shown in WINDOW mode at a fixed position and size; true tells the caller
            // that a view was opened.
            return true;
        }

        /// <summary>
        /// WebView閉じるとき
        /// </summary>
        public override void OnCloseWebView()
        {
            // ボタンのタップを解除
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Re-enables taps and clears the guard, so that ShowGachaWebView can open a view
            // again.
            menuUIInfo.IsButtonTapEnabled = true;

            isShowGachaWebView = false;
        }
    }
}
