/*
 * Drives one player's status panel during a race. Initialize binds a Player and sets up the panel:
 * text and frame colours (by team in party play, otherwise by lane), the name label, icon texture
 * loads for each party monster, and the reset of buff, rank and skill-ready state. After that,
 * Update polls the bound player every frame. It shows the rank sprite while the race is running,
 * toggles the skill-ready, finish and switch markers, and refreshes the runner icon once its
 * texture has loaded. It feeds the stamina gauge, and rotates the applied action-skill buff icons
 * every SKILL_BUFF_CHANGE_TIME seconds through SelectShowSkillBuff. Update does nothing until
 * Initialize has bound a player; PlaySkillFlash and PlaySkillDamage forward to the optional effect
 * component.
 */
using UnityEngine;
using Gallerex.Coffee.UI;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.View.Monster;

namespace Gallerex.MonsterDash.Race
{
    public class RacePlayerStatus : MonoBehaviour
    {
        [SerializeField]
        private UILabel playerName;

        [SerializeField]
        private UISprite outFrameSprite;

        [SerializeField]
        private MonsterIconUI monsterIcon;

        [SerializeField]
        private StaminaGauge staminaGauge;

        [SerializeField]
        private UISprite skillBuffSprite;

        [SerializeField]
        private GameObject skillReadyObject;

        [SerializeField]
        private GameObject playerCursorObject;

        [SerializeField]
        private GameObject finishObject;

        [SerializeField]
        private GameObject switchObject;

        [SerializeField]
        private GameObject forceSwitchObject;

        [SerializeField]
        private UISprite rankIconSprite;

        [SerializeField]
        private PlayerStatusSkillEffect skillEffect;

        /// <summary>
        /// Assigned in Initialize rather than Awake, so every path that reads it is gated on a
        /// bound player.
        /// </summary>
        private RaceManager raceManager;

        private GameObject[] rankTransform;

        private Player player;

        /// <summary>
        /// Seconds since the current buff icon was chosen. It is reset in Initialize and when
        /// SelectShowSkillBuff picks an action skill.
        /// </summary>
        private float skillBuffTime;

        /// <summary>
        /// Index into the runner's AppliedActionSkills of the buff whose icon is shown; it wraps
        /// back to 0 past the end of the list.
        /// </summary>
        private int skillBuffIndex;

        /// <summary>
        /// True while a buff icon is shown. Update uses it to choose between starting the rotation
        /// and advancing it.
        /// </summary>
        private bool isSkillBuff;

        private float updateRankStartTimer = RaceConstants.STATUS_RANK_UPDATE_START_TIME;

        private ResourceManager resMng;

        /// <summary>
        /// Indexed by player.Lane outside party play, so lanes must be 0 to 3; LANE_COLOR_FRAME is
        /// the matching frame colour at the same index.
        /// </summary>
        public static readonly UnityEngine.Color32[] LANE_COLOR_TEXT = new UnityEngine.Color32[]
        {
            new UnityEngine.Color32(234, 32, 27, 255),
            new UnityEngine.Color32(14, 117, 234, 255),
            new UnityEngine.Color32(54, 182, 10, 255),
            new UnityEngine.Color32(189, 153, 11, 255),
        };

        public static readonly UnityEngine.Color32[] LANE_COLOR_FRAME = new UnityEngine.Color32[]
        {
            new UnityEngine.Color32(252, 45, 79, 255),
            new UnityEngine.Color32(14, 164, 252, 255),
            new UnityEngine.Color32(94, 244, 42, 255),
            new UnityEngine.Color32(244, 223, 42, 255),
        };

        /// <summary>
        /// Indexed by RaceConstants.PARTY_USER_TEAM or PARTY_ENEMY_TEAM; PARTY_COLOR_FRAME holds
        /// the matching frame colours.
        /// </summary>
        public static readonly UnityEngine.Color32[] PARTY_COLOR_TEXT = new UnityEngine.Color32[]
        {
            new UnityEngine.Color32(14, 117, 234, 255),
            new UnityEngine.Color32(234, 32, 27, 255),
        };

