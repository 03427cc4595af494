/*
 * Plays a monster-to-monster transformation effect in one of two modes chosen by SetType. When
 * playType is true, the "to" animation object is destroyed and only the "from" animation remains.
 * When it is false, the "from" object is destroyed and the "to" object is hidden. Update then
 * counts down toStartDelay, shows the "to" object and plays the optional sound once. Awake
 * preloads that sound whenever a name is set.
 */
using UnityEngine;
using System;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// エフェクト(モンモン変換) Type B
    /// </summary>
    public class EffectMonsterToMonsterB : EffectBase
    {
        [SerializeField]
        string toSeName = string.Empty;

        [SerializeField]
        LwfLoadSetting fromMonsterLwf;

        [SerializeField]
        LwfLoadSetting toMonsterLwf;

        [SerializeField]
        float toStartDelay;

        bool playType = false;

        float startTimer;
        bool isPlay;

        float seVolume = 1.0f;

        protected override void Awake()
        {
            base.Awake();

            if (toSeName.Length > 0)
            {
                SoundManager.Instance.LoadSeData(toSeName, false, toSeName);
            }
        }

        void Update()
        {
            // The countdown runs only in the false mode, and only until the "to" object is shown.
            // isPlay then stops the sound from repeating every frame.
            if(!playType && !isPlay)
            {
                startTimer -= Time.deltaTime;
                if(startTimer <= 0.0f)
                {
                    toMonsterLwf.gameObject.SetActive(true);
                    isPlay = true;

                    if (toSeName.Length > 0)
                    {
                        SoundManager.Instance.PlaySe(toSeName, false, seVolume);
                    }
                }
            }
        }

        public void SetType(bool playType, float seVolume = 1.0f)
        {
            this.playType = playType;
            if (this.playType)
            {
                Destroy(toMonsterLwf.gameObject);
            }
            else
            {
                Destroy(fromMonsterLwf.gameObject);
                toMonsterLwf.gameObject.SetActive(false);
                // The delay restarts from toStartDelay on every false call. For example, 0.5 means
                // the "to" animation appears on the first frame at least 0.5 seconds later.
                startTimer = toStartDelay;
                isPlay = false;
            }

            // The stored volume is used only by the delayed sound in Update.
            this.seVolume = seVolume;
        }
    }
}
