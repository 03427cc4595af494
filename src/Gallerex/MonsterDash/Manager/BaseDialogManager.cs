using UnityEngine;

namespace Gallerex.MonsterDash.Manager
{
	/// <summary>
	/// 画面ごとのダイアログ管理の基底クラス
	/// </summary>
	public class BaseDialogManager : MonoBehaviour
	{
		//----- Fields
		[SerializeField]
		private GameObject dialogCameraObj;

		//----- Properties
		/// <summary>
		/// ダイアログ用カメラ
		/// </summary>
		public GameObject DialogCameraObj {
			// Assigned in the inspector; null if left unset.
			get { return dialogCameraObj; }
		}

		/// <summary>
		/// ダイアログを開いているか
		/// </summary>
		public bool IsDialogOpen { get; set; }

		/// <summary>
		/// ダイアログの結果を通知するGameObject
		/// </summary>
		public GameObject NotifyObj { get; set; }
	}
}
