/*
 * When NGUI sends a drag-start message to this object, this plays one fixed sound effect through
 * the shared SoundManager singleton.
 */
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// スワイプドラッグターゲットエリアのクラス.
    /// </summary>
    public class SwipeDragArea : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// ドラッグ開始時処理.
        /// </summary>
        private void OnDragStart()
        {
            Singleton<SoundManager>.Instance.PlaySe("se02", false, 1f);
        }
    }
}
