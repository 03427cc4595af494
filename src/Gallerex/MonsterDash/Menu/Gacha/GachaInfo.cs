/*
 * Drives one gacha entry on the gacha screen. `init` stores the schedule packet, sets the title
 * and builds the banner texture name from the model id. If that texture is already loaded it is
 * used at once; otherwise a bundle and texture load is started and `Update` polls it each frame
 * until it finishes. `init` also picks which draw buttons are active from the gacha type, the
 * payment type and whether a free daily draw is available, and marks the multi-draw button to be
 * grayed, which `Update` applies later. Taps record this entry as the UI manager's selection
 * before forwarding, and the schedule-based properties need `init` to have run first.
 */
using UnityEngine;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Control.Ingame;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Utility;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;

/// <summary>
/// ガチャ情報クラス
/// </summary>
namespace Gallerex.MonsterDash.Menu.Gacha
{
    public class GachaInfo : MonoBehaviour {

        /// <summary>
        /// Receives this instance as `selectedGachaInfo` before each tap is forwarded, so the
        /// manager acts on the tapped entry.
        /// </summary>
        [SerializeField] private GachaUIManager uiManager = null;

        // ガチャ名ラベル
        [SerializeField] private UILabel	gachaNameLabel = null;

        // ガチャテクスチャ
        [SerializeField] private UITexture	gachaTexture = null;


        // フリーガチャボタンオブジェクト
        [SerializeField] private GameObject freeGachaBtnObj = null;

        // 単発ガチャボタンオブジェクト
        [SerializeField] private GameObject singleGachaBtnObj = null;

        // 複数ガチャボタンオブジェクト
        [SerializeField] private GameObject multiGachaBtnObj = null;


        // 画像読み込み中
        private bool			isLoad = false;

        // リソース管理
        private ResourceManager	resMng = null;

        // ガチャテクスチャ名
        private System.String gachaTextureName = string.Empty;

        // 複数ガチャが引けない時は表示をグレーにする
        private bool isMultiButtonGrayOut = false;


        /// ページNo参照
        public int PageNo {
            get;
            private set;
        }

        /// ガチャ名ラベル参照
        public UILabel GachaNameLabel {
            get { return this.gachaNameLabel; }
        }

        /// ガチャボタンラベル参照
        public UILabel MultiGachaBtnLabel {
            // Searched again on every access; `GetComponentInChildren` returns the first `UILabel`
            // on the multi-draw button or its children.
            get { return multiGachaBtnObj.GetComponentInChildren<UILabel>(); }
        }

        /// 複数ガチャカウント参照
        public int MultiGachaCount{
            // How many draws the player's balance covers, by integer division of the balance by
            // the per-draw cost; for example 25 gacha points at a cost of 10 gives 2. With no
            // schedule, or with a payment type other than gacha points or medals, the result is 0.
            get{
               if(GachaSchedule != null){
                   if(GachaSchedule.paymentTypeCode == PaymentTypeCode.GACHA_POINT){
                       return PlayerObject.getInstance().PlayerStatus.gachaPoint / GachaSchedule.gachaPoint;
                   }
                   else if(GachaSchedule.paymentTypeCode == PaymentTypeCode.MEDAL){
                       return PlayerObject.getInstance().PlayerStatus.medal / GachaSchedule.medal;
                   }

               }
               return 0;
            }
        }

        /// ガチャスケジュール参照
        public GachaSchedulePacket GachaSchedule {
            get;
            private set;
        }

        /// ガチャID
        public int GachaId {
            // These forwarders dereference `GachaSchedule` without a check, so reading them before
            // `init` throws a `NullReferenceException`.
            get{ return this.GachaSchedule.gachaId; }
        }

        /// ガチャタイプ
        public  GachaTypeCode GachaType {
            get{ return this.GachaSchedule.gachaTypeCode; }
        }

        /// ガチャ支払い
        public PaymentTypeCode PaymentType {
            get{ return this.GachaSchedule.paymentTypeCode; }
        }

        /// ガチャクリスタル消費数
        public int Crystal {
            get{ return this.GachaSchedule.crystal; }
        }

        /// ガチャポイント消費数
        public int GachaPoint {
            get{ return this.GachaSchedule.gachaPoint; }
        }

        /// ガチャメダル消費数
        public int Medal {
            get{ return this.GachaSchedule.medal; }
        }


        void Awake(){
            // `init` and `Update` both call through `resMng`, so they rely on `Awake` having run
            // first.
            resMng = Singleton<ResourceManager>.Instance;
        }

        // Use this for initialization
        void Start () {	
        }
	
