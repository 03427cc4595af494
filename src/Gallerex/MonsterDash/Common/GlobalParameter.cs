using UnityEngine;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Codes;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Common
{
    /// <summary>
    /// ゲームシーン中はずっと保たれるシングルトンパターンのクラス
    /// </summary>
    public class GlobalParameter : Singleton<GlobalParameter>
    {


        /// <summary>
        /// チュートリアルかどうか
        /// </summary>
        public bool isTutorial = false;

        /// <summary>
        /// 強制アプリ終了かどうか
        /// </summary>
        public bool isCrack = false;
        
        /// <summary>
        /// エラーパケット
        /// </summary>
        public ErrorPacket ErrorPacket;

        /// <summary>
        /// メンテナンスパケット
        /// </summary>
        public MaintenancePacket MaintenancePacket;

        /// <summary>
        /// 選択中のミッションタブ
        /// </summary>
        public MissionTypeCode currentMissionTab = MissionTypeCode.DAILY;

        /// <summary>
        /// レースサスペンドかどうか
        /// </summary>
        public bool isRaceSuspend = false;

        /// <summary>
        /// 記録更新しているか
        /// </summary>
        public bool isUpdateRecord;
        
        #region Unityオーバライド関数

        /// <summary>
        /// 初期化
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// Start and Update do nothing, so these fields change only when other code assigns them;
        /// isUpdateRecord starts false and ErrorPacket and MaintenancePacket start null until
        /// something sets them.
        /// </summary>
        private void Update()
        {
        }

        #endregion


    }
}