        public static readonly UnityEngine.Color32[] PARTY_COLOR_FRAME = new UnityEngine.Color32[]
        {
            new UnityEngine.Color32(14, 164, 252, 255),
            new UnityEngine.Color32(252, 45, 79, 255),
        };

        /// <summary>
        /// How long each buff icon stays before Update advances to the next applied skill.
        /// </summary>
        private static readonly float SKILL_BUFF_CHANGE_TIME = 0.5f;

        /// <summary>
        /// Joined with a three-digit number to form a sprite name; for example, effect type code 7
        /// gives "player_buff007".
        /// </summary>
        private static readonly string SKILL_BUFF_PREFIX = "player_buff";

        private static readonly string CP_BUFF_PREFIX = "player_buffcp";

        /// <summary>
        /// One icon texture name per party slot, filled by Initialize from player.Monsters and read
        /// in Update through player.runnerIndex; unused slots hold an empty string.
        /// </summary>
        private string[] monsterTexureNameArray = new string[RaceConstants.MAX_PARTY_MEMBER_NUM];

        /// <summary>
        /// MuId of the runner seen on the previous Update. Initialize resets it to -1, so the first
        /// frame after binding normally takes the runner-changed stamina path.
        /// </summary>
        private long muid = -1;

        private void Awake()
        {
            this.resMng = Singleton<ResourceManager>.Instance;
        }

        void Start()
        {
        }

        private void Update()
        {
            if (this.player != null)
            {
                Monster r = this.player.Runner;
                // The rank sprite stays hidden from Initialize until the race reaches Running.
                // Rank is zero-based: Rank 0 gives "re_ranking01", Rank 3 gives "re_ranking04".
                if (raceManager.Status == RaceManager.RaceStatus.Running)
                {
                    if (!this.rankIconSprite.enabled)
                    {
                        this.rankIconSprite.enabled = true;
                    }
                    this.rankIconSprite.spriteName = "re_ranking" + (this.player.Rank + 1).ToString("D2");
                }

                // SetActive is only called when the state actually changes, so the ready marker is
                // not re-activated every frame.
                if (r.ActionSkill.IsCoolDownFinished)
                {
                    if (!this.skillReadyObject.activeSelf)
                    {
                        this.skillReadyObject.SetActive(true);
                    }
                }
                else
                {
                    if (this.skillReadyObject.activeSelf)
                    {
                        this.skillReadyObject.SetActive(false);
                    }
                }

                switch (this.player.Status)
                {
                    // Breaking shows the forced or the normal switch marker without hiding the
                    // others; only the default branch clears all three markers.
                    case Player.PlayerStatus.RunningFinish:
                    case Player.PlayerStatus.Finished:
                        if (!this.finishObject.activeSelf)
                        {
                            this.finishObject.SetActive(true);
                        }
                        break;
                    case Player.PlayerStatus.Breaking:
                        if (this.player.IsForced)
                        {
                            if (!this.forceSwitchObject.activeSelf)
                            {
                                this.forceSwitchObject.SetActive(true);
                            }
                        }
                        else
                        {
                            if (!this.switchObject.activeSelf)
                            {
                                this.switchObject.SetActive(true);

                            }
                        }
                        break;
                    default:
                        if (this.finishObject.activeSelf)
                        {
                            this.finishObject.SetActive(false);
                        }

                        if (this.switchObject.activeSelf)
                        {
                            this.switchObject.SetActive(false);
                        }

                        if (this.forceSwitchObject.activeSelf)
                        {
                            this.forceSwitchObject.SetActive(false);
                        }
                        break;
                }

                var appliedActionSkills = r.skillEffect.AppliedActionSkills;
                // When no icon is showing and at least one skill is applied, the scan restarts
                // from index 0.
                if (!this.isSkillBuff)
                {
                    if (appliedActionSkills.Count > 0)
                    {
                        this.skillBuffIndex = 0;
                        this.SelectShowSkillBuff();
                    }
                }
                else if (this.isSkillBuff)
                {
                    this.skillBuffTime += UnityEngine.Time.deltaTime;
                    // Once the interval passes, the rotation moves to the next entry. For example,
                    // with 3 applied skills and index 2, the index becomes 3 and wraps to 0 before
                    // SelectShowSkillBuff is called.
                    if (this.skillBuffTime >= SKILL_BUFF_CHANGE_TIME)
                    {
                        if (appliedActionSkills.Count > 0)
                        {
                            this.skillBuffIndex++;
                            if (this.skillBuffIndex >= appliedActionSkills.Count)
                            {
                                this.skillBuffIndex = 0;
                            }
                            this.SelectShowSkillBuff();
                        }
                        else
                        {
                            // The applied list has emptied, so the rotation stops and the icon is
                            // hidden.
                            this.isSkillBuff = false;
                            this.SetSkillBuff(null);
                        }
                    }
                }

                // The icon is re-initialised every frame once the current runner's texture has
                // finished loading; the texture name is looked up by the runner's party slot.
                string textureName = this.monsterTexureNameArray[this.player.runnerIndex];
                if (resMng.GetLoadState(textureName) == ResourceManager.LoadState.END)
                {
                    this.monsterIcon.Initialize(r.MonsterMasterPacket);
                }

                // Stamina is passed with false when the runner has changed since the last frame,
                // and with true while the same runner continues.
                if (this.muid != r.MuId)
                {
                    this.staminaGauge.SetStamina(r.Stamina, r.MaxStamina, r.SpeedDownRate, false);
                }
                else
                {
                    this.staminaGauge.SetStamina(r.Stamina, r.MaxStamina, r.SpeedDownRate, true);
                }
                this.muid = r.MuId;
            }
        }

