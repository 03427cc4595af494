/*
 * Runs the startup intro as a per-frame state machine. It fades in the CI background, fades out,
 * swaps to the notice background and fades in, holds that for NOTICE_WAIT_TIME seconds, fades out,
 * then loads the Title scene. Update skips everything while FadeUI reports a fade in progress, so
 * each countdown starts only after the preceding fade ends. OnTap shortens the notice wait by
 * zeroing countDown.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Common;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu {
  public class IntroManager: MonoBehaviour {

    enum Mode {
      Invalid = -1,
      CIInit,
      CIWait,
      NoticeInit,
      NoticeWait,
      Title,
      Finish,
      FadeWait
    }

    [SerializeField]
    GameObject CIBackground;
    [SerializeField]
    GameObject NoticeBackground;
    [SerializeField]
    UILabel countDownLabel;

    Mode mode = Mode.CIInit;

    CommonUIManager commonUI;
    FadeUI fadeUI;

    private const float CI_WAIT_TIME = 0.0f;
    private const float NOTICE_WAIT_TIME = 3.0f;
    private const float TAP_SKIP_WAIT_TIME = 0.5f;

    float countDown;

    void Awake() {
      Screen.SetResolution(Screen.width, Screen.height, false);
      commonUI = CommonUIManager.Instance;
      fadeUI = commonUI.FadeUI;
      // The screen starts blacked out so that the first CIInit step fades in from it.
      fadeUI.BlackOut();
      CIBackground.SetActive(true);
      NoticeBackground.SetActive(false);
    }

    void Start() {
      fadeUI.SetFadeSpriteColor(Color.white);
      mode = Mode.CIInit;
    }

    void Update() {

      if (countDownLabel != null) {
        // The cast truncates, so 2.7 seconds left shows as 2.
        countDownLabel.text = "Now Mode [" + mode + "], countDown [" + ((int)countDown) + "]";
      }

      if (fadeUI.IsFade())
      {
        Debug.Log("fade wait");
        return;
      }
      switch (mode) {
      case Mode.CIInit: 
        mode = Mode.CIWait;
        // With CI_WAIT_TIME at 0, the CI wait ends on the first Update after the fade-in
        // completes, because the first subtraction already takes countDown below zero.
        countDown = CI_WAIT_TIME;
        fadeUI.FadeIn(CI_WAIT_TIME);
        break;
      case Mode.CIWait: 
        countDown -= Time.deltaTime;
        if (countDown <= 0.0f) {
          mode = Mode.NoticeInit;
          fadeUI.FadeOut(MenuConstants.TITLE_FADE_TIME);
        }
        break;
      case Mode.NoticeInit:
        CIBackground.SetActive(false);
        NoticeBackground.SetActive(true);
        mode = Mode.NoticeWait;
        countDown = NOTICE_WAIT_TIME;
        fadeUI.FadeIn(MenuConstants.TITLE_FADE_TIME);
        break;
      case Mode.NoticeWait: 
        countDown -= Time.deltaTime;
        if (countDown <= 0.0f) {
          mode = Mode.Title;
          fadeUI.FadeOut(MenuConstants.TITLE_FADE_TIME);
        }
        break;
      case Mode.Title:
        Application.LoadLevel("Title");
        // Moving to Finish right after the load request stops later frames from requesting the
        // load again.
        mode = Mode.Finish;
        break;
      case Mode.Finish:
      default:
        break;
      }
    }

    public void OnTap() {
      if ((mode == Mode.CIWait && countDown <= -TAP_SKIP_WAIT_TIME) ||
        (mode == Mode.NoticeWait && countDown <= NOTICE_WAIT_TIME - TAP_SKIP_WAIT_TIME)) {
        countDown = 0f;
      }
    }

  }

}
