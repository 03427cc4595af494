namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// サーバにリクエストするデータのエンティティクラス
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class ValidatePacket
        : Sdk.Api.RequestPacket
    {

        /// <summary>
        /// Sent to the server under the JSON key word; renaming it changes the key.
        /// </summary>
        public string word { get; set; }

    }
}