        // Update is called once per frame
        void Update () {

            // テクスチャ読み込み中
            if (isLoad) {

                // Once the load state reaches END, the bundle is released, the texture is assigned
                // and its color restored, and `isLoad` is cleared so polling stops.
                if (gachaTextureName != null) {

                    // 読み込みが終わっていいたら抜ける
                    if (resMng.GetLoadState (gachaTextureName) == ResourceManager.LoadState.END) {

                        resMng.ReleaseAssetBundle (gachaTextureName);

                        // テクスチャ設定
                        this.gachaTexture.mainTexture = resMng.GetTexture (gachaTextureName);

                        // α値戻す
                        gachaTexture.color = Color.white;

                        isLoad = false;
                    }
                } else {
                    isLoad = false;
                }
            }


            // 複数ガチャが引けない時なら
            if(multiGachaBtnObj.activeSelf){
                // The gray-out is applied only after the button's `defaultColor` is white.
                // Clearing the flag afterwards makes the disable happen once per `init`.
                UIButton btn = multiGachaBtnObj.GetComponent<UIButton>();
                if(btn.defaultColor == Color.white && isMultiButtonGrayOut){
                    ButtonName btnName = multiGachaBtnObj.GetComponent<ButtonName> ();
                    btnName.SetState (ButtonName.BUTTON_STATE.DISABLE);
                    this.isMultiButtonGrayOut = false;
                }
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="gachaTitle">ガチャ名</param>
        /// <param name="gachaSchedulePacket">ガチャスケジュールパケット</param>
        public void init(GachaSchedulePacket gachaSchedulePacket, string gachaTitle, string multiGachaBtnTxt, int pageNo){

            // Stored first so the properties above are usable by the rest of `init` and by later
            // callers.
            this.GachaSchedule	= gachaSchedulePacket;
            this.GachaNameLabel.text	= gachaTitle;

            int gachaModelId = gachaSchedulePacket.modelId;

            // ガチャ画像
            this.gachaTextureName = "gc"+ string.Format("{0:00000}", gachaModelId);

            // 2回目以降の読み込みの時は、キャッシュ済み画像を読み込める
            if (resMng.GetLoadState (gachaTextureName) == ResourceManager.LoadState.END) {
                this.gachaTexture.mainTexture = resMng.GetTexture (gachaTextureName);
                this.gachaTexture.color = Color.white;
                isLoad = false;
            } else {
                resMng.LoadAssetBundleData ("data/", gachaTextureName, 0);
                resMng.LoadTexture (string.Empty, gachaTextureName, gachaTextureName, 0);
                this.gachaTexture.mainTexture = null;
                isLoad = true;
            }
            Debug.Log("gachaId [" + gachaSchedulePacket.gachaId + "], gachaModelId [" + gachaModelId + "], gachaSchedulePacket.gachaTypeCode [" + gachaSchedulePacket.gachaTypeCode + "], gachaSchedulePacket.paymentTypeCode ["+ gachaSchedulePacket.paymentTypeCode + "]");

            // For a NORMAL gacha with free daily draws enabled and a free draw available to the
            // player, only the free button shows. Otherwise single and multi are shown.
            // `freeGachaBtnObj` may be unassigned, hence the null checks.
            if(gachaSchedulePacket.gachaTypeCode == GachaTypeCode.NORMAL){
                // 無料ガチャが有効で、かつ無料で引ける時
                if(gachaSchedulePacket.freeDailyGacha && PlayerObject.getInstance().Player.playerStatusPacket.freeGacha){
                    if(this.freeGachaBtnObj != null){
                        this.freeGachaBtnObj.SetActive (true);
                    }
                    singleGachaBtnObj.SetActive (false);
                    multiGachaBtnObj.SetActive (false);
                }
                else{
                    if(this.freeGachaBtnObj != null){
                        this.freeGachaBtnObj.SetActive (false);
                    }
                    singleGachaBtnObj.SetActive (true);
                    multiGachaBtnObj.SetActive (true);

                    // 複数ガチャがガチャポイントで引けない時なら表示をグレーアウトしておく
                    if(PlayerObject.getInstance().PlayerStatus.gachaPoint / gachaSchedulePacket.gachaPoint <= 1){
                        this.isMultiButtonGrayOut = true;
                    }
                    MultiGachaBtnLabel.text = multiGachaBtnTxt;
                }
            }
            // メダルガチャの時
            else if(gachaSchedulePacket.gachaTypeCode == GachaTypeCode.EVENT && gachaSchedulePacket.paymentTypeCode == PaymentTypeCode.MEDAL){
                // multiGachaをメダルガチャで買えない時なら表示をグレーアウトしておく
                if(PlayerObject.getInstance().PlayerStatus.medal / gachaSchedulePacket.medal <= 1){
                    this.isMultiButtonGrayOut = true;
                }
                MultiGachaBtnLabel.text = multiGachaBtnTxt;
            }
            else{
                // フリーガチャは非表示
                if(this.freeGachaBtnObj != null){
                    this.freeGachaBtnObj.SetActive (false);
                }
                singleGachaBtnObj.SetActive (true);
                multiGachaBtnObj.SetActive (true);

                // 複数回ガチャボタンの表示テキスト
                MultiGachaBtnLabel.text	= multiGachaBtnTxt;
            }

            // ページNo
            this.PageNo	= pageNo;
        }
        /// <summary>
        /// 初期化処理クラスコピー
        /// </summary>
        public void initFromClass(GachaInfo gachaInfo){
            // Copies another entry by re-running `init` with its schedule, its current label texts
            // and its page number, so the source must already be initialized.
            init(gachaInfo.GachaSchedule, gachaInfo.GachaNameLabel.text, gachaInfo.MultiGachaBtnLabel.text, gachaInfo.PageNo);
        }

        /// ガチャボタンをタップしたときの動作
        public void OnTapSingleGachaBtn()
        {
            uiManager.selectedGachaInfo = this;
            uiManager.OnTapSingleGachaBtn ();
        }

        /// 複数ガチャボタンをタップしたときの動作
        public void OnTapMultiGachaBtn()
        {
            uiManager.selectedGachaInfo = this;
            uiManager.OnTapMultiGachaBtn ();
        }


        public void OnTapGachaBanner(){
            Debug.Log("OnTap GachaBanner: " + GachaSchedule.gachaName);
            // The sound plays only when `ShowGachaWebView` reports true.
            if(uiManager.ShowGachaWebView(GachaSchedule)){
                // Seを再生する
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
            }

        }
    }
}
