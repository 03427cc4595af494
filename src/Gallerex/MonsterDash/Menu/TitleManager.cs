// ------------------------------------------------------------------------------
//  <summary>
//  タイトルシーンのメイン処理
//  </summary>
// ------------------------------------------------------------------------------

using UnityEngine;

using Gallerex;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Menu
{
	public class TitleManager : MonoBehaviour
	{
        [SerializeField] private UILabel versionLabel;
        [SerializeField] private UILabel playerIDLabel;

        private CommonDialogUIManager commonDialogUIManager;
        private CommonUIManager commonUI;
        private FadeUI fadeUI;
        private SoundManager soundManager;

        private enum Mode
        {
            Invalid = -1,

            Wait,
            Init,
            StartUp,
            FadeWait,
            ShowDialog,
            Quit
        }

        private enum DIALOG_KIND
        {
            NONE,
            DATA_CHECK,
            QUIT
        }

        private Mode mode = Mode.Invalid;
        private Mode nextMode = Mode.Invalid;

        private DIALOG_KIND dialogKind;
        
        
        //------------------------------------------------------
        //
		// Use this for initialization
        //
        //------------------------------------------------------
        private void Awake()
        {
            // フレームレートを30FPSで固定
            Application.targetFrameRate = 30;

            Screen.SetResolution(Screen.width, Screen.height, false);

            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            commonUI = Singleton<CommonUIManager>.Instance;
            fadeUI = commonUI.FadeUI;
            soundManager = Singleton<SoundManager>.Instance;

            soundManager.StopBgm(0);
            soundManager.RemoveNotAlwaysBgmClip();
            soundManager.RemoveNotAlwaysSeClip();

            string[] seNameList = {
                                "se00",
                                "se01",
                                "se02",
                                "se03",
                                "se04",
                                "se05",
                                "se06",
                                "se59"
            };
            // SEの一括ロード
            foreach ( string seName in seNameList )
            {
                soundManager.LoadSeData( seName, true, null );
            }

			string environmentSuffix = string.Empty;
			
			// バージョン表示
            versionLabel.text = "Ver 1.4.0" + environmentSuffix;
			PlayerPrefsUtil playerPrefs = new PlayerPrefsUtil();
         playerIDLabel.text = "ID:" + playerPrefs.PlayerIdStrForScreen;

            // プレイヤー設定値のボリューム値でサウンドレベルを設定する
            float volBgm = playerPrefs.BgmVolume;
            float volSe = playerPrefs.SeVolume;
            soundManager.SetBgmVolume(volBgm);
            soundManager.SetSeVolume(volSe);

            // BGM再生
            soundManager.LoadBgmData("bgm00", false, null);
            soundManager.PlayBgm("bgm00", 0f, 1f); 
        }

        //------------------------------------------------------
        void Start()
        {
        	fadeUI.FadeIn(MenuConstants.TITLE_FADE_TIME);
            
            mode    = Mode.Invalid;
            nextMode = Mode.Init;
        }

        //------------------------------------------------------
        void Update()
        {
            if (!fadeUI.IsFade())
            {
                if (this.mode != this.nextMode)
                {
                    switch (this.nextMode)
                    {
                        case Mode.Init:
                            {                               
                                fadeUI.ResetFadeSpriteColor();

                                this.mode = this.nextMode;
                                this.nextMode = Mode.Wait;
                            } break;
                        case Mode.Wait:
                            {
                                this.mode = this.nextMode;
                            }
                            break;
                        case Mode.ShowDialog:
                            {
                                this.mode = this.nextMode;
                            }
                            break;
                        case Mode.StartUp:
                            {
                                Application.LoadLevel("Download");
                            }
                            break;
                        default:
                            break;
                    }
                }
				#if !UNITY_EDITOR
                else
                {
                    // Androidのバックキー（Escape）で終了ダイアログを表示
					if (Application.platform == RuntimePlatform.Android) {
                        if (Input.GetKey(KeyCode.Escape))
                        {
                            this.OnTapBackBtn();
                        }
                    }
                }
				#endif
            }
        }
        
		
		//------------------------------------------------------
        //  改造OS判定呼び出し
        //------------------------------------------------------
		private bool checkCrack()
        {
            // 改造OS判定
            if ( Crackify.IsBan() )
            {
                GlobalParameter global = Singleton<GlobalParameter>.Instance;
                global.isCrack = true;
                Application.LoadLevel("Error");
                return true;
            }
            return false;
        }

        //------------------------------------------------------
        //  タイトル画面タップ処理
        //  シーンへ遷移ボタンを取得
        //------------------------------------------------------
		public void OnTapScreen()
		{
			if ( mode == Mode.Wait )
			{
                soundManager.PlaySe("se00", false, 1f);
				
				if(checkCrack()){
                    return;
                }
                this.nextMode = Mode.StartUp;
                this.mode = Mode.FadeWait;
                fadeUI.FadeOut(0.5f);
			}
		}

        //------------------------------------------------------
        //  データチェック削除ボタン処理
        //------------------------------------------------------
        public void OnTapDataCheck()
        {
            if (this.mode == Mode.Wait)
            {
                soundManager.PlaySe("se00", false, 1f);
				
				if(checkCrack()){
                    return;
                }
                this.nextMode = Mode.ShowDialog;
                this.dialogKind = DIALOG_KIND.DATA_CHECK;
                ConfirmDialog dlg = this.commonDialogUIManager.ConfirmDialogTypeB;
				
                string strTitle  = ExLocalization.Get("Title_DataCheckDialog_Title");
                string strDetail = ExLocalization.Get("Title_DataCheckDialog_Detail");
                string strLeft   = ExLocalization.Get("Title_DataCheckDialog_LeftBtn");
                string strRight  = ExLocalization.Get("Title_DataCheckDialog_RightBtn");

                dlg.initWithBtn(0, 608, 320, strTitle, strDetail, strLeft, strRight);
                dlg.DetailLabel.alignment = NGUIText.Alignment.Center;
                // 文字数が多い為フォントサイズを調整しているが、指定外のUIサイズの可能性がある
                dlg.LeftBtnLabel.fontSize = 24;
                dlg.RightBtnLabel.fontSize = 24;

                this.commonDialogUIManager.NotifyObj = gameObject;
                this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f, false);
            }
            else if (this.mode == Mode.ShowDialog)
            {
                // LeftBtnの処理を実行
                ButtonName buttonName = new ButtonName();
                buttonName.button = ButtonNameDefine.BUTTON.DIALOG_LEFT;

                this.OnTapDialogProc(buttonName);
            }
        }

        //------------------------------------------------------
        //  戻るボタン処理
        //------------------------------------------------------
        public void OnTapBackBtn()
        {
            if (mode == Mode.Wait)
            {
                soundManager.PlaySe("se00", false, 1f);

                nextMode = Mode.ShowDialog;
                dialogKind = DIALOG_KIND.QUIT;
                
				ConfirmDialog dlg = commonDialogUIManager.ConfirmDialogTypeB;
				string strTitle  = ExLocalization.Get("Title_QuitDialog_Title");
                string strDetail = ExLocalization.Get("Title_QuitDialog_Detail");
                string strLeft   = ExLocalization.Get("Title_QuitDialog_LeftBtn");
                string strRight  = ExLocalization.Get("Title_QuitDialog_RightBtn");
                
                dlg.initWithBtn(0, 608, 320, strTitle, strDetail, strLeft, strRight);
                dlg.DetailLabel.alignment = NGUIText.Alignment.Left;
                // 文字数が多い為フォントサイズを調整しているが、指定外のUIサイズの可能性がある
                dlg.LeftBtnLabel.fontSize = 24;
                dlg.RightBtnLabel.fontSize = 24;

                commonDialogUIManager.NotifyObj = this.gameObject;
                commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f, false);
            }
            else if (mode == Mode.ShowDialog)
            {
            }
        }

        //------------------------------------------------------
        // ダイアログボタン押下処理（削除・終了）
        //------------------------------------------------------
        public void OnTapDialogProc(ButtonName btnName)
        {
            string buttonName = btnName.getButtonName();

            Debug.Log("Title.OnTapDialogProc() : mode [" + this.mode + "], btnName [" + buttonName + "]");

            if (this.mode != Mode.ShowDialog)
            {
                return;
            }

            switch (buttonName)
            {
                case "LeftBtn":
                    {
                        this.commonDialogUIManager.OnCloseDialog();
                        soundManager.PlaySe("se00", false, 1f);

                        this.nextMode = Mode.Wait;
                        break;
                    }
                case "RightBtn":
                    {
                        if (dialogKind == DIALOG_KIND.DATA_CHECK)
                        {
                            // 改造OS判定
                            if (checkCrack())
                            {
                                return;
                            }

                            // ダウンロードデータ削除
                            DownloadManager.DownLoadDataDelete();

                            this.commonDialogUIManager.OnCloseDialog();
                            soundManager.PlaySe("se00", false, 1f);

                            this.nextMode = Mode.StartUp;
                            this.mode = Mode.FadeWait;
                            this.fadeUI.FadeOut(0.5f);
                        }
                        else if (dialogKind == DIALOG_KIND.QUIT)
                        {
                            this.commonDialogUIManager.OnCloseDialog();
                            soundManager.PlaySe("se00", false, 1f);

                            // 終了
                            this.nextMode = Mode.Quit;

                            Application.Quit();
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
    }
}
