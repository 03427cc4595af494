using UnityEngine;
using System;
using System.Collections;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.Sdk.WebView;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.Tonkatsu.Player;

namespace Gallerex.MonsterDash.Common{
    [Prefab("Prefabs/WebViewUIRoot")]
    public sealed class WebViewUIManager : Singleton<WebViewUIManager> {
        private const string X_APP_VERSION = "X-APP-VERSION";
        private const string X_USER_ID = "X-USER-ID";
        private const string X_OS_VERSION = "X-OS-VERSION";

        public enum WEBVIEW_MODE {
            INVALID = 0,
            FULL_SCREEN = 1,
            WINDOW = 2
        }

        public const int WINDOW_MODE_DEFAULT_WIDTH = 610;
        public const int WINDOW_MODE_DEFAULT_HEIGHT = 800;

        private WEBVIEW_MODE webViewMode;

        [SerializeField]
        private GameObject notifyObj;
        private GameObject bkNotifyObj;
        [SerializeField]
        private GameObject cameraObj;
        [SerializeField]
        private UIPanel uiRootPanel;
        [SerializeField]
        private UILabel windowPageTitleLabel;
        [SerializeField]
        private GameObject webViewParentObjForFullScreen;
        [SerializeField]
        private GameObject webViewParentObjForWindow;
        [SerializeField]
        private GameObject fullScreenObj;
        [SerializeField]
        private UISprite fullScreenHeaderArea;  // フルスクリーンのヘッダー部
        [SerializeField]
        private UISprite fullScreenDetailArea;  // フルスクリーンの詳細部
        [SerializeField]
        private GameObject windowObj;
        [SerializeField]
        private UISprite dialogSprite;
        [SerializeField]
        private UIWidget dialogDetailArea;  // ウィンドウの詳細部
        [SerializeField]
        private float openCloseTime = 0.25f;
        private float waitTime = 0.1f;
        [SerializeField]
        private PlayMakerFSM webViewUIManagerFsm;

        public GameObject NotifyObj {
            get {
                return notifyObj;
            }
            set {
                bkNotifyObj = notifyObj;
                notifyObj = value;
            }
        }

        public GameObject BKNotifyObj {
            get {
                return bkNotifyObj;
            }
        }

        public GameObject CameraObj {
            get {
                return cameraObj;
            }
        }

        public UIPanel UIRootPanel {
            set {
                uiRootPanel = value;
            }
        }

        public bool IsShowingWebView {
            get {
                return webViewUIManagerFsm.Fsm.ActiveStateName.Equals("Open");
            }
        }

        string url = null;
        WebViewObject webView;
        GameObject menuUI;
        int left;
        int right;
        int bottom;
        int top;
        float screenRate;
        int sideMarginForFullScreen;    // フルスクリーンの横マージン
        int sideMarginForWindow;        // ウィンドウの横マージン
        private Action<string> unityActionCallback = null;
        
        private void Awake() {
            screenRate = Screen.width / uiRootPanel.width;
            screenRate = Mathf.Min(screenRate, Screen.height / uiRootPanel.height);

            // ウィンドウのリサイズ率
            float ratioX = ((float)Screen.width / uiRootPanel.width);
            // ウィンドウの横幅
            Vector2 webViewAreaSizeForFullScreen = fullScreenDetailArea.localSize * screenRate;
            // 横マージン
            sideMarginForFullScreen = (int)((Screen.width - webViewAreaSizeForFullScreen.x) / 2);

            // ウィンドウの横幅
            Vector2 webViewAreaSizeForWindow = fullScreenDetailArea.localSize * screenRate;
            // 横マージン
            sideMarginForWindow = (int)((Screen.width - webViewAreaSizeForWindow.x) / 2);
            Debug.Log("screenRate [" + screenRate + "], webViewAreaSizeForFullScreen.x [" + webViewAreaSizeForFullScreen.x + "], webViewAreaSizeForWindow.x [" + webViewAreaSizeForWindow.x + "], sideMarginForFullScreen [" + sideMarginForFullScreen + "], sideMarginForWindow [" + sideMarginForWindow + "]");

            fullScreenObj.transform.localScale = Vector3.zero;
            fullScreenObj.SetActive(false);

            windowObj.transform.localScale = Vector3.zero;
            windowObj.SetActive(false);

            cameraObj.SetActive(false);
        }

