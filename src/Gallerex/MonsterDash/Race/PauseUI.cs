/*
 * Drives the in-race pause dialog as a small state machine held in mode. Show opens a
 * resume/retire dialog in single play, which pauses the race, or a yes/no retire dialog in
 * multiplayer, which leaves the race running. TutorialShow opens a one-button tutorial dialog and
 * also pauses the race. Button taps reach OnTapDialogProc, which closes the shared dialog and then
 * either hides the pause layer, retires, or sets a *Close mode that OnClosedConfirmDialog turns
 * into the next dialog. Initialize must run before Show or TutorialShow because both use
 * raceManager, and Start must already have fetched the dialog manager.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Race
{
	public class PauseUI : MonoBehaviour
	{
		/// <summary>
		/// States of the pause flow. A *Close value means the current dialog was asked to close and
		/// tells OnClosedConfirmDialog which dialog to open next; in Invalid every button tap is
		/// ignored.
		/// </summary>
		private enum Mode {
			Invalid = -1,
			Single,
			SingleClose,
			SingleConfirm,
			SingleConfirmClose,
			Multi,
			Tutorial,
			TutorialClose,
		};
		private enum ShowType {
			Single,
			SingleConfirm,
			Multi,
			Tutorial,
		};
		[SerializeField]
		private RaceUI raceUI;
		[SerializeField]
		private UITexture backgroundTexture;
		[SerializeField]
		private UITweener tweener;
		[SerializeField]
		private BoxCollider2D collider;
		[SerializeField]
		private GetBonusParts getBounsParts;


		private RaceManager raceManager;
		private CommonDialogUIManager commonDialogUIManager;
		private string titleText;
		private string detailText;
		private string leftBtnText;
		private string rightBtnText;
		private Mode mode = Mode.Invalid;
		private PlayerPrefsUtil playerPrefsUtil;

		void Awake()
		{
			this.playerPrefsUtil = new PlayerPrefsUtil();
		}

		// Use this for initialization
		void Start()
		{
			commonDialogUIManager = CommonDialogUIManager.Instance;
			// The background starts fully transparent and the collider stays off until Show or
			// TutorialShow enables it.
			this.backgroundTexture.alpha = 0.0f;
			this.collider.enabled = false;
			this.mode = Mode.Invalid;
		}
		
		// Update is called once per frame
		void Update()
		{
		}

		public void Initialize()
		{
			this.raceManager = RaceManager.Instance;
		}

		/// <summary>
		/// Fills the four text fields from localization and hands them to a dialog without opening
		/// it. Single uses ConfirmDialogTypeB with Resume on the left and Retire on the right;
		/// SingleConfirm and Multi use ConfirmDialogTypeA with No on the left and Yes on the right.
		/// </summary>
		private void InitShow(ShowType type)
		{
			switch (type) {
				case ShowType.Single:
				{
					RaceSeriesStartResultPacket result = RaceDataCache.GetInstance().RaceSeriesStartResult;
					RacePacket perfectRace = RaceDataCache.GetInstance().Race;
					string text = ExLocalization.Get("Race_Pause_Single_Conf1");
					text = ReplaceTagText.ReplaceText(text, "[RaceStageName]", result.stageName);
					text = ReplaceTagText.ReplaceText(text, "[RaceTournamentName]", result.raceSeriesName);
					// The round is shown one-based: roundId 0 in a series with allRoundNum 3 gives
					// the round label followed by "1/3".
					string round = ExLocalization.Get("Race_Result_Round") + (perfectRace.roundId + 1) + "/" + result.allRoundNum;
					text = ReplaceTagText.ReplaceText(text, "[RaceRoundNo]", round);

					this.detailText = text;

					this.titleText = ExLocalization.Get("Race_Pause_Single_Title1");
					this.leftBtnText = ExLocalization.Get("Race_Pause_Single_Resume");
					this.rightBtnText = ExLocalization.Get("Race_Pause_Single_Retire");
					this.commonDialogUIManager.ConfirmDialogTypeB.initWithBtn(60, 
					                                                                600, 
					                                                                284, 
					                                                                this.titleText, this.detailText, 
					                                                                this.leftBtnText, this.rightBtnText);
					this.commonDialogUIManager.ConfirmDialogTypeB.DetailLabel.alignment = NGUIText.Alignment.Center;
				}
				break;

				case ShowType.SingleConfirm:
				{
					this.detailText = ExLocalization.Get("Race_Pause_Single_Conf2");
					this.titleText = ExLocalization.Get("Race_Pause_Single_Title2");
					this.rightBtnText = ExLocalization.Get("Common_YES");
					this.leftBtnText = ExLocalization.Get("Common_NO");
					this.commonDialogUIManager.ConfirmDialogTypeA.initWithBtn(60, 
					                                                                600, 
					                                                                284, 
					                                                                this.titleText, this.detailText, 
					                                                                this.leftBtnText, this.rightBtnText);
					this.commonDialogUIManager.ConfirmDialogTypeA.DetailLabel.alignment = NGUIText.Alignment.Center;
				}	
				break;

				case ShowType.Multi:
				{
					this.detailText = ExLocalization.Get("Race_Pause_Multi_Conf");
					this.titleText = ExLocalization.Get("Race_Pause_Multi_Title");
					this.rightBtnText = ExLocalization.Get("Common_YES");
					this.leftBtnText = ExLocalization.Get("Common_NO");
					this.commonDialogUIManager.ConfirmDialogTypeA.initWithBtn(60, 
					                                                                600, 
					                                                                284, 
					                                                                this.titleText, this.detailText, 
					                                                                this.leftBtnText, this.rightBtnText);
					this.commonDialogUIManager.ConfirmDialogTypeA.DetailLabel.alignment = NGUIText.Alignment.Center;
				}	
				break;
			}
		}

		/// <summary>
		/// Registers this object as the dialog manager's NotifyObj before opening a dialog. Only
		/// SINGLE pauses the race; for any PlayType other than SINGLE or MULTI the layer is still
		/// activated but mode stays unchanged and no dialog opens.
		/// </summary>
		public void Show()
		{
			this.gameObject.SetActive(true);
			this.collider.enabled = true;
			this.tweener.PlayForward();
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			switch (this.raceManager.PlayType) {
				case PlayTypeCode.SINGLE:
				this.raceManager.Paused = true;
				this.mode = Mode.Single;
				this.InitShow(ShowType.Single);
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);				
				break;

				case PlayTypeCode.MULTI:
				this.mode = Mode.Multi;
				this.InitShow(ShowType.Multi);
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_A, 2.0f, false);				
				break;
			}
		}

		/// <summary>
		/// OK is the only button, and in mode Tutorial it closes the dialog and resumes the race
		/// through Hide.
		/// </summary>
		public void TutorialShow(string title, string detail, string textureFileName)
		{
			this.gameObject.SetActive(true);
			this.collider.enabled = true;
			this.tweener.PlayForward();
			this.raceManager.Paused = true;			
			this.mode = Mode.Tutorial;

			this.commonDialogUIManager.TutDialog.initWithOKBtn(60,
			                                                      608,
			                                                      720, 
			                                                      title, detail, null, textureFileName);
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.TUTORIAL, 2.0f, false);				
		}

		/// <summary>
		/// Reverses the tween and disables the collider but does not itself deactivate the
		/// GameObject; the unpause is skipped when Initialize has not run.
		/// </summary>
		public void Hide()
		{
			this.collider.enabled = false;
			this.tweener.PlayReverse();
			this.getBounsParts.Hide();
			if (this.raceManager != null) {
				this.raceManager.Paused = false;
			}
		}

		#region callback

		/// <summary>
		/// Swaps dialogs in single play once the previous one has closed. SingleClose (Retire
		/// tapped) opens the yes/no confirmation and shows the bonus parts; SingleConfirmClose (No
		/// tapped) returns to the resume/retire dialog and hides them. Any other mode does nothing.
		/// </summary>
		public void OnClosedConfirmDialog()
		{
			switch (this.mode) {
				case Mode.SingleClose:
				{
					this.mode = Mode.SingleConfirm;
					this.InitShow(ShowType.SingleConfirm);
					this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_A, 2.0f, false);				
					this.getBounsParts.Show();
				}
				break;

				case Mode.SingleConfirmClose:
				{
					this.mode = Mode.Single;
					this.InitShow(ShowType.Single);
					this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);				
					this.getBounsParts.Hide();
				}
				break;
			}
		}

		/// <summary>
		/// Routes taps by button name, then by mode. Every handled case closes the shared dialog
		/// first, and the mode left behind decides what OnClosedConfirmDialog does next.
		/// </summary>
		public void OnTapDialogProc(ButtonName btnName)
		{
			string name = btnName.getButtonName();

			switch (name) {
				case "LeftBtn":
				switch (this.mode) {
					case Mode.Invalid:
					break;

					case Mode.Single:
					this.commonDialogUIManager.OnCloseDialog();
					this.Hide();
					break;

					case Mode.Multi:
					this.commonDialogUIManager.OnCloseDialog();
					this.Hide();
					break;

					case Mode.SingleConfirm:
					this.commonDialogUIManager.OnCloseDialog();
					// Reopen the resume/retire dialog from the close callback instead of ending
					// the pause.
					this.mode = Mode.SingleConfirmClose;
					break;
				}
				break;
				
				case "RightBtn":
				switch (this.mode) {
					case Mode.Invalid:
					break;
					
					case Mode.Single:
					this.commonDialogUIManager.OnCloseDialog();
					this.mode = Mode.SingleClose;
					break;
					
					case Mode.Multi:
					this.commonDialogUIManager.OnCloseDialog();
					// Multiplayer retire: go to the home menu, disconnect, persist the retire
					// flag, and drop to Invalid so later taps are ignored.
					this.raceUI.StartHomeMenu();
					this.raceManager.OnRaceRetireDisconnect();
					this.playerPrefsUtil.IsRaceRetire = true;
					this.mode = Mode.Invalid;
					break;
					
					case Mode.SingleConfirm:
					this.commonDialogUIManager.OnCloseDialog();
					// Unpause directly because this path never calls Hide.
					this.raceManager.Paused = false;
					this.raceManager.RunRetireApi();
					this.playerPrefsUtil.IsRaceRetire = true;
					this.mode = Mode.Invalid;
					break;
				}
				break;

				case "OKBtn":
				switch (this.mode) {
					case Mode.Tutorial:
						this.commonDialogUIManager.OnCloseDialog();
						this.Hide();
					break;
				}
				break;
			}
		}

		#endregion
	}
}
