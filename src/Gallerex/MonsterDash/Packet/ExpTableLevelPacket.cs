/*
 * Holds one experience table: its id from p0 and the list of experience values from l0, kept as
 * received with no post-load processing.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	public class ExpTableLevelPacket : ApiPacket
	{
		/// <summary>経験値テーブルマスターID</summary>
		[JsonProperty("p0")]
		public int expTableId { get; set; }

		/// <summary>経験値リスト</summary>
		[JsonProperty("l0")]
		public List<int> expList { get; set; }

		public override void OnDeserialized()
		{
		}
	}
}
