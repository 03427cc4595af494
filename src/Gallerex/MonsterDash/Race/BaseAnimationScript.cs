/*
 * Plays a sound effect chosen by SE_TYPE, using the enum's value as an index into an inspector-set
 * list of effect names.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// 演出のSEを鳴らす
    /// </summary>
    public class BaseAnimationScript : MonoBehaviour
    {
        public enum SE_TYPE
        {
            SKILL,
        }

        /// <summary>SE_TYPE順のSE名</summary>
        [SerializeField]
        private string[] seNameList = new string[0];

        /// <summary>
        /// 種類のSEを鳴らす
        /// </summary>
        public void Play(SE_TYPE seType)
        {
            int index = (int)seType;
            // An index past the end of the list, or an empty name, is skipped silently. SKILL is
            // 0, so an empty list simply plays nothing.
            if (index < seNameList.Length && !string.IsNullOrEmpty(seNameList[index]))
            {
                SoundManager.Instance.PlaySe(seNameList[index]);
            }
        }
    }
}
