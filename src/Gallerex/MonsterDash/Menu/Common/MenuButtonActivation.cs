/*
 * Controls the enabled state of a menu's buttons, keyed by the scene each button leads to. Start
 * registers each direct child that has a NextSceneName, using that component's target scene as the
 * key and the child's UIButton as the value. The public methods then enable or disable one
 * registered button, or every button when passed MENU_ALL. Calls made before Start runs find an
 * empty map and change nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// メニュー画面のボタン活性制御クラス
    /// </summary>
    public class MenuButtonActivation : MonoBehaviour
    {
        /// <summary>
        /// Dictionary<SCENE,UIButton>　
        /// </summary>
        private Dictionary<SceneNameDefine.SCENE, UIButton> menuButtonDictionary =
                              new Dictionary<SceneNameDefine.SCENE, UIButton>();

        /// <summary>
        /// Runs once. Buttons added as children later are not registered.
        /// </summary>
        void Start()
        {
            // Only direct children are scanned, so buttons nested deeper under this object are
            // never registered.
            for (int i = 0, max = this.transform.childCount; i < max; i++)
            {
                GameObject btn = this.transform.GetChild(i).gameObject;
                NextSceneName nextSceneName = btn.GetComponent<NextSceneName>();

                if (nextSceneName != null)
                {
                    UIButton uiButton = btn.GetComponent<UIButton>();
                    // Dictionary.Add throws ArgumentException if two children name the same next
                    // scene, which ends registration part-way.
                    menuButtonDictionary.Add(nextSceneName.nextScene, uiButton);
                }
            }
        }

        /// <summary>
        /// 全ボタン非活性化
        /// </summary>
        public void btnDeactiveAll()
        {
            // MENU_ALL acts as a sentinel meaning every registered button, not a real button key.
            btnDeactive(SceneNameDefine.SCENE.MENU_ALL);
        }

        /// <summary>
        /// 指定したボタンを非活性化
        /// </summary>
        public void btnDeactive(SceneNameDefine.SCENE btn)
        {
            // MENU_ALL disables every registered button in one pass.
            if (btn == SceneNameDefine.SCENE.MENU_ALL)
            {
                foreach (UIButton uiButton in menuButtonDictionary.Values)
                {
                    uiButton.isEnabled = false;
                }
            }
            else
            {
                // A scene with no registered button is silently ignored rather than raising an
                // error.
                if (menuButtonDictionary.ContainsKey(btn))
                {
                    UIButton uiButton = menuButtonDictionary[btn];
                    uiButton.isEnabled = false;
                }
            }
        }
        /// <summary>
        /// 全ボタンを活性化
        /// </summary>
        public void btnActiveAll()
        {
            // Routes through btnActive with the MENU_ALL sentinel, mirroring btnDeactiveAll.
            btnActive(SceneNameDefine.SCENE.MENU_ALL);
        }
        /// <summary>
        /// 指定したボタンを活性化
        /// </summary>
        public void btnActive(SceneNameDefine.SCENE btn)
        {
            if (btn == SceneNameDefine.SCENE.MENU_ALL)
            {
                foreach (UIButton uiButton in menuButtonDictionary.Values)
                {
                    uiButton.isEnabled = true;
                }
            }
            else
            {
                // As in btnDeactive, unregistered scenes are ignored.
                if (menuButtonDictionary.ContainsKey(btn))
                {
                    UIButton uiButton = menuButtonDictionary[btn];
                    uiButton.isEnabled = true;
                }
            }
        }
    }

} // namespace Gallerex.MonsterDash.Menu.Common
