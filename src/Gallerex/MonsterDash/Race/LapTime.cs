using UnityEngine;
using Gallerex.MonsterDash.Race;
using System;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// ラップタイム表示制御
    /// </summary>
    public class LapTime : MonoBehaviour {
        [SerializeField] private UILabel lapTimeParam;        /**< ラップタイム */    
        /// <summary>
        /// Holds the time latched by StopMeasure. It stays 0 until the first stop, and ResetMeasure
        /// leaves it unchanged.
        /// </summary>
        private float lapTime;
        private bool isStart;                           /**< 計測中フラグ */
        private Player player;                          /**< ユーザの情報 */
        private RaceManager raceManager;         /**< レース管理 */

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake(){
            isStart = false;
        }

        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        private void Start () {
            raceManager = RaceManager.Instance;
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        private void Update () {
            if(isStart){
                // Refreshed every frame only while measuring. The value comes from RaceManager,
                // not from this class.
                lapTimeParam.text = ConverLapTime(raceManager.RaceUiRaceLapTime);
            }
        }

        /// <summary>
        /// 秒時間を文字列に変換します
        /// </summary>
        /// <param name="totalSeconds">秒</param>
        /// <returns>時間を表す文字列[00:00:00]</returns>
        public static string ConverLapTime(float totalSeconds){
            // Worked example: 125.5 gives 125 whole seconds, 2 minutes, 5 seconds and 50
            // centiseconds, shown as "02:05:50".
            int seconds = (int)Math.Truncate((double)totalSeconds);
            int minute = seconds / 60;
            // This leaves 0–59 seconds, and with minute 0 the value is already below 60. Minutes
            // are not capped, so 100 minutes prints three digits.
            if (minute > 0) seconds %= minute * 60;
            int centiseconds = (int)Math.Truncate((totalSeconds % 1.0f)*100.0f);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", minute, seconds, centiseconds);
        }

        /// <summary>
        /// ラップタイム計測を開始します
        /// </summary>
        public void StartMeasure(){
            isStart = true;
        }

        /// <summary>
        /// ラップタイム計測を停止します
        /// </summary>
        public void StopMeasure(){
            // A second StopMeasure keeps the time latched by the first.
            if(isStart){
                isStart = false;
                lapTime = raceManager.RaceUiRaceLapTime;
                lapTimeParam.text = ConverLapTime(lapTime);
            }
        }

        /// <summary>
        /// ラップタイム計測を0秒にリセットします
        /// </summary>
        public void ResetMeasure(){
            // Only the label is reset; GetLapTime still returns the last stopped time.
            lapTimeParam.text = ConverLapTime(0.0f);
        }

        /// <summary>
        /// ラップタイムを取得します
        /// </summary>
        /// <returns>時間を表す文字列[00:00:00]</returns>
        public string GetLapTime(){
            return ConverLapTime(lapTime);
        }
    }
}
