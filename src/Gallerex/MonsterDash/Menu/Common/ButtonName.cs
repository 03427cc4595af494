/*
 * Drives one menu button's look and clickability from two sources: a per-button menu status looked
 * up once in Start, and a local enable/disable state set through SetState. Update reapplies that
 * local state every frame. It does so only while the menu status is ENABLE or INVALID, so a
 * SUSPEND or DISABLE status from the menu data outranks SetState.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
    public class ButtonName : MonoBehaviour
    {
        // ボタンの状態
        public enum BUTTON_STATE
        {
            INVALID,
            ENABLE,
            DISABLE
        }

        // インスペクタから設定する、ボタン名
        public ButtonNameDefine.BUTTON button;

        // ボタンの状態
        ButtonName.BUTTON_STATE btnState = ButtonName.BUTTON_STATE.INVALID;

        // ボタンコンポーネントを保持しておくクラス変数
        UIButton uiButton;

        // ボタンのラベルコンポーネントを保持しておくクラス変数
        UILabel uiLabel;

		// 当たり判定コンポーネントを保持しておくクラス変数
		BoxCollider2D collider;

        // スケールコンポーネントを保持しておくクラス変数
        UIButtonScale uiButtonScale;

		// メニューステータスコードを保持しておくクラス変数
		MenuStatusCode menuStatusCode = MenuStatusCode.INVALID;

		// ボタンを有効なときの色
		static Color BTN_ENABLED_COLOR = Color.white;

		// ボタンを無効なときの色
		static Color BTN_DISABLED_COLOR = Color.gray;

        /// <summary>
        /// Returns null when the button has no entry in ButtonNameDefine.ButtonNameDictionary.
        /// </summary>
        public string getButtonName()
        {
			string result = null;

            if (ButtonNameDefine.ButtonNameDictionary.ContainsKey(button))
            {
                result = ButtonNameDefine.ButtonNameDictionary[button];
            }

            return result;
        }

        void Start()
        {
            // ボタンコンポーネントをとってきておく
            uiButton = gameObject.GetComponent<UIButton>();

            // ボタンラベルコンポーネントをとってきておく
            uiLabel = gameObject.GetComponentInChildren<UILabel>();

			// 当たり判定コンポーネントをとってきておく
			collider = gameObject.GetComponent<BoxCollider2D>();

            // スケールコンポーネントをとってきておく
            uiButtonScale = gameObject.GetComponent<UIButtonScale>();

			// Components are fetched before this lookup, so Update can still use them even if the
			// early return below is taken.
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Dictionary<ButtonNameDefine.BUTTON, MenuPacket> menuDictionary = menuUIInfo.MenuDictionary;

			// With no entry, menuStatusCode stays INVALID and the object keeps whatever active
			// state and colours it already had.
			if (!menuDictionary.ContainsKey(button))
			{
				return;
			}

			MenuPacket menuPacket = menuDictionary[button];
			menuStatusCode = menuPacket.menuStatusCode;

			switch (menuStatusCode)
			{
				// 通常表示
				case MenuStatusCode.ENABLE:
					gameObject.SetActive(true);
					if (uiButton != null)
					{
						uiButton.defaultColor = BTN_ENABLED_COLOR;
						uiButton.hover = BTN_ENABLED_COLOR;
						uiButton.pressed = BTN_ENABLED_COLOR;
					}
					if (uiLabel != null)
					{
						uiLabel.color = BTN_ENABLED_COLOR;
					}
					if (collider != null)
					{
						collider.enabled = true;
					}
					if (uiButtonScale != null)
					{
						uiButtonScale.enabled = true;
					}
					break;

				// Hides the whole object; because the status is not ENABLE, later SetState calls
				// are ignored.
				case MenuStatusCode.SUSPEND:
					gameObject.SetActive(false);
					break;

				// 押せない表示
				case MenuStatusCode.DISABLE:
					gameObject.SetActive(true);
					if (uiButton != null)
					{
						uiButton.defaultColor = BTN_DISABLED_COLOR;
						uiButton.hover = BTN_DISABLED_COLOR;
						uiButton.pressed = BTN_DISABLED_COLOR;
					}
					if (uiLabel != null)
					{
						uiLabel.color = BTN_DISABLED_COLOR;
					}
					if (collider != null)
					{
						collider.enabled = false;
					}
					if (uiButtonScale != null)
					{
						uiButtonScale.enabled = false;
					}
					break;
			}
        }

        /// <summary>
        /// Runs after Start, so a state set before Start is still applied unless Start found
        /// SUSPEND or DISABLE. The colours are rewritten every frame, not only when the state
        /// changes.
        /// </summary>
        void Update()
        {
			// 非表示、押せない表示のボタンの場合は
			// ボタンの有効、無効による見た目の状態を変更しない
			if (menuStatusCode != MenuStatusCode.ENABLE &&
				menuStatusCode != MenuStatusCode.INVALID)
			{
				return;
			}

            // staticだとステートを切り替えようとしてUpdateが呼ばれたときに
            // 表示が初期化されてしまうので、ステートはクラス変数にしている
            switch (btnState)
            {
                // ボタンを有効にしたとき
                case ButtonName.BUTTON_STATE.ENABLE:
                    if (uiButton != null)
                    {
                        uiButton.defaultColor = BTN_ENABLED_COLOR;
                        uiButton.hover = BTN_ENABLED_COLOR;
                        uiButton.pressed = BTN_ENABLED_COLOR;
                    }
                    if (uiLabel != null)
                    {
                        uiLabel.color = BTN_ENABLED_COLOR;
                    }
					if (collider != null)
					{
						collider.enabled = true;
					}
                    if (uiButtonScale != null)
                    {
                        uiButtonScale.enabled = true;
                    }
                    break;

                // ボタンを無効にしたとき
                case ButtonName.BUTTON_STATE.DISABLE:
                    if (uiButton != null)
                    {
                        uiButton.defaultColor = BTN_DISABLED_COLOR;
                        uiButton.hover = BTN_DISABLED_COLOR;
                        uiButton.pressed = BTN_DISABLED_COLOR;
                    }
                    if (uiLabel != null)
                    {
                        uiLabel.color = BTN_DISABLED_COLOR;
                    }
					if (collider != null)
					{
						collider.enabled = false;
					}
                    if (uiButtonScale != null)
                    {
                        uiButtonScale.enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only stores the state; Update applies it on the next frame. Example: after
        /// SetState(DISABLE) on an ENABLE button, the next Update turns it gray and disables its
        /// collider.
        /// </summary>
        public void SetState(ButtonName.BUTTON_STATE btnState)
        {
			// 非表示、押せない表示のボタンの場合は変更しない
			if (menuStatusCode != MenuStatusCode.ENABLE &&
				menuStatusCode != MenuStatusCode.INVALID)
			{
				return;
			}

            this.btnState = btnState;
        }
    }
}