        void Start() {
        }

        void Update(){
            string currentWebViewUIManagerFsmState = webViewUIManagerFsm.Fsm.ActiveStateName;
            switch(currentWebViewUIManagerFsmState){
            case "Opening":
                switch (webViewMode) {
                case WEBVIEW_MODE.FULL_SCREEN:
                    if(fullScreenObj.transform.localScale.y >= 1.0f){
                        SetWebViewUIManagerFsmEvent("DO_NEXT");
                    }
                    break;
                case WEBVIEW_MODE.WINDOW:
                    if(windowObj.transform.localScale.y >= 1.0f){
                        SetWebViewUIManagerFsmEvent("DO_NEXT");
                    }
                    break;
                }
                break;
            case "Closing":
                switch (webViewMode) {
                case WEBVIEW_MODE.FULL_SCREEN:
                    if(fullScreenObj.transform.localScale.y <= 0f){
                        SetWebViewUIManagerFsmEvent("DO_NEXT");
                    }
                    break;
                case WEBVIEW_MODE.WINDOW:
                    if(windowObj.transform.localScale.y <= 0f){
                        SetWebViewUIManagerFsmEvent("DO_NEXT");
                    }
                    break;
                }
                break;
            }
        }

        public void Initialize(string url, string windowPageTitle = "", Action<string> cb = null) {
            this.url = url;
            if (this.url.Contains("?")) {
                this.url += "&";
            } else {
                this.url += "?";
            }
            this.url += "time=" + DateTimeUtil.Instance.NowDateTime.Ticks;
            windowPageTitleLabel.text = windowPageTitle;
            unityActionCallback = cb;
            SetWebViewUIManagerFsmEvent("DO_NEXT");
        }

