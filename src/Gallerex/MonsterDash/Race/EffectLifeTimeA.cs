/*
 * LWFを1つ持ったパーティクル
*/
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    public class EffectLifeTimeA : EffectBase
    {
        // エフェクトのメイン向けを挿入しておく。
        [SerializeField]
        private LwfLoadSetting mainLwf;

        /// <summary>
        /// 終了処理
        /// </summary>
        public override void Finish()
        {
            // Unlike the base class, this does not destroy the object; it skips the main LWF
            // animation to its end.
            mainLwf.FinishLwfSkip();
        }
    }
}
