using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// LWFアニメーションのイベントで呼ぶ処理 (LwfLoadSettingが呼ぶ)
    /// </summary>
    public class LwfAnimFunction : MonoBehaviour
    {
        /// <summary>LWF_END</summary>
        public System.Action EndFunc;
        /// <summary>LWF_FUNCTION</summary>
        public System.Action EventFunc;
        /// <summary>LWF_EVENT1</summary>
        public System.Action Event1Func;
        /// <summary>LWF_EVENT2</summary>
        public System.Action Event2Func;
    }
}