        public void Show(int x, int y, int width, int height, WEBVIEW_MODE webViewMode = WEBVIEW_MODE.FULL_SCREEN) {
            Debug.Log("x [" + x + "], y [" + y + "], width [" + width + "], height [" + height + "], webViewMode [" + webViewMode + "]");

            this.webViewMode = webViewMode;
            cameraObj.SetActive(true);

            // UIRootパネルの上下左右位置を取得する
            UIRoot uiRoot = uiRootPanel.gameObject.GetComponent<UIRoot>();
#if UNITY_ANDROID
            int manualWidth = uiRoot.manualWidth;
            float statusBarHeight = NativePlugin.GetStatusBarHeight(manualWidth);
#elif UNITY_IPHONE
            float statusBarHeight = 0;
#endif

            int adjustY = 0;
            float adjustTop = 0;
            if (statusBarHeight > 0) {
                adjustY = y - 20;
                adjustTop = 40 - y;
            }
            Debug.Log("statusBarHeight [" + statusBarHeight + "], adjustY [" + adjustY + "], adjustTop [" + adjustTop + "]");
            float ratioX = ((float)Screen.width / uiRootPanel.width);
            float ratioY = (float)(Screen.height - statusBarHeight) / uiRootPanel.height;
            Debug.Log("uiRootPanel.width [" + uiRootPanel.width + "], ratioX [" + ratioX + "]");
            Debug.Log("uiRootPanel.height [" + uiRootPanel.height + "], ratioY [" + ratioY + "]");
#if UNITY_ANDROID
            Debug.Log("NativePlugin.GetStatusBarHeight(" + uiRoot.manualWidth + ") [" + statusBarHeight + "]");
#elif UNITY_IPHONE
            Debug.Log("Is this iPhone X? [" + NativePlugin.IsIPhoneX().ToString() + "]");
#endif

            switch (webViewMode) {
            case WEBVIEW_MODE.FULL_SCREEN:
                // フルスクリーン用のリサイズ
                left = sideMarginForFullScreen;
                right = sideMarginForFullScreen;
                bottom = 0;

#if UNITY_ANDROID
                top = (int)((fullScreenHeaderArea.height * ratioY) + ((((uiRootPanel.height - height) / 2) + adjustTop) * ratioY));
#elif UNITY_IPHONE
                top = (int)NativePlugin.GetIPhoneXHeaderHeight(fullScreenHeaderArea.height) + (int)((((uiRootPanel.height - height) / 2) + adjustTop) * ratioY);
#endif
                break;
            case WEBVIEW_MODE.WINDOW:
                // ウィンドウ用のリサイズ
                dialogSprite.width = width;
                dialogSprite.height = height;
                dialogSprite.gameObject.transform.localPosition = new Vector3(x, y, 0);

                int detailWidth = width - 50;
                int detailLowerHeight = (height / 2) + y - dialogDetailArea.bottomAnchor.absolute;
                int detailUpperHeight = (height / 2) + y + dialogDetailArea.topAnchor.absolute;
                Debug.Log("dialogDetailArea.bottomAnchor.absolute [" + dialogDetailArea.bottomAnchor.absolute + "], detailLowerHeight [" + detailLowerHeight + "]");
                Debug.Log("dialogDetailArea.topAnchor.absolute [" + dialogDetailArea.topAnchor.absolute + "], detailUpperHeight [" + detailUpperHeight + "]");

#if UNITY_ANDROID
                left = sideMarginForWindow + (int)((((uiRootPanel.width - detailWidth) / 2) + x) * ratioX);
                right = sideMarginForWindow + (int)((((uiRootPanel.width - detailWidth) / 2) - x) * ratioX);
                bottom = (int)(((uiRootPanel.height / 2) - detailLowerHeight + y) * ratioY);
                top = (int)(((uiRootPanel.height / 2) - detailUpperHeight + adjustTop) * ratioY);
#elif UNITY_IPHONE
                left = sideMarginForWindow + (int)((((uiRootPanel.width - detailWidth) / 2) + x) * ratioX);
                right = sideMarginForWindow + (int)((((uiRootPanel.width - detailWidth) / 2) - x) * ratioX);
                bottom = (int)(((uiRootPanel.height / 2) - detailLowerHeight + y) * ratioY);
                top = (int)(((uiRootPanel.height / 2) - detailUpperHeight + adjustTop) * ratioY) + (int)NativePlugin.GetIPhoneXHeaderHeight(0);
#endif
                break;
            default:
                Debug.Log("Invalid webViewMode [" + webViewMode + "]");
                break;
            }

            Debug.Log("left [" + left + "], top [" + top + "], right [" + right + "], bottom [" + bottom + "]");
            Debug.Log("webview.width [" + (uiRoot.manualWidth - left - right) + "], webview.height [" + (uiRoot.manualHeight - top - bottom) + "]");
            
            SetWebViewUIManagerFsmEvent("DO_NEXT");
        }

        private void OnOpening() {
            FadePanel fadePanel =null;
            switch (webViewMode) {
            case WEBVIEW_MODE.FULL_SCREEN:
                fullScreenObj.SetActive(true);
                fullScreenObj.transform.localScale = new Vector3(0f, 0f, 1f);
                iTween.ScaleTo(fullScreenObj, iTween.Hash(new object[] { "x", 1f, "y", 1f, "time", openCloseTime }));
                fadePanel = fullScreenObj.GetComponent<FadePanel>();
                break;
            case WEBVIEW_MODE.WINDOW:
                windowObj.SetActive(true);
                windowObj.transform.localScale = new Vector3(0f, 0f, 1f);
                iTween.ScaleTo(windowObj, iTween.Hash(new object[] { "x", 1f, "y", 1f, "time", openCloseTime }));
                fadePanel = windowObj.GetComponent<FadePanel>();
                break;
            }
            if(fadePanel != null){
                fadePanel.ExecuteBlackOut();
                fadePanel.ExecuteFadeIn();
            }
        }

        private void OnOpen(){
            StartCoroutine(OpenWebView(left, top, right, bottom));
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsButtonTapEnabled = true;
        }

