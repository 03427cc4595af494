/*
 * Shows one material slot of the fusion screen and passes its taps and holds to the
 * MonsterFusionTopManager. Initialize keeps the slot's muId and adds an icon. For -1 the icon gets
 * a null packet, which the code uses for an empty slot. A tap sends MONSTER_FUSION_MATERIAL, and a
 * hold sends the stored muId.
 */
using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using System;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Monster
{
    internal class MonsterFusionMaterialMonster : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.GameObject materialIconPrefab;

        [SerializeField]
        private MonsterFusionTopManager uiManager;

        /// <summary>
        /// -1 marks an empty slot. Unlike the main monster, a hold still forwards -1 to the
        /// manager.
        /// </summary>
        private long muId = -1L;

        public void Initialize(long muId)
        {
            this.muId = muId;
            Gallerex.MonsterDash.Packet.PlayerMonsterPacket packet = null;
            if (muId != -1L)
            {
                // The dictionary indexer throws if a non -1 muId is not present.
                packet = PlayerObject.getInstance().PlayerMonsterDictionary[muId];
            }
            UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(this.materialIconPrefab, Vector3.zero, Quaternion.identity) as UnityEngine.GameObject;
            MonsterIcon component = gameObject.GetComponent<MonsterIcon>();
            component.Initialize(packet);
            component.SetObjectActiveLock(false);
            component.SetObjectActiveNew(false);
            component.SetObjectActiveTarget(false);
            component.SetObjectActiveUse(false);
            gameObject.transform.parent = base.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
        }

        public void OnTapMonster()
        {
            ButtonName buttonName = new ButtonName();
            buttonName.button = ButtonNameDefine.BUTTON.MONSTER_FUSION_MATERIAL;
            // uiManager is used without a null check, so it must be assigned.
            this.uiManager.OnTapProc(buttonName);
        }

        public void OnHoldMonster()
        {
            this.uiManager.OnHoldMonster(this.muId);
        }
    }
}
