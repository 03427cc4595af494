/*
 * Shows a team's icons at the given UI positions all at once, while a monster animation plays.
 * SetInfo hides every icon first. It points each icon's LWF depth and render-queue targets at the
 * matching widget. It also moves uiObject under the race UI and then activates one icon per target
 * position straight away. The end-of-animation callback destroys the effect only when there were
 * no targets. OnDestroy removes the reparented uiObject.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Manager;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// エフェクト(チーム情報一斉表示) Type A
    /// </summary>
    public class EffectTeamUiA : EffectBase
    {
        [SerializeField]
        GameObject uiObject;

        [SerializeField]
        LwfLoadSetting monsterLwf;

        [SerializeField]
        GameObject[] iconObjects;

        bool isMove;

        List<Transform> toPositions;

        RaceUI raceUI;

        void Update()
        {
        }

        void OnDestroy()
        {
            if (uiObject != null)
            {
                Destroy(uiObject);
            }
        }

        // info
        public void SetInfo(RaceUI raceUI, Player fromPlayer, List<Transform> toPositions, List<UIWidget> toWidgets)
        {
            foreach (GameObject go in iconObjects)
            {
                go.SetActive(false);
            }

            // iconObjects needs at least toWidgets.Count entries. Both the LWF depth and the
            // render queue follow the matching widget, so the icons sort with the UI.
            for (int i = 0; i < toWidgets.Count; ++i)
            {
                var lwfs = iconObjects[i].GetComponentsInChildren<LwfLoadSetting>(true);
                foreach (var lwf in lwfs)
                {
                    lwf.DepthTarget = toWidgets[i];
                }
                var rqms = iconObjects[i].GetComponentsInChildren<RenderQueueModifier>(true);
                foreach (var rqm in rqms)
                {
                    rqm.Target = toWidgets[i];
                }
            }

            this.toPositions = toPositions;

            // When raceUI is null, uiObject stays under its prefab parent. The icons are still
            // shown.
            if (raceUI != null)
            {
                // UIを配置
                this.raceUI = raceUI;
                uiObject.transform.parent = raceUI.RaceObject.transform;
                uiObject.transform.localPosition = Vector3.zero;
                uiObject.transform.localScale = new Vector3(1, 1, 1);
            }

            // Unlike the scatter effect, the icons appear immediately, with no flight. Icons
            // beyond toPositions.Count remain hidden.
            for (int i = 0; i < toPositions.Count; ++i)
            {
                iconObjects[i].SetActive(true);
                iconObjects[i].transform.position = toPositions[i].position;
            }

            LwfAnimFunction laf = monsterLwf.transform.gameObject.GetComponent<LwfAnimFunction>();
            laf.EndFunc = () =>
            {
                // Only an empty target list destroys the effect here. A null raceUI does not.
                // Otherwise the effect is left in place when the animation ends.
                if (this.toPositions.Count == 0)
                {
                    Destroy(this.gameObject);
                    return;
                }
            };
        }
    }
}
