using Gallerex.Sdk.Api;
using Gallerex.Sdk.Asset;
using Gallerex.MonsterDash.Codes;   // 「Gallerex.MonsterDash.Codes」の参照を追加

using Newtonsoft.Json;   // 「Newtonsoft.Json」の参照を追加
using Newtonsoft.Json.Converters;   // 「Newtonsoft.Json.Converters」の参照を追加

namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// One row of master key m12. screenId is a plain int rather than an enum, so any integer the
	/// server sends parses without error.
	/// </summary>
	public class PopUpMasterPacket : ApiPacket 
	{
		/// <summary>
		/// イベントID
		/// </summary>
		[JsonProperty("p0")]
		public int popUpId { get; set; }

		/// <summary>
		/// スクリーンコード
		/// </summary>
		[JsonProperty("p1")]
		public int screenId { get; set; }

		/// <summary>
		/// イベント設定モデルID
		/// </summary>
		[JsonProperty("p2")]
		public int modelId { get; set; }

		/// <summary>
		/// ポップアップタイトル
		/// </summary>
		[JsonProperty("p3")]
		public string title { get; set; }


		public override void OnDeserialized()
		{
		}
	}
}
