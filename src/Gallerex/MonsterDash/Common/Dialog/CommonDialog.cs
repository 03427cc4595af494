using UnityEngine;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.MonsterDash.Manager;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog
{
	/// <summary>
	/// 共通ダイアログ基底クラス
	/// </summary>
	public class CommonDialog : MonoBehaviour
	{
		#region field
		/// <summary>
		/// 通知先OBJ
		/// </summary>
		[SerializeField] private GameObject dialogParentObj;

		/// <summary>
		/// タイトルLabel
		/// </summary>
		[SerializeField] private UILabel titleLabel;

		/// <summary>
		/// 詳細LABEL
		/// </summary>
		[SerializeField] private UILabel detailLabel;

		/// <summary>
		/// ダイアログのデフォルトY
		/// </summary>
		public const int DEFAULT_POSITION_Y = 0;

		/// <summary>
		/// ダイアログのオープン/クローズ時間
		/// </summary>
		[SerializeField] protected float dialogOpenCloseTime = MenuConstants.DIALOG_OPEN_CLOSE_TIME;

		#endregion

		#region property
		/// <summary>
		/// TitleLabel
		/// </summary>
		public UILabel TitleLabel
		{
			get{ return titleLabel; }
		}

		/// <summary>
		/// DetailLabel
		/// </summary>
		public UILabel DetailLabel
		{
			get{ return detailLabel; }
		}

		/// <summary>
		/// DialogParentObj
		/// </summary>
		public GameObject DialogParentObj
		{
			get{return dialogParentObj;}
			set{dialogParentObj = value;}
		}

		/// <summary>
		/// Yサイズ
		/// </summary>
		public int PositionY
		{
			set
			{
				// localPosition returns a copy of the Vector3 struct, so the changed copy has to
				// be written back for the move to take effect.
				Vector3 pos = this.gameObject.transform.localPosition;
				pos.y = value;
				this.gameObject.transform.localPosition = pos;
			}
		}

		/// <summary>
		/// Widthサイズ
		/// </summary>
		public int Width
		{
			set
			{
				// Requires a UISprite on this same GameObject; without one GetComponent returns
				// null and this line throws.
				this.gameObject.GetComponent<UISprite>().width = value;
			}
		}

		/// <summary>
		/// Heightサイズ
		/// </summary>
		public int Height
		{
			get
			{
				// Reads the same UISprite that Width and Height write to, so the getter returns
				// the size set through init.
				return this.gameObject.GetComponent<UISprite>().height;
			}
			set
			{
				this.gameObject.GetComponent<UISprite>().height = value;
			}
		}
		#endregion

		#region method

		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start ()
		{
		}

		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update ()
		{
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name='width'>
		/// 幅
		/// </param>
		/// <param name='height'>
		/// Height.
		/// </param>
		/// <param name='title'>
		/// Title.
		/// </param>
		/// <param name='detail'>
		/// Detail.
		/// </param>
		public void init(int positionY, int width, int height, string title, string detail)
		{
			// サイズ
			this.PositionY = positionY;
			this.Width = width;
			this.Height = height;

			// A dialog prefab may have no title label; each label is touched only when it is
			// assigned.
			if (this.TitleLabel != null)
			{
				// Null or empty text clears the label, so a reused dialog never keeps the text
				// from its previous use.
				if (title != null && title.Length > 0)
				{
					this.TitleLabel.text = title;
				}
				else
				{
					this.TitleLabel.text = string.Empty;
				}
			}

			if (this.DetailLabel != null)
			{
				if (detail != null && detail.Length > 0)
				{
					this.DetailLabel.text = detail;
				}
				else
				{
					this.DetailLabel.text = string.Empty;
				}

				// Every init resets the detail to left alignment; a subclass that wants another
				// alignment must set it after calling init.
				this.DetailLabel.alignment = NGUIText.Alignment.Left;
			}
		}

		/// <summary>
		/// ダイアログのオープン
		/// </summary>
		public virtual void OnOpenDialog()
		{
			// Scale is reset to zero first, so the open tween always grows from nothing, even when
			// reopened partway through a close.
			this.gameObject.transform.localScale = Vector3.zero;
			// iTween calls "CompleteOpenHandler" by name on this GameObject when the tween ends,
			// so renaming that method breaks the open notification.
			iTween.ScaleTo(this.gameObject, iTween.Hash(
				"x", 1f,
				"y", 1f,
				"time", this.dialogOpenCloseTime,
				"oncomplete", "CompleteOpenHandler"
			));

			// フェード処理
			FadePanel fadePanel = this.gameObject.GetComponent<FadePanel>();
			if (fadePanel != null)
			{
				// Blacking out first makes the fade-in always start from black, whatever state the
				// panel was in.
				fadePanel.ExecuteBlackOut();
				fadePanel.ExecuteFadeIn();
			}
		}

		/// <summary>
		/// 開始完了ハンドラ
		/// </summary>
		public void CompleteOpenHandler()
		{
			if (this.DialogParentObj != null)
			{
				// DontRequireReceiver lets a parent without this handler ignore the message
				// instead of logging an error.
				this.DialogParentObj.SendMessage("CompleteOpenHandler", SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// ダイアログのクローズ
		/// </summary>
		public virtual void OnCloseDialog()
		{
			iTween.ScaleTo(this.gameObject, iTween.Hash(
				"x", 0f,
				"y", 0f,
				"time", this.dialogOpenCloseTime,
				"oncomplete", "CompleteCloseHandler"
			));

			// フェード処理
			FadePanel fadePanel = this.gameObject.GetComponent<FadePanel>();
			if (fadePanel != null)
			{
				fadePanel.ExecuteFadeOut();
			}
		}

		/// <summary>
		/// 終了完了ハンドラ
		/// </summary>
		public void CompleteCloseHandler()
		{
			if (this.DialogParentObj != null)
			{
				this.DialogParentObj.SendMessage("CompleteCloseHandler", SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// ダイアログボタンタップ処理
		/// </summary>
		/// <param name='btnName'>
		/// ボタン名
		/// </param>
		public void OnTapProc(ButtonName btnName)
		{
			// タップしたボタンを通知する
			if (this.DialogParentObj != null)
			{
				// The tapped button is passed as the message argument, so the parent handler must
				// take a ButtonName.
				this.DialogParentObj.SendMessage("OnTapDialogProc", btnName, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		/// <summary>
		/// ダイアログのOKボタンタップSE再生
		/// </summary>
		public void OnPlaySe_Ok()
		{
			// OK
			SoundManager soundManager = Singleton<SoundManager>.Instance;
			soundManager.PlaySe("se00");
		}
		
		/// <summary>
		/// ダイアログのキャンセルボタンタップSE再生
		/// </summary>
		public void OnPlaySe_Cancel()
		{
			// キャンセル
			SoundManager soundManager = Singleton<SoundManager>.Instance;
			soundManager.PlaySe("se01");
		}
		#endregion
	}
}
