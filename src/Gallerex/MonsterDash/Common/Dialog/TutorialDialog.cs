using UnityEngine;

using Gallerex.MonsterDash.Manager;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog
{
	/// <summary>
	/// チュートリアルダイアログ
	/// </summary>
	public class TutorialDialog : CommonDialog
	{
		#region field
		/// <summary>
		/// デフォルトWIDTH
		/// </summary>
		public const int DEFAULT_WIDTH = 608;
		
		/// <summary>
		/// デフォルトHEIGHT
		/// </summary>
		public const int DEFAULT_HEIGHT = 720;
		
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
		/// Use this for initialization
		/// </summary>
		void Start ()
		{
		}
		
		/// <summary>
		/// 初期化（OKボタンのみ表示する場合）
		/// </summary>
		/// <param name='title'>
		/// タイトル
		/// </param>
		/// <param name='detail'>
		/// 詳細
		/// </param>
		/// <param name='okTxt'>
		/// OKボタン文言
		/// </param>
		/// <param name='textureFileName'>
		/// テクスチャ名
		/// </param>
		public void initWithOKBtn(int positionY, int width, int height, string title, string detail, string okTxt, string textureFileName)
		{
			// Position, size, title and detail are set by the base init; the OK label and the
			// image are handled below.
			this.init(positionY, width, height, title, detail);
			
			// Null or empty okTxt leaves the label text as it was; initBase always passes the
			// localized OK text.
			if (okTxt != null && okTxt.Length > 0)
			{
				this.OkBtnLabel.text = okTxt;
			}

			this.textureFileName = textureFileName;
			// Loading is started here; Update assigns the texture once the load state for
			// textureFileName is END.
			resourceManager.LoadTexture(string.Empty, textureFileName);
			
			// テクスチャを更新しないようにする
			texture.mainTexture = null;
			// Set after clearing the texture, so the old image is not shown while the new one
			// loads.
			isLoad = true;
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name='titleKey'>
		/// タイトルのキー
		/// </param>
		/// <param name='detailKey'>
		/// 詳細のキー
		/// </param>
		/// <param name='textureFileName'>
		/// テクスチャ名
		/// </param>
		public void initBase(string titleKey, string detailKey, string textureFileName)
		{
			// Title and detail are localization keys here, not display text.
			string title = ExLocalization.Get(titleKey);
			string detail = ExLocalization.Get(detailKey);
			string okText = ExLocalization.Get("Common_OK");
			initWithOKBtn(CommonDialog.DEFAULT_POSITION_Y, TutorialDialog.DEFAULT_WIDTH, TutorialDialog.DEFAULT_HEIGHT, title, detail, okText, textureFileName);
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
		#endregion
	}
}
