/*
 * Describes one banner entry and the screen it leads to: a transition code plus the stage ID,
 * gacha ID, or URL and title that belong to that target. The transition code is read and written
 * as its enum member name through StringEnumConverter rather than as a number, so renaming a
 * member changes the wire value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * バナーアイテムパケット
	 */
    public sealed class BannerItemPacket: ApiPacket
    {
		/*
		 * バナーID
		 */
        public int bannerId { get; set; }

		/*
		 * モデルID
		 */
		public int modelId { get; set; }

		/*
		 * 画面遷移先コード
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public TransViewCode transViewCode { get; set; }

		/*
		 * レース開始画面への画面遷移時のステージID
		 */
		public int transViewStageId { get; set; }

		/*
		 * ガチャ開始画面への画面遷移時のガチャID
		 */
		public int transViewGachaId { get; set; }

		/*
		 * URL画面への画面遷移時の画面URL
		 */
		public string transViewUrl { get; set; }

		/*
		 * URL画面への画面遷移時の画面タイトル
		 */
		public string transViewTitle { get; set; }

		public override void OnDeserialized(){}

    }
}
