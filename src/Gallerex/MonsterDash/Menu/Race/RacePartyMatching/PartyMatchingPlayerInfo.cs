/*
 * One player slot in the party list: for a valid player id it shows the background, the name and,
 * optionally, the first-match marker; otherwise it hides the background and marker and shows only
 * the given name.
 */
using UnityEngine;
using Gallerex.MonsterDash.Data;

namespace Gallerex.MonsterDash.Menu.Race.RacePartyMatching
{
    public class PartyMatchingPlayerInfo : MonoBehaviour
    {
        // 背景
        [SerializeField]
        private UISprite background = null;

        // プレイヤー名
        [SerializeField]
        private UILabel playerNameLabel = null;

        // プレイヤーID
        private int playerId = 0;

        /// <summary>
        /// Shown only when the slot holds a valid id and the caller reports a first meeting;
        /// otherwise it is hidden.
        /// </summary>
        [SerializeField]
        // 初対戦表示
        private UISprite firstMatchSprite = null;

        /// <summary>
        /// プレイヤー情報更新
        /// </summary>
        /// <param name="playerId"></param>
        /// <param name="playerName"></param>
        public void UpdatePlayerInfo(int playerId = -1, string playerName = "", bool isFirstMeeting = false)
        {
            // Turns off NGUI encoding so that a player name containing colour-code brackets is
            // shown as typed rather than interpreted.
            playerNameLabel.supportEncoding = false;

            // Called with no arguments, the method uses its defaults, -1 and an empty name; these
            // are what an empty slot receives from the matching screen.
            if (Validator.isValidId(playerId))
            {
                background.gameObject.SetActive(true);

                playerNameLabel.text = playerName;

                firstMatchSprite.gameObject.SetActive(isFirstMeeting);
            }
            else
            {
                playerNameLabel.text = playerName;

                firstMatchSprite.gameObject.SetActive(false);

                background.gameObject.SetActive(false);
            }
        }
    }
}