        public void Initialize(Player player)
        {
            this.raceManager = RaceManager.Instance;

            this.player = player;
            // The panel of the user's own player, identified by lane, shows the cursor and hides
            // the stamina gauge; every other panel shows the gauge.
            if (player.Lane == raceManager.GetUserPlayer().Lane)
            {
                playerCursorObject.SetActive(true);
                this.staminaGauge.gameObject.SetActive(false);
            }
            else
            {
                playerCursorObject.SetActive(false);
                this.staminaGauge.gameObject.SetActive(true);
            }

            // Reset so the first Update after rebinding treats the runner as changed.
            muid = -1;

            // In party play, colour depends on whether the player shares the user's RaceGroupCode;
            // otherwise it comes from the lane tables.
            if (raceManager.IsPartyPlay)
            {
                if (player.RaceGroupCode == raceManager.GetUserPlayer().RaceGroupCode)
                {
                    playerName.color = PARTY_COLOR_TEXT[RaceConstants.PARTY_USER_TEAM];
                    outFrameSprite.color = PARTY_COLOR_FRAME[RaceConstants.PARTY_USER_TEAM];
                }
                else
                {
                    playerName.color = PARTY_COLOR_TEXT[RaceConstants.PARTY_ENEMY_TEAM];
                    outFrameSprite.color = PARTY_COLOR_FRAME[RaceConstants.PARTY_ENEMY_TEAM];
                }
            }
            else
            {
                playerName.color = LANE_COLOR_TEXT[player.Lane];
                outFrameSprite.color = LANE_COLOR_FRAME[player.Lane];
            }

            // With NGUI encoding off, the name is shown literally, and markup sequences in it are
            // not interpreted.
            playerName.supportEncoding = false;
            playerName.text = player.RaceTeamPacket.playerName;

            // Every slot is cleared first so names from a previous binding are not reused for
            // slots this player does not fill.
            for (int i = 0; i < this.monsterTexureNameArray.Length; ++i)
            {
                this.monsterTexureNameArray[i] = string.Empty;
            }

            // player.Monsters.Count must not exceed MAX_PARTY_MEMBER_NUM. Each name is "mi" plus
            // the model id padded to five digits (model 123 gives "mi00123"), and a load is only
            // requested when the texture has not already reached END.
            for (int i = 0; i < player.Monsters.Count; ++i)
            {
                int baseMonsterModelId = player.Monsters[i].MonsterMasterPacket.modelId;
                this.monsterTexureNameArray[i] = string.Format("mi{0}", baseMonsterModelId.ToString("00000"));
                if (this.resMng.GetLoadState(this.monsterTexureNameArray[i]) == ResourceManager.LoadState.END)
                {
                    continue;
                }

                this.resMng.LoadTexture(string.Empty, this.monsterTexureNameArray[i], "Icon");
            }

            // Buff rotation is cleared, the skill-ready marker hidden and the rank sprite disabled
            // until Update sees the race running.
            this.skillBuffTime = 0f;
            this.skillBuffIndex = 0;
            this.isSkillBuff = false;
            this.SetSkillBuff(null);
            this.skillReadyObject.SetActive(false);
            this.rankIconSprite.enabled = false;
        }

