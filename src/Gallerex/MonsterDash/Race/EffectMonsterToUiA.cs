/*
 * Shows a monster scattering into UI targets. SetInfo must be called first. It hides the move
 * effects and icons, binds icon depth to widgets, and moves uiObject under the race UI. It also
 * hooks the end of the monster animation. When that animation ends, one move effect per target
 * flies from the runner's screen point toward its target. Update keeps each tween's end point on
 * its moving target. OnMoveEnd destroys all move effects, shows one icon at each target and plays
 * the icon sound. OnDestroy removes uiObject, because after reparenting it no longer goes away
 * with this object.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// エフェクト(モンモン飛散) Type A
    /// </summary>
    public class EffectMonsterToUiA : EffectBase
    {
        [SerializeField]
        string moveSeName = string.Empty;

        [SerializeField]
        string iconSeName = string.Empty;

        [SerializeField]
        GameObject uiObject;

        [SerializeField]
        LwfLoadSetting monsterLwf;

        [SerializeField]
        EffectMove[] moveEffects;

        [SerializeField]
        GameObject[] iconObjects;

        /// <summary>
        /// True only between the end-of-animation callback and OnMoveEnd. While it is true, Update
        /// retargets the tweens.
        /// </summary>
        bool isMove;

        List<Transform> toPositions;

        RaceUI raceUI;

        float seVolume = 1.0f;

        protected override void Awake()
        {
            base.Awake();

            if (moveSeName.Length > 0)
            {
                SoundManager.Instance.LoadSeData(moveSeName, false, moveSeName);
            }
            if (iconSeName.Length > 0)
            {
                SoundManager.Instance.LoadSeData(iconSeName, false, iconSeName);
            }
        }

        void Update()
        {
            if(isMove)
            {
                // moveEffects is indexed by toPositions, so it needs at least as many entries as
                // there are targets.
                for(int i=0;i<toPositions.Count;++i)
                {
                    moveEffects[i].SetTo(toPositions[i].position);
                }
            }
        }

        void OnDestroy()
        {
            if(uiObject != null)
            {
                Destroy(uiObject);
            }
        }

        // info
        public void SetInfo(RaceUI raceUI, Player fromPlayer, List<Transform> toPositions, List<UIWidget> toWidgets, float seVolume = 1.0f)
        {
            // Everything starts hidden. The move effects appear only in EndFunc, and the icons
            // appear only in OnMoveEnd.
            foreach (EffectMove em in moveEffects)
            {
                em.gameObject.SetActive(false);
            }
            foreach (GameObject go in iconObjects)
            {
                go.SetActive(false);
            }

            // iconObjects needs at least toWidgets.Count entries. Each icon's LWF children draw at
            // the depth of the matching widget.
            for (int i = 0; i < toWidgets.Count; ++i)
            {
                var lwfs = iconObjects[i].GetComponentsInChildren<LwfLoadSetting>(true);
                foreach (var lwf in lwfs)
                {
                    lwf.DepthTarget = toWidgets[i];
                }
            }

            this.toPositions = toPositions;

            this.seVolume = seVolume;

            // When raceUI is null, uiObject keeps its prefab parent. The end callback then
            // destroys the whole effect without moving anything.
            if (raceUI != null)
            {
                // UIを配置
                this.raceUI = raceUI;
                uiObject.transform.parent = raceUI.RaceObject.transform;
                uiObject.transform.localPosition = Vector3.zero;
                uiObject.transform.localScale = new Vector3(1, 1, 1);
            }

            LwfAnimFunction laf = monsterLwf.transform.gameObject.GetComponent<LwfAnimFunction>();
            laf.EndFunc = () =>
            {
                // UI表示開始
                if (this.toPositions.Count == 0 || raceUI == null)
                {
                    Destroy(this.gameObject);
                    return;
                }

                // The start point is the runner's monster position plus its center offset,
                // converted from race camera space into a UI point.
                var fromUiRto = raceUI.CameraRaceToUIPoint(fromPlayer.Runner.MonsterObject.transform.position + fromPlayer.Runner.GetCenterPos());
                for (int i = 0; i < toPositions.Count; ++i)
                {
                    moveEffects[i].gameObject.SetActive(true);
                    moveEffects[i].SetMove(fromUiRto, toPositions[i].position);
                }
                isMove = true;

                if (moveSeName.Length > 0)
                {
                    SoundManager.Instance.PlaySe(moveSeName, false, this.seVolume);
                }
            };
        }

        public void OnMoveEnd()
        {
            isMove = false;
            // Every move effect is destroyed, including ones that had no target, so the flight
            // cannot be replayed.
            foreach (var em in moveEffects)
            {
                Destroy(em.gameObject);
            }

            // One icon is activated at each target's current position. Icons beyond
            // toPositions.Count stay hidden.
            for (int i = 0; i < toPositions.Count; ++i)
            {
                iconObjects[i].SetActive(true);
                iconObjects[i].transform.position = toPositions[i].position;
            }

            if (iconSeName.Length > 0)
            {
                SoundManager.Instance.PlaySe(iconSeName, false, seVolume);
            }
        }
    }
}
