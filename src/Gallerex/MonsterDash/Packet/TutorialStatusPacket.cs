using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// サーバにリクエストするデータのエンティティクラス
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class TutorialStatusPacket
        : Sdk.Api.RequestPacket
    {

        /// <summary>
        /// チュートリアル終了時のステータスコード
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TutorialStatusCode tutorialStatusCode { get; set; }

    }
}