        /// <summary>
        /// A null name hides the buff sprite; any other name enables it and shows that sprite.
        /// </summary>
        private void SetSkillBuff(string spriteName)
        {
            if (spriteName != null)
            {
                this.skillBuffSprite.enabled = true;
                this.skillBuffSprite.spriteName = spriteName;
            }
            else
            {
                this.skillBuffSprite.enabled = false;
            }
        }

        /// <summary>
        /// An out-of-range index is clamped to 0. A star state overrides everything with a fixed
        /// "player_buffcp002" icon; that path keeps the index and does not reset skillBuffTime.
        /// Otherwise the method scans forward from the index, wrapping around, for the first skill
        /// with a positive effectDuration or statusBuffIcon set.
        /// </summary>
        private void SelectShowSkillBuff()
        {
            Monster r = this.player.Runner;
            var appliedActionSkills = r.skillEffect.AppliedActionSkills;
            int actionSkillNum = this.skillBuffIndex;
            if (actionSkillNum >= appliedActionSkills.Count)
            {
                actionSkillNum = 0;
                this.skillBuffIndex = 0;
            }

            if (r.skillEffect.IsStar)
            {
                this.isSkillBuff = true;
                int no = 2;
                string buffName = RacePlayerStatus.CP_BUFF_PREFIX + no.ToString("000");
                this.SetSkillBuff(buffName);
                return;
            }

            if (appliedActionSkills.Count > 0)
            {
                while (true)
                {
                    if (appliedActionSkills.Count > 0)
                    {
                        ActionSkillMasterPacket p = appliedActionSkills[actionSkillNum].Packet;
                        if (p.effectDuration > 0 || p.statusBuffIcon)
                        {
                            // The chosen index is stored and the timer restarted, so the icon
                            // holds for the full interval.
                            this.skillBuffIndex = actionSkillNum;
                            this.isSkillBuff = true;
                            this.skillBuffTime = 0f;
                            // The sprite name comes from the skill's effect type code; for
                            // example, code 12 gives "player_buff012".
                            int no = (int)appliedActionSkills[this.skillBuffIndex].Packet.actionSkillEffectTypeCode;
                            string buffName = RacePlayerStatus.SKILL_BUFF_PREFIX + no.ToString("000");
                            this.SetSkillBuff(buffName);
                            break;
                        }
                        else
                        {
                            actionSkillNum++;

                            if (actionSkillNum >= appliedActionSkills.Count)
                            {
                                actionSkillNum = 0;
                            }

                            // A full circle with no qualifying skill hides the icon. For example,
                            // with 3 skills starting at 1, the scan checks 1, 2 and 0, then stops
                            // on returning to 1.
                            if (actionSkillNum == this.skillBuffIndex)
                            {
                                this.isSkillBuff = false;
                                this.SetSkillBuff(null);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // No applied skills: the rotation ends and the icon is hidden.
                this.isSkillBuff = false;
                this.SetSkillBuff(null);
            }
        }

        public void PlaySkillFlash()
        {
            // skillEffect may be unassigned, in which case both play methods do nothing.
            if (this.skillEffect != null)
            {
                this.skillEffect.PlayFlash();
            }
        }

        public void PlaySkillDamage()
        {
            if (this.skillEffect != null)
            {
                this.skillEffect.PlayDamage();
            }
        }
    }
}
