/*
 * Plays a list of LWF animations one after another, each lasting the matching duration from a time
 * list. SetMultiTimeList starts the sequence. It leaves only the first animation active and resets
 * the timer and index. Update adds frame time and, once the current duration is reached, skips
 * that animation to its end. It then activates the next one and calls StartSe. Finish destroys the
 * object outright.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// エフェクト(多重エフェクト画像連続) Type A
    /// </summary>
    public class EffectMultiLifeTimeA : EffectBase
    {
        [SerializeField]
        private List<LwfLoadSetting> lwfList;

        private List<float> lifeTimeList;

        private float lifeTime;

        private bool isStart;

        private int index;

        private float seVolume = 1.0f;

        void Update()
        {
            // isStart guards against lifeTimeList being null before SetMultiTimeList. lwfList
            // needs at least as many entries as the time list.
            if(isStart && index < lifeTimeList.Count)
            {
                lifeTime += Time.deltaTime;
                if (lifeTime >= lifeTimeList[index])
                {
                    // Leftover time is discarded. With times [0.5, 1.0], the second animation ends
                    // about 1.0s after the first frame that passes 0.5s.
                    lifeTime = 0.0f;
                    lwfList[index].FinishLwfSkip();
                    ++index;
                    if(index < lifeTimeList.Count)
                    {
                        lwfList[index].gameObject.SetActive(true);
                        StartSe(seVolume);
                    }
                }
            }
        }

        /// <summary>
        /// 寿命設定
        /// </summary>
        public void SetMultiTimeList(List<float> timeList, float seVolume = 1.0f)
        {
            lifeTimeList = timeList;
            lifeTime = 0.0f;
            isStart = true;
            index = 0;

            // Index 0 is left as it is, so the first animation keeps whatever active state it
            // already has.
            for (int i = 1; i < lwfList.Count; ++i)
            {
                lwfList[i].gameObject.SetActive(false);
            }

            this.seVolume = seVolume;
        }

        // 再生終了された
        public override void Finish()
        {
            Destroy(this.gameObject);
        }
    }
}
