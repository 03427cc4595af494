using UnityEngine;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog
{
	/// <summary>
	/// 通信中表示ダイアログクラス
	/// </summary>
	public class NetworkDialog : CommonDialog
	{
		#region field
		/// <summary>
		/// ダイアログのデフォルトY
		/// </summary>
		public const int DEFAULT_POSITION_Y = 0;
		
		/// <summary>
		/// ダイアログのデフォルトW
		/// </summary>
		public const int DEFAULT_WIDTH = 640;
		
		/// <summary>
		/// ダイアログのデフォルトH
		/// </summary>
		public const int DEFAULT_HEIGHT = 250;

		/// <summary>
		/// 接続中グラフィック
		/// </summary>
		[SerializeField] private GameObject connectingSpriteObj;

		#endregion

		#region property
		#endregion
		
		#region method
		
		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start ()
		{
			// 初期化
			this.init(DEFAULT_POSITION_Y, DEFAULT_WIDTH, DEFAULT_HEIGHT, null, null);
		}
		
		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update ()
		{
			// ダイアログの表示が終わったら、「通信中」を表示
			if (this.gameObject.transform.localScale.y >= 1f)
			{
				// The connecting graphic shows only once the open tween has brought scale y to 1,
				// and is hidden during opening and closing.
				this.connectingSpriteObj.SetActive(true);
			}
			else
			{
				this.connectingSpriteObj.SetActive(false);
			}
		}

		/// <summary>
		/// ダイアログのオープン
		/// </summary>
		public virtual void OnOpenDialog()
		{
			// x is kept at 1, so the dialog unfolds vertically only instead of growing from a
			// point.
			this.gameObject.transform.localScale = new Vector3(1f, 0f, 1f);
			iTween.ScaleTo(this.gameObject, iTween.Hash(
				"x", 1f,
				"y", 1f,
				"time", MenuConstants.DIALOG_OPEN_CLOSE_TIME,
				"oncomplete", "CompleteOpenHandler"
			));
		}

		/// <summary>
		/// ダイアログのクローズ
		/// </summary>
		public virtual void OnCloseDialog()
		{
			// x stays at 1 so the dialog folds up vertically; the time is the MenuConstants value,
			// not the serialized dialogOpenCloseTime.
			iTween.ScaleTo(this.gameObject, iTween.Hash(
				"x", 1f,
				"y", 0f,
				"time", MenuConstants.DIALOG_OPEN_CLOSE_TIME,
				"oncomplete", "CompleteCloseHandler"
			));
		}
		#endregion
	}
}
