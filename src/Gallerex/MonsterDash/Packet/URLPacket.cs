namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// サーバにリクエストするデータのエンティティクラス
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public sealed class UrlPacket
        : Sdk.Api.ApiPacket
    {
        /// <summary>
        /// お知らせURL
        /// </summary>
        public string noticeUrl { get; set; }

        /// <summary>
        /// 利用規約URL
        /// </summary>
        public string tosUrl { get; set; }

        /// <summary>
        /// プライバシーポリシーURL
        /// </summary>
        public string psaUrl { get; set; }

        /// <summary>
        /// 特定商取引法に基づく届出のURL
        /// </summary>
        public string sctUrl { get; set; }

        /// <summary>
        /// プライバシーポリシー
        /// </summary>
        public string privacyPolicyUrl { get; set; }

        /// <summary>
        /// クレジットURL
        /// </summary>
        public string creditUrl { get; set; }

        /// <summary>
        /// 著作権URL
        /// </summary>
        public string copyRightUrl { get; set; }

        /// <summary>
        /// 友達サポートURL
        /// </summary>
        public string supportUrl { get; set; }

        /// <summary>
        /// ヘルプURL
        /// </summary>
        public string helpUrl { get; set; }
        
        /// <summary>
        /// アプリレビューURL
        /// </summary>
        public string reviewUrl { get; set; }

        /// <summary>
        /// 公式サイトURL
        /// </summary>
        public string officialSiteUrl { get; set; }

        /// <summary>
        /// 公式Twitter
        /// </summary>
        public string officialTwitterUrl { get; set; }

        /// <summary>
        /// 招待URL
        /// </summary>
        public string inviteUrl { get; set; }

        /// <summary>
        /// 外部BrowserのランキングURL
        /// </summary>
        public string rankUrl { get; set; }

        /// <summary>
        /// タイムアタックランキングURl
        /// </summary>
        public string timeAttackRankingUrl { get; set; }


        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public override void OnDeserialized()
        {
        }
    }
}
