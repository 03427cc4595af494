/*
 * Plays the box-opening animation for a checkpoint item and reports when it ends. SetType hides
 * every item and box animation, then hooks callbacks on the LWF animations. The opening
 * animation's first event shows the matching box or item animation and plays a sound, and the end
 * of that animation calls RaceManager.OnCheckBoxOpenEnd with the item data.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// チェックポイントからボックスを開けて、アイテムを獲得する時のエフェクトに
    /// </summary>
    public class EffectCheckBoxOpen : EffectBase
    {
        [SerializeField]
        private LwfLoadSetting itemLwf;

        [SerializeField]
        private GameObject[] itemTypeLwfList;

        [SerializeField]
        private GameObject[] boxTypeLwfList;

        private Player player;
        /// <summary>
        /// Defaults of -1 mark values that SetType has not set yet.
        /// </summary>
        private Codes.CheckPointItemEffectTypeCode effectType = (Codes.CheckPointItemEffectTypeCode)(-1);
        private Codes.RewardBoxTypeCode boxType = (Codes.RewardBoxTypeCode)(-1);
        private int checkPointId = -1;
        private int slotId = -1;
        private float seVolume = 1.0f;
        
        /// <summary>
        /// 種別をセットする
        /// </summary>
        /// <param name="boxType">再生するボックス種別</param>
        /// <param name="player">アイテムを再生させるプレイヤー</param>
        public void SetType(Codes.CheckPointItemEffectTypeCode effectType, Codes.RewardBoxTypeCode boxType, Player player, int checkPointId, int slotId, Player effectTargetPlayer, List<Player> targetPlayerList, float seVolume = 1.0f)
        {
            this.effectType = effectType;
            this.boxType = boxType;
            this.player = player;
            this.checkPointId = checkPointId;
            this.slotId = slotId;
            this.seVolume = seVolume;


            foreach (GameObject obj in this.itemTypeLwfList)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }

            foreach (GameObject obj in this.boxTypeLwfList)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }

            // Reward boxes pick their animation by box type, and any other item picks it by effect
            // type. Both arrays are indexed by the enum's integer value, so their serialized order
            // must follow the code values.
            if (effectType == Codes.CheckPointItemEffectTypeCode.REWARD_BOX)
            {
                var eventScript = itemLwf.transform.gameObject.GetComponent<LwfAnimFunction>();
                eventScript.Event1Func = () =>
                {
                    //箱の開閉開始時に、箱を有効にする。
                    boxTypeLwfList[(int) boxType].SetActive(true);
                    Singleton<SoundManager>.Instance.PlaySe("se29", false, this.seVolume);
                };

                var script = boxTypeLwfList[(int) boxType].GetComponent<LwfAnimFunction>();
                script.EndFunc = () =>
                {
                    // The end callback passes on the targets given to SetType, which the lambda
                    // captures.
                    RaceManager.Instance.OnCheckBoxOpenEnd(player, checkPointId, slotId, effectTargetPlayer, targetPlayerList);
                };
            }
            else
            {
                var eventScript = itemLwf.transform.gameObject.GetComponent<LwfAnimFunction>();
                eventScript.Event1Func = () =>
                {
                    //箱の開閉開始時に、アイテムを有効にする。
                    Singleton<SoundManager>.Instance.PlaySe("se29", false, this.seVolume);
                    itemTypeLwfList[(int)effectType].SetActive(true);
                };

                var script = itemTypeLwfList[(int)effectType].GetComponent<LwfAnimFunction>();
                script.EndFunc = () =>
                {
                    RaceManager.Instance.OnCheckBoxOpenEnd(player, checkPointId, slotId, effectTargetPlayer, targetPlayerList);
                };
            }
        }
    }
}
