/*
 * Runs the race's game-over screen as a small state machine on top of the shared common dialog
 * manager. Initialize picks the first dialog. An owner who has crystals and may continue gets the
 * continue offer. A non-owner who may continue gets a network waiting dialog. Everyone else gets
 * the plain game-over notice. Button taps arrive in OnTapDialogProc and only change the mode, and
 * the close callbacks then read that mode to open the next dialog, start the continue request or
 * return to the home menu. Update watches only the waiting state, and OnContinueComplete closes
 * that wait and resumes the race.
 */
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Data;
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;
using System.Collections;
using System.Collections.Generic;
using Gallerex.MonsterDash.Race;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Race
{
/// <summary>
    /// GameオーバーUI情報
    /// </summary>
    public class GameOverUI : MonoBehaviour
    {
        /// <summary>
        /// Mode.
        /// </summary>
        public enum Mode
        {
            Invalid = -1,       /**< 初期状態 */
            Continue = 0,       /**< Continue確認ダイアログ */
            /// <summary>
            /// The ...Close values are transit states, set when a tap closes one dialog so that
            /// OnClosedConfirmDialog knows to open the dialog named by nextMode and nextShowType.
            /// </summary>
            ContinueClose,      /**< Continue確認ダイアログClose */
            ContinueConfirm,    /**< Continue確認ダイアログ(2) */
            ContinueConfirmClose,   /**< Continue確認ダイアログ(2)Close */
            ContinueWait,       /**< 待機 */
            BillingConfirm,     /**< 課金確認ダイアログ */
            BillingConfirmClose,    /**< 課金確認ダイアログClose */
            ContinueStart,      /**< Continue開始 */
            RetireStart,        /**< 退出開始 */
            GameOver,           /**< GameOver */
        }

        /// <summary>
        /// Chooses which label set InitShow writes; it is kept apart from Mode because several
        /// modes reuse the same dialog and look.
        /// </summary>
        private enum ShowType
        {
            Continue = 0,
            ContinueConfirm,
            BillingConfirm,
            GameOver
        }

        [SerializeField] private RaceUI raceUI;              /**< RaceUIクラス */
        [SerializeField] private UITexture backgroundTexture;                           /**< 背景テクスチャ */
        [SerializeField] private UITweener tweener;                                     /**< 表示アニメーション制御クラス */
        /// <summary>
        /// Shown in Initialize and hidden on every path that leaves the screen, whether continuing,
        /// retiring or finishing a continue.
        /// </summary>
        [SerializeField] private GetBonusParts getBounsParts;
        private RaceManager raceManager;     /**< レース管理クラス */
        /// <summary>
        /// Read by Update, by the tap handler and by both close callbacks; each callback acts only
        /// on the modes it lists, so a close in any other mode does nothing.
        /// </summary>
        private Mode mode = Mode.Invalid;                                                       /**< UI制御モード */
        /// <summary>
        /// nextMode and nextShowType are set only together with a ...Close mode and are consumed in
        /// OnClosedConfirmDialog.
        /// </summary>
        private Mode nextMode = Mode.Invalid;                                                   /**< 次UI制御モード */
        private ShowType nextShowType;                                  /**< 表示情報 */
        private CommonDialogUIManager commonDialogUIManager;              /**< CommonDialogUIManagerクラス */
        /// <summary>
        /// Created in Awake; its IsRaceRetire flag is set to true on both retire paths, the
        /// second-confirmation YES and the game-over OK.
        /// </summary>
        private PlayerPrefsUtil playerPrefsUtil;                        /**< PlayerPrefsUtilクラス */
        private static Dictionary<string, int> abl;

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake(){
            playerPrefsUtil = new PlayerPrefsUtil();
        }
        
        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        private void	Start(){   
            mode = Mode.Invalid;

            // The dialog manager is assigned only here, while Initialize uses it at once, so Start
            // must already have run before Initialize is called.
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        private void	Update(){
            // Only ContinueWait needs per-frame work; every other mode is driven by dialog
            // callbacks.
            switch (mode){
                case Mode.ContinueWait:
                    // When the owner is no longer active during the wait, this runs in two steps
                    // over frames. An open network dialog is closed first, and game over is set up
                    // only once the manager reports DIALOG_TYPE.NONE. A network dialog that is
                    // already closed but still reported as NETWORK waits here.
                    if(!raceManager.IsOwnerActive){
                        if(commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK){
                            if(commonDialogUIManager.IsDialogOpen){
                                commonDialogUIManager.OnCloseDialog();
                            }
                        }
                        else if(commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE){
                            SetUpGameOver();
                        }
                    }
                break;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(){
            raceManager = RaceManager.Instance;

            // The background starts fully transparent before the show tween is played forward
            // below.
            backgroundTexture.alpha = 0.0f;
            getBounsParts.Show();

            // Owner active and this player is owner leads to the continue offer or game over.
            // Owner active and this player is not owner leads to a wait or game over. Owner
            // inactive always leads to game over.
            if(raceManager.IsOwnerActive){
                if(raceManager.IsOwner){                      // 親
		            //ゲームに戻るチャンスありかのチェック
		            if( MenuUIInfo.getInstance().GetCrystalEntityNum() > 0 && (!raceManager.IsNoContinue)){
                        SetUpContinue();
        		    }else{
                        SetUpGameOver();
		            }
                }
                else{                                 // 子
		            if( raceManager.IsNoContinue ){
                        SetUpGameOver();
		            }else{
                        SetUpWaitingDialog();
                        // Set after the waiting dialog opens; from here only Update moves this
                        // player on, to game over, or OnContinueComplete does.
                        mode = Mode.ContinueWait;
                    }
                }
            }
            else{                                     // ルーム解散
                SetUpGameOver();
            }

            //画面有効化
            gameObject.SetActive(true);

            //画面表示アニメーション開始
            tweener.PlayForward();
        }
        /// <summary>
        /// Continue中止ダイアログ表示情報設定
        /// </summary>
        private void SetUpContinue(){
            // The continue offer uses the two-button confirm dialog, and registering this object
            // as NotifyObj lets the manager report its taps and close back here.
            commonDialogUIManager.ConfirmDialogTypeB.init((int)LocationBlockLayoutUtils.Location.Center, 600, 350, null, null);
            commonDialogUIManager.NotifyObj = gameObject;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
            // Fills the labels for the first confirm dialog; the same dialog is refilled later by
            // OnClosedConfirmDialog when moving between the two continue questions.
            InitShow(ShowType.Continue);

            mode = Mode.Continue;
        }
 
         /// <summary>
        /// ゲームオーバダイアログ表示情報設定
        /// </summary>
        private void SetUpGameOver(){
            // Game over uses the single-button info dialog, whose "OKBtn" tap is handled in
            // OnTapDialogProc.
            commonDialogUIManager.InfoDialog.init((int)LocationBlockLayoutUtils.Location.Center, 600, 350, null, null);
            commonDialogUIManager.NotifyObj = gameObject;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
            InitShow(ShowType.GameOver);

            mode = Mode.GameOver;
        }   
          /// <summary>
        /// Wait中ダイアログ表示情報設定
        /// </summary>
        private void SetUpWaitingDialog(){
     
            commonDialogUIManager.NotifyObj = gameObject;
            // The network dialog gets no init or labels here, and the mode is left for the caller
            // to set to ContinueWait.
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 0.0f, false);
        }

        /// <summary>
        /// ダイアログ表示情報設定
        /// </summary>
        /// <param name="type">表示情報</param>
        private void InitShow(ShowType type){
            raceManager = RaceManager.Instance;

            switch(type){
                case ShowType.Continue:
                {
                    // The localized text carries a "[CrystalNum]" tag that is swapped for the
                    // current crystal count; with 5 crystals the tag becomes "5".
                    string buf = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_GameOver_Continue_Conf1");
                    buf = ReplaceTagText.ReplaceText( buf, "[CrystalNum]", 
                            MenuUIInfo.getInstance().GetCrystalEntityNum().ToString() );

                    commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.text = buf;
                    commonDialogUIManager.ConfirmDialogTypeB.LeftBtnLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_NO");
                    commonDialogUIManager.ConfirmDialogTypeB.RightBtnLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_YES");
                    commonDialogUIManager.ConfirmDialogTypeB.TitleLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_GameOver_Continue_Title");
                }
                break;

                case ShowType.ContinueConfirm:
                    commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_GameOver_Continue_Conf2");
                    commonDialogUIManager.ConfirmDialogTypeB.LeftBtnLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_NO");
                    commonDialogUIManager.ConfirmDialogTypeB.RightBtnLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_YES");
                    commonDialogUIManager.ConfirmDialogTypeB.TitleLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_GameOver_Continue_Title");   
                    break;
                
                case ShowType.BillingConfirm:
                    commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_GameOver_Billing_Conf");
                    commonDialogUIManager.ConfirmDialogTypeB.LeftBtnLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_NO");
                    commonDialogUIManager.ConfirmDialogTypeB.RightBtnLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_YES");
                    break;           

                case ShowType.GameOver:
                    commonDialogUIManager.InfoDialog.TitleLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_GameOver_GameOver_Title");
                    commonDialogUIManager.InfoDialog.DetailLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_GameOver_GameOver_Conf");
                    commonDialogUIManager.InfoDialog.OkBtnLabel.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Common_OK");
                    break;
           
            }
        }

        /// <summary>
        /// ダイアログを閉じたタイミングで呼ばれます
        /// </summary>
        public void OnClosedConfirmDialog(){
            // Runs after a confirm dialog has finished closing; what follows depends on the mode
            // the last tap left.
            switch(mode){               
                case Mode.ContinueClose:
                case Mode.ContinueConfirmClose:
                    {
                        // The mode is switched before the dialog reopens, so the next tap is read
                        // against the dialog now shown.
                        mode = nextMode;
                        InitShow(nextShowType);
                        // Both continue questions and the billing question share the type-B
                        // dialog, so it is reopened with the same type.
                        commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
                    }
                    break;
            
                // The continue request is sent only after the dialog is gone; the next race was
                // already started by the YES tap.
                case Mode.ContinueStart:
                    mode = Mode.Invalid;
                    raceManager.RunContinueApi();
                    gameObject.SetActive(false);
                    break;
                case Mode.RetireStart:
                    mode = Mode.Invalid;
                    raceUI.StartHomeMenu();
                    gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// The info dialog is closed only through OK on game over, which leaves RetireStart, so
        /// that is the only mode handled.
        /// </summary>
        public void OnClosedInformationDialog(){
            switch(mode){               
                case Mode.RetireStart:
                    mode = Mode.Invalid;
                    raceUI.StartHomeMenu();
                    gameObject.SetActive(false);
                    break;
            }
        }
        
        /// <summary>
        /// ダイアログ上にあるボタンがタップされたら呼ばれます
        /// </summary>
        /// <param name="btnName">タップされたボタン</param>
        public void OnTapDialogProc(ButtonName btnName){
            // InitShow labels the right button YES and the left button NO on every confirm dialog;
            // the info dialog's button is "OKBtn".
            switch(btnName.getButtonName()){
                case "RightBtn":
                    switch(mode){
                        case Mode.Invalid:
                        break;
                    
                        // YES to the continue offer closes the dialog, hides the bonus parts and
                        // starts the next race, then waits in ContinueStart for the close
                        // callback.
                        case Mode.Continue:
                            commonDialogUIManager.OnCloseDialog();
                            getBounsParts.Hide();
                            raceUI.StartNextRace(false);
                            mode = Mode.ContinueStart;
                        break;

                        // YES to the second question retires: the race is left through RaceManager
                        // and the retire flag is stored.
                        case Mode.ContinueConfirm:
                            commonDialogUIManager.OnCloseDialog();
                            getBounsParts.Hide();
                            mode = Mode.RetireStart;
                            raceManager.OnRaceRetireDisconnect();
                            playerPrefsUtil.IsRaceRetire = true;
                        break;
                        
                        case Mode.BillingConfirm:
                        break;

                    }
                break;
                
                case "LeftBtn":
                    switch(mode){
                        case Mode.Invalid:
                        break;

                        // NO to the offer moves to the second question, and NO there returns to
                        // the offer, so the player loops between the two until a YES.
                        case Mode.Continue:
                            commonDialogUIManager.OnCloseDialog();
                            mode = Mode.ContinueClose;
                            nextMode = Mode.ContinueConfirm;
                            nextShowType = ShowType.ContinueConfirm;
                            break;

                        case Mode.ContinueConfirm:
                            commonDialogUIManager.OnCloseDialog();
                            mode = Mode.ContinueConfirmClose;
                            nextMode = Mode.Continue;
                            nextShowType = ShowType.Continue;

                            break;

                        // NO to billing also returns to the continue offer through the same
                        // ContinueConfirmClose transit state.
                        case Mode.BillingConfirm:
                            commonDialogUIManager.OnCloseDialog();
                            mode = Mode.ContinueConfirmClose;
                            nextMode = Mode.Continue;
                            nextShowType = ShowType.Continue;
                            break;

                    }
                break;
                
                case "OKBtn":
                    switch(mode){
                        case Mode.GameOver:
                            // The mode is set before closing, so the close callback finds
                            // RetireStart however soon it fires.
                            mode = Mode.RetireStart;
                            commonDialogUIManager.OnCloseDialog();
                            getBounsParts.Hide();
                            raceManager.OnRaceRetireDisconnect();
                            playerPrefsUtil.IsRaceRetire = true;
                        break;
                    }
                break;
            }
        }

        public void OnContinueComplete(){
            Debug.Log("OnContinueComplete");
            // Unity runs coroutines only on an active object, so this must be called while the
            // screen is still shown.
            StartCoroutine(OnCloseNetworkDialog());
        }

        private IEnumerator OnCloseNetworkDialog(){
            commonDialogUIManager.OnCloseDialog();
            // Polls at the end of each frame until the manager reports the dialog closed, and only
            // then resumes the race and hides the screen.
            while(!commonDialogUIManager.IsDialogClose){
                yield return new WaitForEndOfFrame();
            }
            getBounsParts.Hide();
            raceUI.StartNextRace(false);
            mode = Mode.Invalid;
            gameObject.SetActive(false);
        }
    }
}
