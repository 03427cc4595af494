using System;
using System.Collections.Generic;
using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Monster
{
    internal class MonsterFusionMainMonster : MonoBehaviour
    {
        [SerializeField]
        private GameObject mainMonsterIconPrefab;

        [SerializeField]
        private SpeedInfo speedInfo;

        [SerializeField]
        private StaminaInfo staminaInfo;

        [SerializeField]
        private AttributeInfo attributeInfo;

        [SerializeField]
        private UILabel nextExpValueLabel;

        [SerializeField]
        private UILabel maxLevelValueLabel;

        [SerializeField]
        private UILabel nowLevelValueLabel;

        [SerializeField]
        private UILabel afterLevelValueLabel;

        [SerializeField]
        private UISlider expSlider;

        [SerializeField]
        private UISprite expForegroundGauge;

        [SerializeField]
        private UISprite expAddGauge;

        [SerializeField]
        private DashLevelValue dashLevelValue;

        [SerializeField]
        private MonsterFusionTopManager monsterFusionTopManager;

        [SerializeField]
        private MonsterFusionResultUIManager monsterFusionResultUIManager;

        private PlayerMonsterPacket playerMonsterPacket;

        public DashLevelValue DashLevelValue
        {
            get
            {
                return this.dashLevelValue;
            }
        }

        public void InitializeFromMuId(long muId)
        {
            if (muId == -1L)
            {
                return;
            }
            Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
            this.playerMonsterPacket = playerMonsterDictionary[muId];
            MasterDataContainer instance = MasterDataContainer.GetInstance();
            MonsterMasterPacket monsterMasterPacket = instance.MonsterMasterDictionary[this.playerMonsterPacket.monsterId];
            Dictionary<int, ExpTableLevelPacket> expTableLevelDictionary = instance.ExpTableLevelDictionary;
            int num = this.playerMonsterPacket.level;
            int num2 = num;
            int count = monsterMasterPacket.speedEachLevelList.Count;
            int num3 = this.playerMonsterPacket.exp;
            int num4 = this.playerMonsterPacket.dash;
            this.Initialize();
            MonsterDataCache instance2 = MonsterDataCache.getInstance();
            List<long> monsterFusionMaterialMuIdList = instance2.MonsterFusionMaterialMuIdList;
            int num5 = 0;
            if (monsterFusionMaterialMuIdList != null && monsterFusionMaterialMuIdList.Count > 0)
            {
                float num6 = 0f;
                float num7 = 0f;
                foreach (long current in monsterFusionMaterialMuIdList)
                {
                    PlayerMonsterPacket playerMonsterPacket = playerMonsterDictionary[current];
                    MonsterMasterPacket monsterMasterPacket2 = instance.MonsterMasterDictionary[playerMonsterPacket.monsterId];
                    if (monsterMasterPacket.attributeTypeCode == monsterMasterPacket2.attributeTypeCode)
                    {
                        num5 += Mathf.CeilToInt((float)monsterMasterPacket2.basePowerUpExp * 1.5f);
                    }
                    else
                    {
                        num5 += monsterMasterPacket2.basePowerUpExp;
                    }
                    bool flag = false;
                    bool flag2 = false;
                    if (monsterMasterPacket2.monsterCategoryCode == MonsterCategoryCode.PARAM_POWER_UP)
                    {
                        flag = true;
                    }
                    else if (this.playerMonsterPacket.monsterId == playerMonsterPacket.monsterId)
                    {
                        flag = true;
                        flag2 = true;
                    }
                    else if (monsterMasterPacket.evolutionLineId != -1 && monsterMasterPacket.evolutionLineId == monsterMasterPacket2.evolutionLineId)
                    {
                        flag = true;
                        flag2 = true;
                    }
                    if (flag)
                    {
                        num6 += playerMonsterPacket.speedPowerUp;
                        num7 += playerMonsterPacket.staminaPowerUp;
                    }
                    if (flag2)
                    {
                        num4 = Math.Min(num4 + playerMonsterPacket.dash, 50);
                    }
                }
                if (num == count)
                {
                    Vector3 localScale = this.expAddGauge.gameObject.transform.localScale;
                    localScale.x = 0f;
                    this.expAddGauge.gameObject.transform.localScale = localScale;
                }
                else
                {
                    int num8 = this.playerMonsterPacket.exp + num5;
                    int expTableId = monsterMasterPacket.expTableId;
                    ExpTableLevelPacket expTableLevelPacket = expTableLevelDictionary[expTableId];
                    List<int> expList = expTableLevelPacket.expList;
                    int num9 = expTableLevelPacket.expList[num - 1];
                    int num10 = expTableLevelPacket.expList[num];
                    for (int i = num + 1; i <= count; i++)
                    {
                        if (num8 < expList[i - 1])
                        {
                            break;
                        }
                        num2 = i;
                    }
                    if (num < num2)
                    {
                        Vector3 localScale2 = this.expAddGauge.gameObject.transform.localScale;
                        localScale2.x = 1f;
                        this.expAddGauge.gameObject.transform.localScale = localScale2;
                        if (this.afterLevelValueLabel != null)
                        {
                            this.afterLevelValueLabel.text = ((num2 != count) ? string.Format("[ffff00]{0}[-]", num2) : "[ffff00]MAX[-]");
                            TweenColor component = this.afterLevelValueLabel.gameObject.GetComponent<TweenColor>();
                            if (component != null)
                            {
                                component.enabled = true;
                            }
                        }
                    }
                    else
                    {
                        int num11 = this.playerMonsterPacket.exp + num5 - num9;
                        int num12 = num10 - num9;
                        float num13 = (float)num11 / (float)num12;
                        Vector3 localScale3 = this.expAddGauge.gameObject.transform.localScale;
                        localScale3.x = num13;
                        this.expAddGauge.gameObject.transform.localScale = localScale3;
                    }
                }
                float num16 = monsterMasterPacket.speedEachLevelList[num - 1];
                float num17 = monsterMasterPacket.staminaEachLevelList[num - 1];
                float speedPowerUp = this.playerMonsterPacket.speedPowerUp;
                float staminaPowerUp = this.playerMonsterPacket.staminaPowerUp;
                float num18 = monsterMasterPacket.speedEachLevelList[num2 - 1];
                float num19 = monsterMasterPacket.staminaEachLevelList[num2 - 1];
                float num20 = this.playerMonsterPacket.speedPowerUp + num6;
                float num21 = this.playerMonsterPacket.staminaPowerUp + num7;
                float num22 = num18 - num16;
                float num23 = num19 - num17;
                if (num20 > monsterMasterPacket.speedPowerUpLimit)
                {
                    num6 -= num20 - monsterMasterPacket.speedPowerUpLimit;
                }
                if (num21 > monsterMasterPacket.staminaPowerUpLimit)
                {
                    num7 -= num21 - monsterMasterPacket.staminaPowerUpLimit;
                }
                this.speedInfo.Initialize(this.playerMonsterPacket.monsterId, num16, speedPowerUp, false, num22, num6);
                this.staminaInfo.Initialize(this.playerMonsterPacket.monsterId, num17, staminaPowerUp, false, num23, num7);
                if (this.dashLevelValue != null)
                {
                    this.dashLevelValue.SetValue(-1, num4);
                }
            }
        }

        public void InitializeFromPacket(PlayerMonsterPacket packet)
        {
            this.playerMonsterPacket = packet;
            this.Initialize();
        }

        private void Initialize()
        {
            UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(this.mainMonsterIconPrefab, Vector3.zero, Quaternion.identity) as UnityEngine.GameObject;
            MonsterIcon component = gameObject.GetComponent<MonsterIcon>();
            component.Initialize(this.playerMonsterPacket);
            component.SetObjectActiveLock(false);
            component.SetObjectActiveNew(false);
            component.SetObjectActiveTarget(false);
            component.SetObjectActiveUse(false);
            gameObject.transform.parent = base.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            MasterDataContainer instance = MasterDataContainer.GetInstance();
            MonsterMasterPacket monsterMasterPacket = instance.MonsterMasterDictionary[this.playerMonsterPacket.monsterId];
            int num = this.playerMonsterPacket.level;
            int count = monsterMasterPacket.speedEachLevelList.Count;
            float num2 = monsterMasterPacket.speedEachLevelList[num - 1];
            float speedPowerUp = this.playerMonsterPacket.speedPowerUp;
            if (this.speedInfo != null)
            {
                this.speedInfo.Initialize(monsterMasterPacket.monsterId, num2, speedPowerUp, false, 0f, 0f);
            }
            float num3 = monsterMasterPacket.staminaEachLevelList[num - 1];
            float staminaPowerUp = this.playerMonsterPacket.staminaPowerUp;
            if (this.staminaInfo != null)
            {
                this.staminaInfo.Initialize(monsterMasterPacket.monsterId, num3, staminaPowerUp, false, 0f, 0f);
            }
            this.attributeInfo.Initialize(monsterMasterPacket.attributeMatchCodeMap);
            if (this.maxLevelValueLabel != null)
            {
                this.maxLevelValueLabel.text = string.Format("{0}", monsterMasterPacket.speedEachLevelList.Count);
            }
            this.nowLevelValueLabel.text = ((num != count) ? string.Format("{0}", num) : "[ffff00]MAX[-]");
            TweenColor component2 = this.nowLevelValueLabel.gameObject.GetComponent<TweenColor>();
            if (component2 != null)
            {
                component2.enabled = false;
            }
            if (this.afterLevelValueLabel != null)
            {
                this.afterLevelValueLabel.text = ((num != count) ? string.Format("{0}", num) : "[ffff00]MAX[-]");
                component2 = this.afterLevelValueLabel.gameObject.GetComponent<TweenColor>();
                if (component2 != null)
                {
                    component2.enabled = false;
                }
            }
            int expTableId = monsterMasterPacket.expTableId;
            ExpTableLevelPacket expTableLevelPacket = instance.ExpTableLevelDictionary[expTableId];
            List<int> expList = expTableLevelPacket.expList;
            if (num == count)
            {
                this.nextExpValueLabel.text = "-";
                if (this.expSlider != null)
                {
                    this.expSlider.value = 1f;
                }
                else
                {
                    Vector3 localScale = this.expForegroundGauge.gameObject.transform.localScale;
                    localScale.x = 1f;
                    this.expForegroundGauge.gameObject.transform.localScale = localScale;
                }
                if (this.expAddGauge != null)
                {
                    Vector3 localScale2 = this.expAddGauge.gameObject.transform.localScale;
                    localScale2.x = 0f;
                    this.expAddGauge.gameObject.transform.localScale = localScale2;
                }
            }
            else
            {
                int exp = this.playerMonsterPacket.exp;
                int num4 = expList[num - 1];
                int num5 = expList[num];
                int num6 = num5 - exp;
                this.nextExpValueLabel.text = MenuUtil.GetReadableNumberText(num6);
                Debug.Log(string.Concat(new object[]
                {
                    "level [",
                    num,
                    "], startExp [",
                    num4,
                    "], nowExp [",
                    exp,
                    "], nextExp [",
                    num5,
                    "]"
                }));
                int num7 = exp - num4;
                int num8 = num5 - num4;
                float num9 = (float)num7 / (float)num8;
                int num10 = (int)(num9 * 500f);
                Debug.Log(string.Concat(new object[]
                {
                    "Fore [",
                    num7,
                    "], Back [",
                    num8,
                    "], ratio [",
                    num9,
                    "], ForeWidth [",
                    num10,
                    "]"
                }));
                if (this.expSlider != null)
                {
                    this.expSlider.value = num9;
                }
                else
                {
                    Vector3 localScale3 = this.expForegroundGauge.gameObject.transform.localScale;
                    localScale3.x = num9;
                    this.expForegroundGauge.gameObject.transform.localScale = localScale3;
                }
                if (this.expAddGauge != null)
                {
                    Vector3 localScale4 = this.expAddGauge.gameObject.transform.localScale;
                    localScale4.x = 0f;
                    this.expAddGauge.gameObject.transform.localScale = localScale4;
                }
            }
            if (this.dashLevelValue != null)
            {
                this.dashLevelValue.SetValue(this.playerMonsterPacket.dashLevel, this.playerMonsterPacket.dash);
            }
        }

        public void OnTapMonster()
        {
            ButtonName buttonName = new ButtonName();
            buttonName.button = ButtonNameDefine.BUTTON.BACK_SCENE;
            if (this.monsterFusionTopManager != null)
            {
                this.monsterFusionTopManager.OnTapProc(buttonName);
            }
            else if (this.monsterFusionResultUIManager != null)
            {
                this.monsterFusionResultUIManager.OnTapProc(buttonName);
            }
        }

        public void OnHoldMonster()
        {
            if (this.playerMonsterPacket.muid != -1L)
            {
                Debug.Log("Hold icon : " + this.playerMonsterPacket.muid);
                if (this.monsterFusionTopManager != null)
                {
                    this.monsterFusionTopManager.OnHoldMonster(this.playerMonsterPacket.muid);
                }
                else if (this.monsterFusionResultUIManager != null)
                {
                    this.monsterFusionResultUIManager.OnHoldMonster(this.playerMonsterPacket.muid);
                }
            }
        }
    }
}
