using System;

namespace Gallerex.Sdk.Api
{
    /// <summary>
    /// APIレスポンスパケット
    /// </summary>
    public abstract class ApiPacket
    {
        /// <summary>
        /// セッションが新規で生成されたか？
        /// </summary>
        public bool isNewSession { get; set; }

        /// <summary>
        /// セッションID
        /// </summary>
        public string sessionId { set; get; }

        /// <summary>
        /// トークン
        /// </summary>
        public string token { set; get; }

        /// <summary>
        /// 生成時刻
        /// </summary>
        public DateTime responseDate { set; get; }

        /// <summary>
        /// 初期化後に呼ばれ、パケットに変更を加えたいときはこちら
        /// </summary>
        public abstract void OnDeserialized();
    }

    /// <summary>
    /// エラーレスポンスパケット
    /// </summary>
    public class ErrorPacket : ApiPacket
    {
        #region レスポンスパラメータ1

        /// <summary>
        /// エラーコード
        /// </summary>
        public int errorCode { set; get; }

        /// <summary>
        /// エラーレベル
        /// </summary>
        public int errorLevel { set; get; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string message { set; get; }

        #endregion

        /// <summary>
        /// Left empty on purpose. ErrorPacket is not sealed, so a subclass can override this to
        /// adjust its fields after deserialization; the base error fields stay as received.
        /// </summary>
        public override void OnDeserialized()
        {
            // 何もしない
        }
    }

    /// <summary>
    /// メンテナンスレスポンスパケット
    /// </summary>
    public sealed class MaintenancePacket : ApiPacket
    {
        #region レスポンスパラメータ1

        /// <summary>
        /// 開始時刻
        /// </summary>
        public DateTime startDate { set; get; }

        /// <summary>
        /// 終了時刻
        /// </summary>
        public DateTime endDate { set; get; }

        /// <summary>
        /// 固定された終了時刻であるか
        /// </summary>
        public bool isEndDateFixed { set; get; }

        /// <summary>
        /// メッセージタイトル
        /// </summary>
        public string title { set; get; }

        /// <summary>
        /// メッセージ内容
        /// </summary>
        public string message { set; get; }

        #endregion

        /// <summary>
        /// Required by the abstract base. startDate, endDate and the other fields are kept exactly
        /// as deserialized, with no conversion or checks here. The class is sealed, so this is the
        /// final version of the hook.
        /// </summary>
        public override void OnDeserialized()
        {
            // 何もしない
        }
    }

    /// <summary>
    /// 直近に受け取ったレスポンスパケット
    /// </summary>
    public sealed class RawPacket
    {
        /// <summary>
        /// レスポンスの種類
        /// </summary>
        public ApiPacketKind kind { set; get; }

        /// <summary>
        /// レスポンスのBody部分
        /// </summary>
        public string body { set; get; }
    }
}
