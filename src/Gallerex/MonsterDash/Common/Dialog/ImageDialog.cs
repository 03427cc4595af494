using UnityEngine;

using Gallerex.MonsterDash.Manager;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog
{
	/// <summary>
	/// 画像表示ダイアログ
	/// </summary>
	public class ImageDialog : CommonDialog
	{
		#region field
		/// <summary>
		/// デフォルトWIDTH
		/// </summary>
		public const int DEFAULT_WIDTH = 608;

		/// <summary>
		/// デフォルトHEIGHT
		/// </summary>
		public const int DEFAULT_HEIGHT = 610;
		
		/// <summary>
		/// OKボタンのラベル
		/// </summary>
		[SerializeField] private UILabel okBtnLabel;

		/// <summary>
		/// テクスチャ
		/// </summary>
		[SerializeField] private UITexture texture;

		/// <summary>
		/// テクスチャ読み込みフラグ
		/// </summary>
		private bool isLoad;

		/// <summary>
		/// リソースマネージャ
		/// </summary>
		private ResourceManager resourceManager;

		/// <summary>
		/// ポップアップフラグ
		/// </summary>
		private bool popupMode = false;

		/// <summary>
		/// 閉じられた時に実行する動作
		/// </summary>
		private System.Action popupCallBack;

		/// <summary>
		/// テクスチャ名
		/// </summary>
		private string textureFileName = string.Empty;
		#endregion

		#region property
		/// <summary>
		/// OKボタンのラベル取得
		/// </summary>
		public UILabel OkBtnLabel
		{
			get
			{
				return this.okBtnLabel;
			}
		}

		#endregion
		
		#region method

		/// <summary>
		/// スタート処理
		/// </summary>
		private void Awake()
		{
			// リソースマネージャ
			resourceManager = Singleton<ResourceManager>.Instance;
		}

		/// <summary>
		/// 初期化（OKボタンのみ表示する場合）
		/// </summary>
		/// <param name='title'>
		/// タイトル
		/// </param>
		/// <param name='okTxt'>
		/// OKボタン文言
		/// </param>
		/// <param name='textureFileName'>
		/// テクスチャ名
		/// </param>
		public void initWithOKBtn(int positionY, int width, int height, string title, string okTxt, string textureFileName)
		{
			// Plain mode: OnCloseDialog takes the base path and notifies the parent object instead
			// of calling popupCallBack.
			popupMode = false;

			// Image dialogs have no detail text; passing null clears the detail label.
			this.init(positionY, width, height, title, null);
			
			// Unlike ErrorDialog, there is no fallback here: null or empty okTxt leaves the label
			// text as it was.
			if (okTxt != null && okTxt.Length > 0)
			{
				this.OkBtnLabel.text = okTxt;
			}

			this.textureFileName = textureFileName;
			// Loading is only started here; Update polls the load state and assigns the texture
			// once it is END.
			resourceManager.LoadTexture(string.Empty, textureFileName);

			// テクスチャを更新しないようにする
			texture.mainTexture = null;
			// Set after clearing the texture, so Update swaps the new image in only when the load
			// finishes.
			isLoad = true;
		}

		/// <summary>
		/// ベース用の初期化
		/// </summary>
		/// <param name='titleKey'>
		/// タイトルのキー
		/// </param>
		/// <param name='textureFileName'>
		/// テクスチャ名
		/// </param>
		public void initBase(string titleKey, string textureFileName)
		{
			string title = ExLocalization.Get(titleKey);
			string okText = ExLocalization.Get("Common_OK");
			popupMode = false;
			initWithOKBtn(CommonDialog.DEFAULT_POSITION_Y, ImageDialog.DEFAULT_WIDTH, ImageDialog.DEFAULT_HEIGHT, title, okText, textureFileName);
		}

		/// <summary>
		/// ポップアップ用の初期化
		/// </summary>
		/// <param name='title'>
		/// タイトル
		/// </param>
		/// <param name='textureFileName'>
		/// テクスチャ名
		/// </param>
		/// <param name='action'>
		/// 閉じられた時に実行する動作
		/// </param>
		public void initPopup(string title, string textureFileName ,System.Action action)
		{
			// Popup mode changes the close path: the callback runs instead of a message to the
			// parent object.
			popupMode = true;
			popupCallBack = action;

			string okTxt = ExLocalization.Get("Common_OK");

			this.init(CommonDialog.DEFAULT_POSITION_Y, ImageDialog.DEFAULT_WIDTH, ImageDialog.DEFAULT_HEIGHT, title, null);
			
			if (okTxt != null && okTxt.Length > 0)
			{
				this.OkBtnLabel.text = okTxt;
			}

			this.textureFileName = textureFileName;
			// Popups load the asset bundle under "data/" before requesting the texture from it.
			resourceManager.LoadAssetBundleData("data/", textureFileName);
			resourceManager.LoadTexture(string.Empty, textureFileName, textureFileName);

			// テクスチャを更新しないようにする
			texture.mainTexture = null;
			isLoad = true;
		}

		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update ()
		{
			// テクスチャ読み込み済み
			if (isLoad && resourceManager.GetLoadState(textureFileName) == ResourceManager.LoadState.END)
			{
				texture.mainTexture = resourceManager.GetTexture(textureFileName);
				// Cleared so the texture is assigned only once per init, not on every frame.
				isLoad = false;
			}
		}

		/// <summary>
		/// ダイアログのクローズ
		/// </summary>
		public override void OnCloseDialog()
		{
			if (popupMode)
			{
				// ポップアップの時は閉じた後の処理が変わるのでここで処理する
				iTween.ScaleTo(this.gameObject, iTween.Hash(
					"x", 0f,
					"y", 0f,
					"time", this.dialogOpenCloseTime,
					"oncomplete", "OnClosePopupHandler"
					));
				
				// フェード処理
				FadePanel fadePanel = this.gameObject.GetComponent<FadePanel>();
				if (fadePanel != null)
				{
					fadePanel.ExecuteFadeOut();
				}
			}
			else
			{
				base.OnCloseDialog();
			}
		}


		/// <summary>
		/// 終了完了ハンドラ
		/// </summary>
		private void OnClosePopupHandler()
		{
			// With a null callback the popup just closes; in popup mode the parent object gets no
			// close message.
			if (popupCallBack != null)
			{
				popupCallBack();
			}
		}

		#endregion
	}
}
