/*
 * Shows an error dialog and then returns to the Title scene. Update moves a small mode machine
 * forward only while no fade runs, so each step waits for the previous fade. Awake blacks out the
 * screen and hides other UI. Initialize builds the dialog text. Tapping OK starts the exit path.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.Tonkatsu.Player;
using Gallerex.Sdk.NguiEx;

public class ErrorManager : MonoBehaviour {
	private enum Mode {
		Wait,
		Init,
		NextSceneWait,
		NextSceneEnd
	};
	
	private Mode mode;
	private Mode nextMode;
	// =================================================
	// privete変数宣言
	// =================================================
	private CommonUIManager commonUIManager;
	private FadeUI fadeUI;
	private CommonDialogUIManager commonDialogUIManager;

	// =================================================
	void Awake() {
		commonUIManager = CommonUIManager.Instance;
		// フェード
		fadeUI = commonUIManager.FadeUI;
		fadeUI.BlackOut();

		commonDialogUIManager = CommonDialogUIManager.Instance;
		// Registers this object as the dialog manager's notification target.
		commonDialogUIManager.NotifyObj = gameObject;
		commonDialogUIManager.NetDialog.gameObject.SetActive(false);
		commonUIManager.IndicatorUI.Hide();
		commonUIManager.TipsUI.Hide();
	}

	// Use this for initialization
	void Start () {
		mode = Mode.Wait;
		// Differing modes make the first fade-free Update call Initialize once.
		nextMode = Mode.Init;
	}
	
	// Update is called once per frame
	void Update () {
		if (!fadeUI.IsFade()) {
			if (mode != nextMode) {
				// mode is updated before the switch, so a case that changes nextMode again
				// (NextSceneWait) runs the next step only after the fade it started ends.
				mode = nextMode;
				
				switch (nextMode) {
				case Mode.Init:
					Initialize();
					break;
				case Mode.NextSceneWait:
					fadeUI.FadeOut(0.5f);
					nextMode = Mode.NextSceneEnd;
					break;
				case Mode.NextSceneEnd:
					Application.LoadLevel("Title");
					break;
				}
			}
		}
	}
	
	private void Initialize() {
		fadeUI.FadeIn(0.5f);

		string title = string.Empty;
		string message = string.Empty;

		// グローバルパラメータの取得
		GlobalParameter _globalParam = GlobalParameter.Instance;
		// Priority is maintenance, then network error, then crack flag; if none is set, title and
		// message stay empty.
		if (_globalParam.MaintenancePacket != null) {
			title = _globalParam.MaintenancePacket.title;
			message = _globalParam.MaintenancePacket.message;
		} else if(_globalParam.ErrorPacket != null) {
			title = ExLocalization.Get("Common_Network_Error_DialogTitle");
			message = _globalParam.ErrorPacket.message;
		} else if(_globalParam.isCrack) {
			title = string.Empty;
			message = ExLocalization.Get("Common_Crack_Error_Text");
		}
		commonDialogUIManager.ErrDialog.init(0, 608, 500, title, message);
		commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.ERROR, 2f, false);
		// Back to Wait, so Update idles until OKBtn sets NextSceneWait.
		nextMode = Mode.Wait;
	}

	/// <summary>
	/// ダイアログボタンタップ処理
	/// </summary>
	/// <param name="btnName">ボタン名</param>
	public void OnTapDialogProc(ButtonName btnName) {
		string name = btnName.getButtonName();
		
		switch (name)
		{
		case "OKBtn":
			commonDialogUIManager.OnCloseDialog();
			
			// シーン切り替え要求
			commonUIManager.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
			// This fade runs first; NextSceneWait then starts a 0.5s fade-out, and NextSceneEnd
			// loads Title once it finishes.
			nextMode = Mode.NextSceneWait;
			break;
		}
	}
}
