/*
 * Drives the opening and closing of a stage-select sub menu as a chain of PlayMaker FSM states.
 * Toggle caches the tapped button's grid, scroll bar, button object and tween target, locks button
 * taps and sends DO_NEXT. OnChildObjActivate, OnReposition, OnLocalPositionChange,
 * OnScrollBarValueSet, OnFinishedTween and OnFinalize each do one step and send DO_NEXT again;
 * OnTweenScale instead names OnFinishedTween as the tween's completion callback. isSubMenuOpenFlg
 * picks the opening or closing variant of each step and flips only in OnFinalize, which also drops
 * the cached references and re-enables taps.
 */
using UnityEngine;

using Gallerex.MonsterDash.Manager;

using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Race.StageSelect
{
	/// <summary>
	/// テーブルのメニュー有効化時に管理するクラス。
	/// </summary>
	public class TableMenuActivation : MonoBehaviour
	{
		/// <summary>
		/// Tween実行から除外するTween Group
		/// </summary>
		private const int EXECLUDE_TWEEN_GROUP							= 300;

		/// <summary>
		/// MainScrollBarコンポーネント。
		/// </summary>
		[SerializeField]
		private UIScrollBar mainScrollBar								= null;

		/// <summary>
		/// MainScrollBar Foregroundスプライト。
		/// </summary>
		[SerializeField]
		private UISprite mainScrollBarForeground						= null;

		/// <summary>
		/// メインシーンのPlayMakerFsmコンポーネント。
		/// </summary>
		[SerializeField]
		private PlayMakerFSM playMakerFsm								= null;

		/// <summary>
		/// MainScrollViewコンポーネント。
		/// </summary>
		[SerializeField]
		private UIScrollView mainScrollView								= null;

		/// <summary>
		/// UIManagerコンポーネント。
		/// </summary>
		[SerializeField]
		private	RaceStageSelectUIManager uiManager						= null;

		/// <summary>
		/// サブメニューが開いているかフラグ。
		/// </summary>
		private bool isSubMenuOpenFlg									= false;

		/// <summary>
		/// メインスクロールバーの値。
		/// </summary>
		private float mainScrollBarValue								= 0;

		/// <summary>
		/// メインスクロールバーのサイズ。
		/// </summary>
		public float mainScrollBarSize									= 0;

		/// <summary>
		/// Gridのキャッシュ（サブメニュー）。
		/// </summary>
		private UIGrid subGrid											= null;

		/// <summary>
		/// スクロールバーのキャッシュ（サブメニュー）。
		/// </summary>
		private UIScrollBar subScrollBar								= null;

		/// <summary>
		/// BtnObjジェネレータのキャッシュ。
		/// </summary>
		private GameObject btnObj 										= null;

		/// <summary>
		/// tweenオブジェクトのキャッシュ。
		/// </summary>
		private GameObject tweenObj										= null;

		/// <summary>
		/// StageSelectButtonInfo情報（ボタンタップ時取得）。
		/// </summary>
		private StageSelectButtonInfo btnInfo							= null;

		/// <summary>
		/// MainScrollViewの初期ポジション
		/// </summary>
		private Vector3 mainScrollViewPosition							= Vector3.zero;

		/// <summary>
		/// Records the scroll view's starting local position so OnLocalPositionChange can put it
		/// back when a sub menu closes.
		/// </summary>
		void Awake()
		{
			mainScrollViewPosition = mainScrollView.gameObject.transform.localPosition;
		}

		/// <summary>
		/// トグル機能（サブメニューの開閉）。
		/// </summary>
		/// <param name="btnInfo">メニュー開時、関わるボタン情報。</param>
		public void Toggle(StageSelectButtonInfo btnInfo)
		{
			// Buttons whose toggle is disabled skip the whole animation and go straight to the UI
			// manager, before the tap lock below is even checked.
			if (btnInfo.IsToggleEnabled == false)
			{
				this.uiManager.OnTapStageSelectBtn(btnInfo);
				return;
			}

			// ボタンタップ許可フラグ取得
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			if (menuUIInfo.IsButtonTapEnabled == false) { return; }

			// Taps are accepted only while the FSM rests in Closed or Opened; a tap during any
			// in-between state is dropped.
			string activeStateName = this.playMakerFsm.Fsm.ActiveStateName;

			// メニュー開いた時、ボタンタップ制御
			if (!activeStateName.Equals("Closed") && !activeStateName.Equals("Opened")) { return; }
			// Taps stay locked from here until OnFinalize re-enables them at the end of the
			// sequence, so a second tap cannot start another toggle mid-animation.
			menuUIInfo.IsButtonTapEnabled = false;

			// SE再生
			SoundManager.Instance.PlaySe ("se03", false, 1, null);

			//========================================
			// 取得したボタン情報を各コンポーネントに設定する。
			//----------------------------------------
			this.btnInfo 			= btnInfo;
			// The state callbacks take no arguments, so they read these references from fields.
			// OnFinalize clears all of them except btnInfo.
			GameObject subMenuGridObj = btnInfo.SubMenuGridObj;
			GameObject btnInfoObj	= btnInfo.ButtonInfoObj;
			GameObject subStageScrollBarObj = btnInfo.SubStageScrollBar.gameObject;
			GameObject tweenScaleObj = btnInfo.TweenScaleObj;

			//========================================
			// BtnObjジェネレータのキャッシュ化。
			//----------------------------------------
			btnObj						= btnInfoObj;

			//========================================
			// 自体のUIGridコンポーネントとスクロールバーのキャッシュ化。
			//----------------------------------------
			subGrid						= subMenuGridObj.GetComponent<UIGrid>();
			subScrollBar				= subStageScrollBarObj.GetComponent<UIScrollBar>();

			//========================================
			// tweenObjのキャッシュ化。
			//----------------------------------------
			tweenObj					= tweenScaleObj;

			//========================================
			// スクロールバーの値設定。
			//----------------------------------------
			this.SetMainScrollBarValue();

			//========================================
			// 次の処理に。
			//----------------------------------------
			playMakerFsm.Fsm.Event("DO_NEXT");
		}

		/// <summary>
		/// ClosedステートのOnEnter関数。
		/// </summary>
		void OnClosed()
		{
			//========================================
			// ステージ選択のメインスクロールバーの状態に戻る。
			//----------------------------------------
			this.mainScrollBar.barSize			= this.mainScrollBarSize;

			// Every child alpha tween except those in the excluded group is rewound so it replays
			// from its start on the next transition.
			TweenAlpha[] children	= this.gameObject.GetComponentsInChildren<TweenAlpha>();
			foreach (TweenAlpha child in children)
			{
				if (child.tweenGroup == EXECLUDE_TWEEN_GROUP) { continue; }
				child.ResetToBeginning();
			}

			// The null check covers entering Closed before any Toggle has stored btnInfo.
			if (this.btnInfo != null) { this.btnInfo.SubMenuGridObj.SetActive(false); }
			// The main scroll bar is visible while closed; OnOpened hides it with alpha 0.
			this.mainScrollBar.alpha			= 1;
		}

		/// <summary>
		/// OpenedステートのOnEnter関数。
		/// </summary>
		void OnOpened()
		{
			TweenAlpha[] children	= this.gameObject.GetComponentsInChildren<TweenAlpha>();
			foreach (TweenAlpha child in children)
			{
				if (child.tweenGroup == EXECLUDE_TWEEN_GROUP) { continue; }
				child.ResetToBeginning();
			}
			
			this.mainScrollBar.alpha			= 0;
		}

		/// <summary>
		/// 子オブジェクトアクティブのFSM機能。
		/// </summary>
		void OnChildObjActivate()
		{
			//----------------------------------------
			// サブメニュー開いていない時。
			//----------------------------------------
			if (!this.isSubMenuOpenFlg)
			{
				//========================================
				// 一旦、テーブルの子オブジェクトを全部非アクティブにして、生成対象のみアクティブにする。
				//----------------------------------------
				ChildObjDeactiveAll(this.gameObject);

				//========================================
				// テーブルの生成対象オブジェクトの子としてアクティブにする。（OVERRIDE関数中でやると速すぎて上まで上げた場合、ScrollView位置が狂う）。
				//----------------------------------------
				ChildObjActive(this.btnObj);

				// When opening, only the tapped button's row stays active, and the main bar is set
				// to 0.
				this.mainScrollBar.value			= 0;

				if (this.btnInfo != null) { this.btnInfo.SubMenuGridObj.SetActive(true); }
			}
			else
			{
				//========================================
				// 一旦、テーブルの子オブジェクトを全部非アクティブにして、生成対象のみアクティブにする。
				//----------------------------------------
				ChildObjDeactiveAll(this.gameObject);

				//========================================
				// テーブルの子オブジェクト全部アクティブにする。
				//----------------------------------------
				ChildObjActiveAll(this.gameObject);
			}

			// 次の処理へ。
			playMakerFsm.Fsm.Event("DO_NEXT");
		}

		/// <summary>
		/// リポジション（ガード）。
		/// </summary>
		void OnReposition()
		{
			if (!this.isSubMenuOpenFlg)
			{
				// The sub grid is laid out only when opening; repositionNow is set alongside the
				// immediate Reposition call.
				this.subGrid.repositionNow			= true;
				this.subGrid.Reposition();
			}

			// The table's own UIGrid is optional; if present, it is re-laid out after rows were
			// activated or deactivated.
			UIGrid gameObjGrid						= this.gameObject.GetComponent<UIGrid>();

			if (gameObjGrid != null)
			{
				gameObjGrid.repositionNow			= true;
				gameObjGrid.Reposition();
			}

			// The scroll view is reset after both grids have moved so its position matches the new
			// content.
			this.mainScrollView.ResetPosition();

			this.playMakerFsm.Fsm.Event("DO_NEXT");
		}

		/// <summary>
		/// ローカルポージション変更関数。
		/// </summary>
		void OnLocalPositionChange()
		{
			// On closing, the main scroll view returns to the position saved in Awake.
			if (this.isSubMenuOpenFlg)
			{
				this.mainScrollView.gameObject.transform.localPosition	= this.mainScrollViewPosition;
			}
			// In both directions, the table, the sub grid and the sub-stage scroll view get fixed
			// local positions.
			this.gameObject.transform.localPosition	= new Vector3(-10, 300.0f, 0);
			this.subGrid.gameObject.transform.localPosition				= new Vector3(-10, 0, 0);
			this.btnInfo.SubStageScrollViewObj.transform.localPosition	= Vector3.zero;

			// xポジションを中央にもってくる。
			int childTrans	= this.transform.childCount;

			// Each direct child's x is set to 0 while its y and z are kept, centring the rows
			// horizontally.
			for (int i = 0; i < childTrans; i++)
			{
				GameObject childObj 		= this.transform.GetChild(i).gameObject;
				Vector3 childPosition		= childObj.transform.localPosition;
				childPosition.x				= 0;
				childObj.transform.localPosition	= childPosition;
			}

			this.playMakerFsm.Fsm.Event("DO_NEXT");
		}

		/// <summary>
		/// スクロールバーの値を設定する関数。
		/// </summary>
		void OnScrollBarValueSet()
		{
			// Opening sets both bars to 0. Closing restores the stored bar size and the value that
			// SetMainScrollBarValue saved when the menu was opened.
			if (!this.isSubMenuOpenFlg)
			{
				this.mainScrollBar.value			= 0;
				this.subScrollBar.value				= 0;
			}
			else
			{
				this.mainScrollBar.barSize			= this.mainScrollBarSize;
				this.mainScrollBar.value			= this.mainScrollBarValue;
			}

			this.playMakerFsm.Fsm.Event("DO_NEXT");
		}

		/// <summary>
		/// Tween scale関数。
		/// </summary>
		void OnTweenScale()
		{
			// Opening first refreshes the sub-area rect, then scales the tween object's y to 1;
			// closing scales it to 0, and x stays at 1 in both cases. No DO_NEXT is sent here; the
			// chain continues from OnFinishedTween, named as the tween's oncomplete.
			if (!this.isSubMenuOpenFlg)
			{
				this.btnInfo.UpdateSubMenuAreaRect();
				iTween.ScaleTo(this.tweenObj, iTween.Hash("x", 1.0f, "y", 1.0f, "time", MenuConstants.STAGE_SELECT_SUB_AREA_TWEEN_TIME, "oncomplete", "OnFinishedTween"));
			}
			else
			{
				iTween.ScaleTo(this.tweenObj, iTween.Hash("x", 1.0f, "y", 0.0f, "time", MenuConstants.STAGE_SELECT_SUB_AREA_TWEEN_TIME, "oncomplete", "OnFinishedTween"));
			}
		}

		/// <summary>
		/// OnTweenScale関数の終了時、呼び出される関数。
		/// </summary>
		public void OnFinishedTween()
		{
			//----------------------------------------
			// サブメニューが開いていない時。
			//----------------------------------------
			if (!this.isSubMenuOpenFlg)
			{
				// The sub grid is shown once the area has fully grown when opening, and hidden
				// once it has collapsed when closing.
				this.btnInfo.SubMenuGridObj.SetActive(true);
			}
			else
			{
				this.btnInfo.SubMenuGridObj.SetActive(false);
			}
			this.playMakerFsm.Fsm.Event("DO_NEXT");
		}

		/// <summary>
		/// 最終処理関数。
		/// </summary>
		public void OnFinalize()
		{
			//----------------------------------------
			// サブメニューが開いていない時。
			//----------------------------------------
			if (!this.isSubMenuOpenFlg)
			{
				//========================================
				// SubButtonInfoのポジション調整を行うフラグをTrueにする。
				//----------------------------------------
				StageSelectSubButtonInfo[] subButtonInfo	= this.subGrid.gameObject.GetComponentsInChildren<StageSelectSubButtonInfo>();
				
				// Every sub button under the grid is flagged to update its position and scale now
				// that the menu is open.
				foreach (StageSelectSubButtonInfo info in subButtonInfo)
				{
					info.IsUpdateSubButtonPositionScale		= true;
				}
				//========================================
				// サブメニューを開いた。
				//----------------------------------------
				this.isSubMenuOpenFlg   	= true;
			}
			else
			{
				//========================================
				// サブメニューを閉じた。
				//----------------------------------------
				this.isSubMenuOpenFlg		= false;
			}

			// The cached references serve one toggle only, and the next Toggle fills them again.
			// btnInfo is kept so OnClosed can still hide its grid.
			subGrid							= null;
			subScrollBar					= null;
			btnObj							= null;
			tweenObj						= null;

			MenuUIInfo menuUIInfo	= MenuUIInfo.getInstance();
			// Releases the lock that Toggle set.
			menuUIInfo.IsButtonTapEnabled	= true;	// メニューが完全に開いたらボタンタップ許可

			this.playMakerFsm.Fsm.Event("DO_NEXT");
		}

		//------------------------------------------------------------------------------------------------------------
		// Private.
		//------------------------------------------------------------------------------------------------------------
		//========================================
		// メインのスクロールバーの値を設定する。
		//----------------------------------------
		private void SetMainScrollBarValue()
		{
			// The current bar value is saved only when opening, to be restored on close. If the
			// bar or its foreground is not fully opaque, 0 is saved instead; e.g. a bar alpha of
			// 0.5 saves 0, while alpha 1 with value 0.4 saves 0.4.
			if (!this.isSubMenuOpenFlg)
			{
				// スクロールを最上位にしてサブメニューに移動
				if (mainScrollBar.alpha < 1 || mainScrollBarForeground.alpha < 1)
				{
					this.mainScrollBarValue 	= 0f;
				}
				else
				{
					this.mainScrollBarValue 	= this.mainScrollBar.value;
				}
				Debug.Log("SetMainScrollBarValue() : mainScrollBarValue [" + this.mainScrollBarValue + "]");
			}
		}

		/// <summary>
		/// Callers pass this.gameObject, whose direct children are the ones read from
		/// this.transform here.
		/// </summary>
		private void ChildObjDeactiveAll(GameObject tableObj)
		{
			int childTrans 	= tableObj.transform.childCount;

			for (int i = 0; i < childTrans; i++)
			{
				GameObject childObj = this.transform.GetChild(i).gameObject;
				ChildObjDeactive(childObj);
			}
		}

		private void ChildObjDeactive(GameObject obj)
		{
			obj.SetActive(false);
		}

		/// <summary>
		/// Same walk as ChildObjDeactiveAll but activating each child.
		/// </summary>
		private void ChildObjActiveAll(GameObject tableObj)
		{
			int childTrans 	= tableObj.transform.childCount;
			
			for (int i = 0; i < childTrans; i++)
			{
				GameObject childObj = this.transform.GetChild(i).gameObject;
				ChildObjActive(childObj);
			}
		}

		private void ChildObjActive(GameObject obj)
		{
			obj.SetActive(true);
		}
	}
}
