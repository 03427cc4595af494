/*
 * Shows a bound player's current speed, monster name and stamina gauge. SetRunnerObject binds the
 * player and resets the stamina-down sprite and label colour; Update does nothing before that.
 * Every frame Update splits the running speed into integer and two-digit fraction labels and
 * colours them for low stamina, top speed or normal. It feeds the stamina gauge while the player
 * is moving to the start line or running.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// ランクとスピードを表示する
    /// </summary>
    public class RankSpeedArea : MonoBehaviour
    {
        [SerializeField]
        private UILabel dotParam;

        [SerializeField]
        private UILabel speedParam1;

        [SerializeField]
        private UILabel speedParam2;

        [SerializeField]
        private UILabel monsterNameParam;

        [SerializeField]
        private UISprite StaminaDownSprite;

        [SerializeField]
        private StaminaGauge staminaGauge;

        private Player player;

        private int lastRank;

        /// <summary>
        /// MuId of the runner seen on the previous frame; it starts at -1 so the first gauge update
        /// takes the runner-changed path.
        /// </summary>
        private long muid = -1;

        private void Awake()
        {
        }

        private void Start()
        {

        }

        private void Update()
        {
            if (player != null)
            {
                UnityEngine.Color32 speedColor = RaceConstants.SPEED_NORMAL_COLOR;

                if (player.Status == Player.PlayerStatus.Running)
                {
                    float speed = player.Runner.Speed;
                    // The speed is split into whole and fractional parts; for example, 12.5 gives
                    // "50" in speedParam1 and "12" in speedParam2.
                    speedParam1.text = string.Format("{0:D2}", (int)((speed - (int)speed) * 100));
                    speedParam2.text = string.Empty + Mathf.FloorToInt(speed);

                    // Low stamina takes priority over top speed when choosing the colour and the
                    // stamina-down sprite.
                    if (player.Runner.CheckLowStamina())
                    {
                        speedColor = RaceConstants.SPEED_STAMINA_DOWN_COLOR;
                        this.StaminaDownSprite.enabled = true;
                    }
                    else if (player.Runner.Speed >= player.Runner.NowMaxSpeed)
                    {
                        speedColor = RaceConstants.SPEED_MAX_COLOR;
                        this.StaminaDownSprite.enabled = false;
                        // At or above the current maximum speed, the fraction digits are replaced
                        // each frame by a random value from 00 to 99.
                        speedParam1.text = string.Format("{0:D2}", UnityEngine.Random.Range(0, 100));
                    }
                    else
                    {
                        this.StaminaDownSprite.enabled = false;
                    }
                }
                else
                {
                    // Outside Running both labels show "00" in the normal colour; the stamina-down
                    // sprite keeps its last state.
                    speedParam1.text = "00";
                    speedParam2.text = "00";
                }
                this.SetSpeedLabelColor(speedColor);

                monsterNameParam.text = player.Runner.MonsterMasterPacket.monsterName;

                switch (player.Status)
                {
                    case Player.PlayerStatus.MoveStartLine:
                    case Player.PlayerStatus.Running:
                        // Stamina is passed with false when the runner has changed since the last
                        // frame, and with true while the same runner continues; other statuses
                        // leave the gauge as it is.
                        if (this.muid != player.Runner.MuId)
                        {
                            this.staminaGauge.SetStamina(player.Runner.Stamina, player.Runner.MaxStamina, player.Runner.SpeedDownRate, false);
                        }
                        else
                        {
                            this.staminaGauge.SetStamina(player.Runner.Stamina, player.Runner.MaxStamina, player.Runner.SpeedDownRate, true);
                        }
                        this.muid = player.Runner.MuId;
                        break;

                    default:
                        break;
                }
            }
        }

        public void SetRunnerObject(Player r)
        {
            this.player = r;
            lastRank = player.Rank;
            this.StaminaDownSprite.enabled = false;
            this.SetSpeedLabelColor(RaceConstants.SPEED_NORMAL_COLOR);
        }

        private void SetSpeedLabelColor(UnityEngine.Color color)
        {
            this.dotParam.color = color;
            this.speedParam1.color = color;
            this.speedParam2.color = color;
        }

        public void StaminaRecoveryEffect()
        {
            // Requires SetRunnerObject to have bound a player first; the gauge recovers to the
            // runner's current stamina.
            staminaGauge.Recovery(player.Runner.Stamina);
        }
    }
}
