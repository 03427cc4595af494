/*
 * Fills one row of the result time list with a round name and a formatted race time. In team play
 * it also shows the racing player's name, in the user's text colour when that row belongs to the
 * user.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    using Gallerex.MonsterDash.Codes;
    using Gallerex.MonsterDash.Common.Data;
    using Gallerex.MonsterDash.Packet;
    using Gallerex.Sdk.NguiEx;

    /// <summary>
    /// リザルトレースタイム.
    /// </summary>
    public class ResultRaceTime : MonoBehaviour 
    {
        #region SerializeField
        [SerializeField]
        private UILabel roundParam; // ラウンドラベル.
        [SerializeField]
        private UILabel timeParam; // タイムラベル.

        // 5v5の場合，プレイヤー名を表示する.
        [SerializeField]
        private UILabel nameParam; // 名前ラベル.
        #endregion
        #region Member
        private PlayTypeCode playType = PlayTypeCode.INVALID; // プレイモード.
        #endregion
        #region MonoBehaviour Functions
        /// <summary>
        /// 開始.
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// 更新.
        /// </summary>
        private void Update()
        {
        }
        #endregion
        #region UserFunctions
        /// <summary>
        /// リザルトレースタイム作成.
        /// </summary>
        /// <param name="playType">プレイモード.</param>
        /// <param name="roundName">ラウンド名.</param>
        /// <param name="raceResult">レース結果.</param>
        public void Initialize(PlayTypeCode playType, string roundName, RaceResultPacket raceResult)
        {
            RaceManager raceManager = RaceManager.Instance;

            roundParam.text = roundName;
            // The raw timeRecord is turned into display text by LapTime.ConverLapTime.
            timeParam.text = LapTime.ConverLapTime(raceResult.timeRecord);

            switch (playType)
            {
                // SinglePlay.
                case PlayTypeCode.SINGLE:
                    break;

                // TeamPlay.
                case PlayTypeCode.PARTY:
                    if (nameParam != null)
                    {
                        // The player is looked up by id in RaceManager.Players, so the result's
                        // player must be in that list. In single play the optional name label is
                        // left as it is.
                        nameParam.text = raceManager.Players.Find(val => val.PlayerId == raceResult.playerId).RaceTeamPacket.playerName;
                        // Only the user's own row changes colour; other rows keep the label's
                        // existing colour.
                        if (raceManager.GetUserPlayer().PlayerId == raceResult.playerId)
                        {
                            nameParam.color = RaceConstants.USER_TEXT_COLOR;
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