        IEnumerator OpenWebView(int left, int top, int right, int bottom) {
            // 中身(webView)をいったん削除する
            GameObject webViewParentObj = null;
            switch(webViewMode){
            case WEBVIEW_MODE.FULL_SCREEN:
                webViewParentObj = webViewParentObjForFullScreen;
                break;
            case WEBVIEW_MODE.WINDOW:
                webViewParentObj = webViewParentObjForWindow;
                break;
            }

            if (webViewParentObj == null) {
                yield break;
            }

            foreach (Transform tra in webViewParentObj.transform) {
                Destroy(tra.gameObject);
            }

            // ルートパネルにWebViewの追加
            GameObject webViewObj = new GameObject("WebViewObject");
            webViewObj.transform.parent = webViewParentObj.transform;
            webView = webViewObj.AddComponent<WebViewObject>();
            webView.Init(msg => {
                if (msg.StartsWith("unityaction:")) {
                    string action = msg.Replace("unityaction:", String.Empty);
                    Debug.Log("Unity Action:" + action);
                    
                    if (action.StartsWith("browser:")) {
                        string url2 = action.Replace("browser:", String.Empty);
                        Debug.Log("Open URL: " + url2);
                        Application.OpenURL(url2);
                    } else if (!String.IsNullOrEmpty(action)) {
                        if (unityActionCallback != null) {
                            unityActionCallback(action);
                        }
                    }
                }
            });
            webView.EvaluateJS(
                "window.addEventListener('load', function() {" +
                "   window.addEventListener('click', function() {" +
                "       Unity.call('clicked');" +
                "   }, false);" +
                "}, false);"
            );
            webView.SetMargins(left, top, right, bottom);

            webView.AddHeader(X_APP_VERSION, "1.4.0");
            webView.AddHeader(X_USER_ID, new PlayerPrefsUtil().PlayerIdStr);
            webView.AddHeader(X_OS_VERSION, SystemInfo.operatingSystem);

            Debug.Log("url [" + url + "]");
            webView.LoadURL(url);
            
            webView.SetVisibility(true);
            yield return 1;
        }

        private void OnClosing() {
            webView.SetVisibility(false);
            FadePanel fadePanel = null;
            switch (webViewMode) {
            case WEBVIEW_MODE.FULL_SCREEN:
                iTween.ScaleTo(fullScreenObj, iTween.Hash(new object[] { "x", 0f, "y", 0f, "time", openCloseTime }));
                fadePanel = fullScreenObj.GetComponent<FadePanel>();
                break;
            case WEBVIEW_MODE.WINDOW:
                iTween.ScaleTo(windowObj, iTween.Hash(new object[] { "x", 0f, "y", 0f, "time", openCloseTime }));
                fadePanel = windowObj.GetComponent<FadePanel>();
                break;
            }
            if (fadePanel != null) {
                fadePanel.ExecuteFadeOut();
            }
        }

        private void OnClose() {
            fullScreenObj.SetActive(false);
            windowObj.SetActive(false);
            cameraObj.SetActive(false);

            if (this.NotifyObj != null) {
                NotifyObj.SendMessage("OnCloseWebView", SendMessageOptions.DontRequireReceiver);
            } else {
                Debug.Log("NotifyObj is null.");
            }
            
            SetWebViewUIManagerFsmEvent("DO_NEXT");
        }

        public void OnTapProc(ButtonName btnName) {
            string name = btnName.getButtonName();

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("WebView.OnTapProc() : btnName [" + name + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            
            if (menuUIInfo.IsButtonTapEnabled == false) {
                return;
            }

            if (webViewUIManagerFsm.Fsm.ActiveStateName.Equals("Open") == false) {
                return;
            }
            
            switch (name) {
            case "BackBtn":
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                if (webView != null) {
                    webView.EvaluateJS("window.history.back();");
                } else {
                    Debug.Log("webViewObject is null.");
                }
                break;
            case "ReloadBtn":
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                if (webView != null) {
                    webView.EvaluateJS("window.location.reload();");
                } else {
                    Debug.Log("webViewObject is null.");
                }
                break;
            case "NextBtn":
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                if (webView != null) {
                    webView.EvaluateJS("window.history.forward();");
                } else {
                    Debug.Log("webViewObject is null.");
                }
                break;
            case "CloseBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);

                SetWebViewUIManagerFsmEvent("DO_NEXT");
                break;
            }
        }

        private void SetWebViewUIManagerFsmEvent(string playMakerEvent) {
            webViewUIManagerFsm.Fsm.Event(playMakerEvent);
        }
    }
}
