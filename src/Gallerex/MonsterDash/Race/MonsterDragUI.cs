/*
 * Drives one monster slot of the race's drag panel: its icon, stamina gauge, attribute frame and
 * match icons, skill button, and a dark mask. Awake wraps the serialized children in small helper
 * classes, and Initialize binds a Monster and fills each helper from its master data. Update then
 * follows RaceManager's race status every frame to mask or unmask the slot and refresh stamina.
 * ChangeRunnerMode and ChangeRefrainMode switch the slot between the running monster, which shows
 * its skill, and a waiting one, which shows its icon and stamina. One mask sprite serves both the
 * plain mask and the no-switch display.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;

namespace Gallerex.MonsterDash.Race
{
    public class MonsterDragUI : MonoBehaviour {
        /// <summary>
        /// AttributeType.Init appends the two-digit attribute code to this prefix to pick the frame
        /// sprite.
        /// </summary>
        private const string DRAG_FRAME_SPRITE_NAME = "unit_frame";
        [SerializeField] private GameObject iconObject;
        [SerializeField] private StaminaGauge staminaGauge;
        [SerializeField] private GameObject attributeTypeObject;
        [SerializeField] private GameObject attributeMacthObject;
        [SerializeField] private GameObject skillObject;
        /// <summary>
        /// Moved to the position of runnerModePos or refrainModePos when the slot changes role.
        /// </summary>
        [SerializeField] private Transform sliderGuidPos;
        [SerializeField] private Transform runnerModePos;
        [SerializeField] private Transform refrainModePos;
        [SerializeField] private ScrollMe scrollMe;
        [SerializeField] private UIWidget frontWidget;   //  スキル効果エフェクト表示用
        [SerializeField] private UISprite maskSprite;
        [SerializeField] private UISprite notSwitchSprite;
        /// <summary>
        /// Optional; every use checks it for null.
        /// </summary>
        [SerializeField] private UILabel notSwitchCountParam;
        private GameObject dragUIs;

        private MonsterIcon icon;
        private AttributeType attributeType;
        private AttributeMacth attributeMacth;
        private SkillUI skill;

        private Monster monster;
        /// <summary>
        /// Passed to the skill button in Initialize, so each slot's button carries its own index.
        /// </summary>
        [SerializeField] private int indexUI;
        private bool isRunner;
        private RaceManager raceManager;
        
        public GameObject IconObject { get { return iconObject; } }
        public UIWidget FrontWidget { get { return frontWidget; } }
        public int IndexUI
        {
            get { return indexUI; }
            private set { indexUI = value; }
        }
        public bool IsRunner
        {
            get { return isRunner; }
            private set { isRunner = value; }
        }

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake(){
            // The helpers are built here so they exist before any Initialize call.
            icon = new MonsterIcon(iconObject);
            attributeType = new AttributeType(attributeTypeObject);
            attributeMacth = new AttributeMacth(attributeMacthObject);
            skill = new SkillUI(skillObject);

            // 交代不可表記設定
            notSwitchSprite.enabled = false;
            if(notSwitchCountParam != null){
                notSwitchCountParam.enabled = false;
            }
        }

        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        private void Start () {
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        private void Update () {
            // Update does nothing until Initialize has set both the monster and the race manager.
            if(monster != null && raceManager != null){
                switch(raceManager.Status){
                    case RaceManager.RaceStatus.Introduction:
                        if(maskSprite.enabled){
                            ChangeActiveMaskMode(false);
                        }
                        break;

                    case RaceManager.RaceStatus.MoveStartLine:
                    case RaceManager.RaceStatus.ReadyToRun:
                    case RaceManager.RaceStatus.RaceStart:
                        // Before the start, only the runner's slot is unmasked; waiting slots keep
                        // whatever mask they have.
                        if(isRunner){
                            if(maskSprite.enabled){
                                ChangeActiveMaskMode(false);
                            }
                        }
                        break;

                    case RaceManager.RaceStatus.Running:      
                        staminaGauge.SetStamina(monster.Stamina, monster.MaxStamina, monster.SpeedDownRate, true);
                        if(!isRunner){
                            // A waiting slot is marked as not switchable while the user's player
                            // cannot switch.
                            if(!raceManager.GetUserPlayer().IsSwitchable){
                                // The first such frame turns the mask on, and later frames fill
                                // the counter, so the count appears one frame after the mask.
                                if(!maskSprite.enabled){
                                    ChangeNotSwitchMode(true);
                                }else{
                                    if(notSwitchCountParam != null){
                                        notSwitchCountParam.enabled = true;
                                        SkillEffect skillEffect = raceManager.GetUserPlayer().Runner.skillEffect;
                                        // Shows the truncated blocked count plus one; for example,
                                        // 2.4 gives 3 and 0.5 gives 1.
                                        notSwitchCountParam.text = string.Format("{0:D}", (int)(skillEffect.SwitchBlockedCount / 1.0f )+1);
                                    }
                                }

                            }else{
                                if(maskSprite.enabled){
                                    ChangeNotSwitchMode(false);
                                }
                            }
                        }else{
                            if(maskSprite.enabled){
                                ChangeNotSwitchMode(false);
                            }
                        }
                        break;

                    default:
                        // In any other status the slot is masked, except once the race time is
                        // over.
                        if(!maskSprite.enabled && !raceManager.IsTimeOver){
                            ChangeActiveMaskMode(true);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Monsterの情報を元に反映
        /// </summary>
        /// <param name="monster">Monster参照</param>
        public void Initialize( Monster monster ){
            // The race manager is fetched here rather than in Awake, and its presence is one of
            // the two values that start Update.
            raceManager = RaceManager.Instance;
            this.monster = monster;
            MonsterMasterPacket master = this.monster.MonsterMasterPacket;
            icon.Init(master);
            attributeMacth.Init(master);
            staminaGauge.SetStamina(monster.Stamina, monster.MaxStamina, monster.SpeedDownRate, false);
            attributeType.Init(master);
            skill.Init(indexUI, this.monster.ActionSkill);
            // Every slot starts with the mask and no-switch marks cleared.
            ChangeNotSwitchMode(false);
            scrollMe.Init();
        }

        /// <summary>
        /// DragUI表示をランナー中用に変更
        /// </summary>
        public void ChangeRunnerMode(){
            icon.SetActive(false);
            skill.SetActive(true);
            staminaGauge.Hide();
            isRunner = true;
            sliderGuidPos.localPosition = runnerModePos.localPosition;
        }

        /// <summary>
        /// DragUI表示を待機中用に変更
        /// </summary>
        public void ChangeRefrainMode(){
            icon.SetActive(true);
            skill.SetActive(false);
            staminaGauge.Show();
            isRunner = false;
            sliderGuidPos.localPosition = refrainModePos.localPosition;
        }

        /// <summary>
        /// 属性相性表示の表示、非表示を切り替え
        /// </summary>
        public void ChangeAttributeMatchMode(bool isShow){
            if(isShow){
                attributeMacth.Show();
            }else{
                attributeMacth.Hide();
            }
        }

        /// <summary>
        /// 黒マスク表示の表示、非表示を切り替え
        /// </summary>
        public void ChangeActiveMaskMode(bool isShow){
            // Touches only the mask, so a no-switch sprite already shown stays on.
            if(isShow){
                maskSprite.enabled = true;
            }else{
                maskSprite.enabled = false;
            }
        }

        /// <summary>
        /// 交代不可能表示の表示、非表示を切り替え
        /// </summary>
        public void ChangeNotSwitchMode(bool isShow){
            if(isShow){
                maskSprite.enabled = true;
                notSwitchSprite.enabled = true;
            }else{
                maskSprite.enabled = false;
                notSwitchSprite.enabled = false;
                if(notSwitchCountParam != null){
                    notSwitchCountParam.enabled = false;
                }
            }
        }

        /// <summary>
        /// スタミナ回復エフェクト
        /// </summary>
        public void StaminaRecoveryEffect(){
            staminaGauge.SetStamina(monster.Stamina, monster.MaxStamina, monster.SpeedDownRate, false);
            // Recovers a share of the missing stamina; for example, max 100, stamina 40, rate 0.5
            // and RecoveryUp 1 give 30, raising stamina to 70.
            float recoverValue = (monster.MaxStamina - monster.Stamina) * raceManager.RaceDesign.staminaRecoveryRate * monster.skillEffect.RecoveryUp;
            monster.AddStamina(recoverValue);
            // The gauge was set to the old value first, so Recovery goes from the old stamina to
            // the new one.
            staminaGauge.Recovery(monster.Stamina);
        }

        /// <summary>
        /// Skillボタンの設定
        /// </summary>
        public void SkillSetActive(bool active){
            skill.SetActive(active);
        }

        #region PartClass
        private class MonsterIcon{
            private GameObject go;
            private MonsterIconUI iconUI;
            public MonsterIcon(GameObject obj){
                go = obj;
                iconUI = go.GetComponent<MonsterIconUI>();
            }

            /// <summary>
            /// IconUIの表示、非表示を切り替え
            /// </summary>
            public void SetActive(bool active){
                iconUI.SetActive(active);
            }

            /// <summary>
            /// IconUIのの設定
            /// </summary>
            public void Init(MonsterMasterPacket master){
                // Slots whose icon object lacks a MonsterIconUI skip setup.
                if(iconUI != null){
                    iconUI.Initialize(master);
                }
            }
        }

        private class AttributeMacth{
            private GameObject go;
            private MonsterAttributeMatchUI attributeMatchUI;
            public AttributeMacth(GameObject obj){
                go = obj;
                attributeMatchUI = go.GetComponent<MonsterAttributeMatchUI>();
            }

            public void Show(){
                go.SetActive(true);
            }

            public void Hide(){
                go.SetActive(false);
            }

            /// <summary>
            /// 属性相性の設定
            /// </summary>
            public void Init(MonsterMasterPacket master){
                // Match icons are shown only when the component exists.
                if(attributeMatchUI != null){
                    attributeMatchUI.Initialize(master);
                    Show();
                }
            }
        }

        private class AttributeType{
            private GameObject go;
            private UISprite iconSprite;

            public AttributeType(GameObject obj){
                go = obj;
                iconSprite = go.GetComponent<UISprite>();
            }

            public void Show(){
                go.SetActive(true);
            }

            public void Hide(){
                go.SetActive(false);
            }

            public void Init(MonsterMasterPacket master){
                AttributeTypeCode code = master.attributeTypeCode;
                // For example, attribute code 3 gives "unit_frame03".
                string frameName = DRAG_FRAME_SPRITE_NAME + ((int)code).ToString("00");
                iconSprite.spriteName = frameName;
            }
        }

        private class SkillUI{
            private GameObject go;
            private SkillButton button;
            private UISprite uisprite;
            private UIButton uibutton;

            public SkillUI(GameObject obj){
                go = obj;
                button = go.GetComponent<SkillButton>();
            }

            /// <summary>
            /// The slot index is set before the skill, so the button knows which slot it belongs
            /// to.
            /// </summary>
            public void Init(int indexUI, ActionSkill actionSkill){
                button.Init(indexUI);
                button.SetSkill(actionSkill);
            }

            public void SetActive(bool active){
                button.SetActive(active);
            }
        }
        #endregion

    }
}
