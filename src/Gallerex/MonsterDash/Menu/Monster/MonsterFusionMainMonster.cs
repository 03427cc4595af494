/*
 * Shows the base monster of a fusion: its icon, speed and stamina, attribute info, level labels,
 * exp gauges and dash value. InitializeFromPacket shows only the monster's current state.
 * InitializeFromMuId draws that same state and then, if MonsterDataCache holds fusion materials,
 * overlays a preview of the result. The preview covers the exp gained, the level reached, speed
 * and stamina gains, power-up gains held to the master limits, and the dash after fusion. Taps and
 * holds go to MonsterFusionTopManager when it is assigned, otherwise to
 * MonsterFusionResultUIManager.
 */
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

        /// <summary>
        /// Only one of the two managers is expected to be set. The top manager is checked first in
        /// the tap and hold handlers.
        /// </summary>
        [SerializeField]
        private MonsterFusionTopManager monsterFusionTopManager;

        [SerializeField]
        private MonsterFusionResultUIManager monsterFusionResultUIManager;

        /// <summary>
        /// Set by either InitializeFromMuId or InitializeFromPacket. OnHoldMonster reads it without
        /// a null check, so one of them must have run first.
        /// </summary>
        private PlayerMonsterPacket playerMonsterPacket;

        public DashLevelValue DashLevelValue
        {
            get
            {
                return this.dashLevelValue;
            }
        }

        /// <summary>
        /// -1 means no monster is selected. The method then returns without changing any UI.
        /// </summary>
        public void InitializeFromMuId(long muId)
        {
            if (muId == -1L)
            {
                return;
            }
            Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
            this.playerMonsterPacket = playerMonsterDictionary[muId];
            MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
            MonsterMasterPacket monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[this.playerMonsterPacket.monsterId];
            Dictionary<int, ExpTableLevelPacket> expTableLevelDictionary = masterDataContainer.ExpTableLevelDictionary;
            int level = this.playerMonsterPacket.level;
            int afterLevel = level;
            // The length of the per-level speed list is taken as the maximum level. Levels start
            // at 1, so level n uses index n-1, and level == count means the monster is at its cap.
            int count = monsterMasterPacket.speedEachLevelList.Count;
            int exp = this.playerMonsterPacket.exp;
            // The dash after fusion starts from the current dash and only grows through qualifying
            // materials below.
            int afterDash = this.playerMonsterPacket.dash;
            // Draws the current state first. The preview below overwrites the speed, stamina, dash
            // and add-gauge values.
            this.Initialize();
            MonsterDataCache monsterDataCache = MonsterDataCache.getInstance();
            List<long> monsterFusionMaterialMuIdList = monsterDataCache.MonsterFusionMaterialMuIdList;
            int addExp = 0;
            // With a null or empty material list, the display stays at the current state drawn by
            // Initialize.
            if (monsterFusionMaterialMuIdList != null && monsterFusionMaterialMuIdList.Count > 0)
            {
                float addSpeedPowerUp = 0f;
                float addStaminaPowerUp = 0f;
                foreach (long materialMuId in monsterFusionMaterialMuIdList)
                {
                    PlayerMonsterPacket playerMonsterPacket = playerMonsterDictionary[materialMuId];
                    MonsterMasterPacket materialMasterPacket = masterDataContainer.MonsterMasterDictionary[playerMonsterPacket.monsterId];
                    // A material with the same attribute as the base gives 1.5 times its base exp,
                    // rounded up. Example: basePowerUpExp 101 gives ceil(151.5) = 152 for the same
                    // attribute and 101 otherwise.
                    if (monsterMasterPacket.attributeTypeCode == materialMasterPacket.attributeTypeCode)
                    {
                        addExp += Mathf.CeilToInt((float)materialMasterPacket.basePowerUpExp * 1.5f);
                    }
                    else
                    {
                        addExp += materialMasterPacket.basePowerUpExp;
                    }
                    bool isAddPowerUp = false;
                    bool isAddDash = false;
                    // Power-ups carry over from a PARAM_POWER_UP material, from the same
                    // monsterId, or from the same evolution line (ignoring -1). Dash carries over
                    // only in the last two cases. Because the branches are else-if, a power-up
                    // category material never adds dash, even if it shares the base monsterId.
                    if (materialMasterPacket.monsterCategoryCode == MonsterCategoryCode.PARAM_POWER_UP)
                    {
                        isAddPowerUp = true;
                    }
                    else if (this.playerMonsterPacket.monsterId == playerMonsterPacket.monsterId)
                    {
                        isAddPowerUp = true;
                        isAddDash = true;
                    }
                    else if (monsterMasterPacket.evolutionLineId != -1 && monsterMasterPacket.evolutionLineId == materialMasterPacket.evolutionLineId)
                    {
                        isAddPowerUp = true;
                        isAddDash = true;
                    }
                    if (isAddPowerUp)
                    {
                        addSpeedPowerUp += playerMonsterPacket.speedPowerUp;
                        addStaminaPowerUp += playerMonsterPacket.staminaPowerUp;
                    }
                    if (isAddDash)
                    {
                        // The cap is applied at each step. Example: dash 80 with two materials of
                        // 30 and a cap of 100 gives 100.
                        afterDash = Math.Min(afterDash + playerMonsterPacket.dash, Constants.MAX_DASH_VALUE);
                    }
                }
                // At maximum level no exp can be gained, so the add gauge is emptied and no
                // level-up is worked out.
                if (level == count)
                {
                    Vector3 localScale = this.expAddGauge.gameObject.transform.localScale;
                    localScale.x = 0f;
                    this.expAddGauge.gameObject.transform.localScale = localScale;
                }
                else
                {
                    // expList[i-1] is the total exp needed to reach level i. The loop goes up from
                    // level+1 and stops at the first level not reached. Example: level 3, expList
                    // [0,100,250,450,700], exp 260 and addExp 300 give 560. Level 4 needs 450, so
                    // afterLevel is 4. Level 5 needs 700, so the loop stops.
                    int afterTotalExp = this.playerMonsterPacket.exp + addExp;
                    int expTableId = monsterMasterPacket.expTableId;
                    ExpTableLevelPacket expTableLevelPacket = expTableLevelDictionary[expTableId];
                    List<int> expList = expTableLevelPacket.expList;
                    int levelStartExp = expTableLevelPacket.expList[level - 1];
                    int nextLevelExp = expTableLevelPacket.expList[level];
                    for (int i = level + 1; i <= count; i++)
                    {
                        if (afterTotalExp < expList[i - 1])
                        {
                            break;
                        }
                        afterLevel = i;
                    }
                    // On a level-up the add gauge is shown full. The new level is shown in yellow,
                    // as MAX if it reaches count, and its color tween is turned on.
                    if (level < afterLevel)
                    {
                        Vector3 localScale2 = this.expAddGauge.gameObject.transform.localScale;
                        localScale2.x = 1f;
                        this.expAddGauge.gameObject.transform.localScale = localScale2;
                        if (this.afterLevelValueLabel != null)
                        {
                            this.afterLevelValueLabel.text = ((afterLevel != count) ? string.Format("[ffff00]{0}[-]", afterLevel) : "[ffff00]MAX[-]");
                            TweenColor component = this.afterLevelValueLabel.gameObject.GetComponent<TweenColor>();
                            if (component != null)
                            {
                                component.enabled = true;
                            }
                        }
                    }
                    else
                    {
                        // Without a level-up, the add gauge shows how far into the current level
                        // the exp after fusion reaches. Example: start 250, next 450 and total 360
                        // give 110 / 200 = 0.55.
                        int expInLevel = this.playerMonsterPacket.exp + addExp - levelStartExp;
                        int levelExpRange = nextLevelExp - levelStartExp;
                        float expRate = (float)expInLevel / (float)levelExpRange;
                        Vector3 localScale3 = this.expAddGauge.gameObject.transform.localScale;
                        localScale3.x = expRate;
                        this.expAddGauge.gameObject.transform.localScale = localScale3;
                    }
                }
                // The stat gains from leveling are the per-level values at afterLevel minus those
                // at the current level. Both are 0 when the level does not change.
                float speed = monsterMasterPacket.speedEachLevelList[level - 1];
                float stamina = monsterMasterPacket.staminaEachLevelList[level - 1];
                float speedPowerUp = this.playerMonsterPacket.speedPowerUp;
                float staminaPowerUp = this.playerMonsterPacket.staminaPowerUp;
                float afterSpeed = monsterMasterPacket.speedEachLevelList[afterLevel - 1];
                float afterStamina = monsterMasterPacket.staminaEachLevelList[afterLevel - 1];
                float totalSpeedPowerUp = this.playerMonsterPacket.speedPowerUp + addSpeedPowerUp;
                float totalStaminaPowerUp = this.playerMonsterPacket.staminaPowerUp + addStaminaPowerUp;
                float addSpeed = afterSpeed - speed;
                float addStamina = afterStamina - stamina;
                // Cuts the gains so that current plus gain equals the master limit. Example:
                // current 8, summed gain 5 and limit 10 give a total of 13, so the gain becomes 5
                // - 3 = 2.
                if (totalSpeedPowerUp > monsterMasterPacket.speedPowerUpLimit)
                {
                    addSpeedPowerUp -= totalSpeedPowerUp - monsterMasterPacket.speedPowerUpLimit;
                }
                if (totalStaminaPowerUp > monsterMasterPacket.staminaPowerUpLimit)
                {
                    addStaminaPowerUp -= totalStaminaPowerUp - monsterMasterPacket.staminaPowerUpLimit;
                }
                this.speedInfo.Initialize(this.playerMonsterPacket.monsterId, speed, speedPowerUp, false, addSpeed, addSpeedPowerUp);
                this.staminaInfo.Initialize(this.playerMonsterPacket.monsterId, stamina, staminaPowerUp, false, addStamina, addStaminaPowerUp);
                if (this.dashLevelValue != null)
                {
                    // Passes -1 as the first argument, where Initialize passes the monster's
                    // dashLevel.
                    this.dashLevelValue.SetValue(-1, afterDash);
                }
            }
        }

        /// <summary>
        /// Shows the given packet's current state only, with no material preview.
        /// </summary>
        public void InitializeFromPacket(PlayerMonsterPacket packet)
        {
            this.playerMonsterPacket = packet;
            this.Initialize();
        }

        /// <summary>
        /// Adds a new icon under this object and shows the monster's current values, with every add
        /// gauge at zero. speedInfo, staminaInfo, maxLevelValueLabel, afterLevelValueLabel,
        /// expSlider, expAddGauge and dashLevelValue may be unassigned. attributeInfo,
        /// nowLevelValueLabel and nextExpValueLabel are used without checks. expForegroundGauge is
        /// needed whenever expSlider is missing.
        /// </summary>
        private void Initialize()
        {
            UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(this.mainMonsterIconPrefab, Vector3.zero, Quaternion.identity) as UnityEngine.GameObject;
            MonsterIcon monsterIcon = gameObject.GetComponent<MonsterIcon>();
            monsterIcon.Initialize(this.playerMonsterPacket);
            monsterIcon.SetObjectActiveLock(false);
            monsterIcon.SetObjectActiveNew(false);
            monsterIcon.SetObjectActiveTarget(false);
            monsterIcon.SetObjectActiveUse(false);
            gameObject.transform.parent = base.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
            MonsterMasterPacket monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[this.playerMonsterPacket.monsterId];
            int level = this.playerMonsterPacket.level;
            int count = monsterMasterPacket.speedEachLevelList.Count;
            float speed = monsterMasterPacket.speedEachLevelList[level - 1];
            float speedPowerUp = this.playerMonsterPacket.speedPowerUp;
            if (this.speedInfo != null)
            {
                this.speedInfo.Initialize(monsterMasterPacket.monsterId, speed, speedPowerUp, false, 0f, 0f);
            }
            float stamina = monsterMasterPacket.staminaEachLevelList[level - 1];
            float staminaPowerUp = this.playerMonsterPacket.staminaPowerUp;
            if (this.staminaInfo != null)
            {
                this.staminaInfo.Initialize(monsterMasterPacket.monsterId, stamina, staminaPowerUp, false, 0f, 0f);
            }
            this.attributeInfo.Initialize(monsterMasterPacket.attributeMatchCodeMap);
            if (this.maxLevelValueLabel != null)
            {
                this.maxLevelValueLabel.text = string.Format("{0}", monsterMasterPacket.speedEachLevelList.Count);
            }
            // At the cap the level shows as yellow MAX. Both color tweens are turned off here, so
            // only the level-up preview turns the after label's tween back on.
            this.nowLevelValueLabel.text = ((level != count) ? string.Format("{0}", level) : "[ffff00]MAX[-]");
            TweenColor levelTweenColor = this.nowLevelValueLabel.gameObject.GetComponent<TweenColor>();
            if (levelTweenColor != null)
            {
                levelTweenColor.enabled = false;
            }
            if (this.afterLevelValueLabel != null)
            {
                this.afterLevelValueLabel.text = ((level != count) ? string.Format("{0}", level) : "[ffff00]MAX[-]");
                levelTweenColor = this.afterLevelValueLabel.gameObject.GetComponent<TweenColor>();
                if (levelTweenColor != null)
                {
                    levelTweenColor.enabled = false;
                }
            }
            int expTableId = monsterMasterPacket.expTableId;
            ExpTableLevelPacket expTableLevelPacket = masterDataContainer.ExpTableLevelDictionary[expTableId];
            List<int> expList = expTableLevelPacket.expList;
            // At maximum level there is no next exp, so the label shows "-" and the gauge is full.
            if (level == count)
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
                int startExp = expList[level - 1];
                int nextExp = expList[level];
                // Example: start 250, next 450 and exp 300 give a remainder of 150 and a ratio of
                // (300-250)/(450-250) = 0.25.
                int restExp = nextExp - exp;
                this.nextExpValueLabel.text = MenuUtil.GetReadableNumberText(restExp);
                Debug.Log(string.Concat(new object[]
                {
                    "level [",
                    level,
                    "], startExp [",
                    startExp,
                    "], nowExp [",
                    exp,
                    "], nextExp [",
                    nextExp,
                    "]"
                }));
                int foreExp = exp - startExp;
                int backExp = nextExp - startExp;
                float ratio = (float)foreExp / (float)backExp;
                // foreWidth is used only in the log line below. The gauges are driven by ratio.
                int foreWidth = (int)(ratio * MenuConstants.MAX_MONSTER_FUSION_EXP_GAUGE_WIDTH);
                Debug.Log(string.Concat(new object[]
                {
                    "Fore [",
                    foreExp,
                    "], Back [",
                    backExp,
                    "], ratio [",
                    ratio,
                    "], ForeWidth [",
                    foreWidth,
                    "]"
                }));
                if (this.expSlider != null)
                {
                    this.expSlider.value = ratio;
                }
                else
                {
                    Vector3 localScale3 = this.expForegroundGauge.gameObject.transform.localScale;
                    localScale3.x = ratio;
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

        /// <summary>
        /// Sends BACK_SCENE to whichever manager is assigned. If neither is set, the tap does
        /// nothing.
        /// </summary>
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

        /// <summary>
        /// A muid of -1 is ignored, so no hold is forwarded for an empty entry.
        /// </summary>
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
