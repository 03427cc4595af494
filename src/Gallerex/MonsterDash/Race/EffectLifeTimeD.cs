/*
 * Speed_upのエフェクトを表示
*/
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Race
{
    public class EffectLifeTimeD : EffectBase
    {
        [SerializeField]
        private List<LwfLoadSetting> lwfList;

        [SerializeField]
        private List<float> effectRangeList;

        private LwfLoadSetting playLwf;

        public void SetSpeedUp(float speedUp)
        {
            // Every LWF is hidden first. Then the first threshold that the speed-up exceeds picks
            // the LWF to show, and that LWF gets this object as destroyRoot. Thresholds are
            // checked in list order, e.g. [2.0, 1.5, 1.0] with 1.7 picks index 1; if none is
            // exceeded, the first LWF is kept for Finish but stays hidden.
            playLwf = this.lwfList[0];
            foreach (LwfLoadSetting lwf in this.lwfList)
            {
                lwf.gameObject.SetActive(false);
            }
            for (int i = 0; i < effectRangeList.Count; i++)
            {
                if (speedUp > effectRangeList[i])
                {
                    playLwf = this.lwfList[i];
                    playLwf.destroyRoot = this.gameObject;
                    playLwf.gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public override void Finish()
        {
            playLwf.FinishLwfSkip();
            //destroyRootがGameObjectにより破棄されるためDestroyする必要はない
        }

    }
}
