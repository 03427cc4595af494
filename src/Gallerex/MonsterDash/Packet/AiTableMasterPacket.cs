/*
 * Carries one AI table row: 48 weight properties from keys p2 to p49, plus an id and a
 * skill-effect code read by enum name. OnDeserialized calls initialize, which copies the weights
 * in declaration order into the flat weights array. Code holding a packet can then index weights
 * directly instead of naming each property. The array is only as current as the last initialize
 * call; assigning a weightNN_M property afterwards does not change it.
 */
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// The weight groups have uneven sizes. Groups 01, 02, 04 and 13 have five entries; 03 and 05
	/// to 08 have four; 11 and 12 have three; 09 and 10 have one each, for 48 in total.
	/// </summary>
	public class AiTableMasterPacket : ApiPacket
	{
		/// <summary>IA設定ID(ai_table_id)</summary>
		[JsonProperty("p0")]
		public int aiTableId { get; set; }
		/// <summary>スキル判定タイプ</summary>
		[JsonProperty("p1"), JsonConverter(typeof(StringEnumConverter))]
		public ActionSkillEffectTypeCode actionSkillEffectTypeCode { get; set; }
		/// <summary>排出判断重み付け1:1(weight01_1)</summary>
		[JsonProperty("p2")]
		public int weight01_1 { get; set; }
		/// <summary>排出判断重み付け1:2(weight01_2)</summary>
		[JsonProperty("p3")]
		public int weight01_2 { get; set; }
		/// <summary>排出判断重み付け1:3(weight01_3)</summary>
		[JsonProperty("p4")]
		public int weight01_3 { get; set; }
		/// <summary>排出判断重み付け1:4(weight01_4)</summary>
		[JsonProperty("p5")]
		public int weight01_4 { get; set; }
		/// <summary>排出判断重み付け1:5(weight01_5)</summary>
		[JsonProperty("p6")]
		public int weight01_5 { get; set; }
		/// <summary>排出判断重み付け2:1(weight02_1)</summary>
		[JsonProperty("p7")]
		public int weight02_1 { get; set; }
		/// <summary>排出判断重み付け2:2(weight02_2)</summary>
		[JsonProperty("p8")]
		public int weight02_2 { get; set; }
		/// <summary>排出判断重み付け2:3(weight02_3)</summary>
		[JsonProperty("p9")]
		public int weight02_3 { get; set; }
		/// <summary>排出判断重み付け2:4(weight02_4)</summary>
		[JsonProperty("p10")]
		public int weight02_4 { get; set; }
		/// <summary>排出判断重み付け2:5(weight02_5)</summary>
		[JsonProperty("p11")]
		public int weight02_5 { get; set; }
		/// <summary>排出判断重み付け3:1(weight03_1)</summary>
		[JsonProperty("p12")]
		public int weight03_1 { get; set; }
		/// <summary>排出判断重み付け3:2(weight03_2)</summary>
		[JsonProperty("p13")]
		public int weight03_2 { get; set; }
		/// <summary>排出判断重み付け3:3(weight03_3)</summary>
		[JsonProperty("p14")]
		public int weight03_3 { get; set; }
		/// <summary>排出判断重み付け3:4(weight03_4)</summary>
		[JsonProperty("p15")]
		public int weight03_4 { get; set; }
		/// <summary>排出判断重み付け4:1(weight04_1)</summary>
		[JsonProperty("p16")]
		public int weight04_1 { get; set; }
		/// <summary>排出判断重み付け4:2(weight04_2)</summary>
		[JsonProperty("p17")]
		public int weight04_2 { get; set; }
		/// <summary>排出判断重み付け4:3(weight04_3)</summary>
		[JsonProperty("p18")]
		public int weight04_3 { get; set; }
		/// <summary>排出判断重み付け4:4(weight04_4)</summary>
		[JsonProperty("p19")]
		public int weight04_4 { get; set; }
		/// <summary>排出判断重み付け4:5(weight04_5)</summary>
		[JsonProperty("p20")]
		public int weight04_5 { get; set; }
		/// <summary>排出判断重み付け5:1(weight05_1)</summary>
		[JsonProperty("p21")]
		public int weight05_1 { get; set; }
		/// <summary>排出判断重み付け5:2(weight05_2)</summary>
		[JsonProperty("p22")]
		public int weight05_2 { get; set; }
		/// <summary>排出判断重み付け5:3(weight05_3)</summary>
		[JsonProperty("p23")]
		public int weight05_3 { get; set; }
		/// <summary>排出判断重み付け5:4(weight05_4)</summary>
		[JsonProperty("p24")]
		public int weight05_4 { get; set; }
		/// <summary>排出判断重み付け6:1(weight06_1)</summary>
		[JsonProperty("p25")]
		public int weight06_1 { get; set; }
		/// <summary>排出判断重み付け6:2(weight06_2)</summary>
		[JsonProperty("p26")]
		public int weight06_2 { get; set; }
		/// <summary>排出判断重み付け6:3(weight06_3)</summary>
		[JsonProperty("p27")]
		public int weight06_3 { get; set; }
		/// <summary>排出判断重み付け6:4(weight06_4)</summary>
		[JsonProperty("p28")]
		public int weight06_4 { get; set; }
		/// <summary>排出判断重み付け7:1(weight07_1)</summary>
		[JsonProperty("p29")]
		public int weight07_1 { get; set; }
		/// <summary>排出判断重み付け7:2(weight07_2)</summary>
		[JsonProperty("p30")]
		public int weight07_2 { get; set; }
		/// <summary>排出判断重み付け7:3(weight07_3)</summary>
		[JsonProperty("p31")]
		public int weight07_3 { get; set; }
		/// <summary>排出判断重み付け7:4(weight07_4)</summary>
		[JsonProperty("p32")]
		public int weight07_4 { get; set; }
		/// <summary>排出判断重み付け8:1(weight08_1)</summary>
		[JsonProperty("p33")]
		public int weight08_1 { get; set; }
		/// <summary>排出判断重み付け8:2(weight08_2)</summary>
		[JsonProperty("p34")]
		public int weight08_2 { get; set; }
		/// <summary>排出判断重み付け8:3(weight08_3)</summary>
		[JsonProperty("p35")]
		public int weight08_3 { get; set; }
		/// <summary>排出判断重み付け8:4(weight08_4)</summary>
		[JsonProperty("p36")]
		public int weight08_4 { get; set; }
		/// <summary>排出判断重み付け9:1(weight09_1)</summary>
		[JsonProperty("p37")]
		public int weight09_1 { get; set; }
		/// <summary>排出判断重み付け10:1(weight10_1)</summary>
		[JsonProperty("p38")]
		public int weight10_1 { get; set; }
		/// <summary>排出判断重み付け11:1(weight11_1)</summary>
		[JsonProperty("p39")]
		public int weight11_1 { get; set; }
		/// <summary>排出判断重み付け11:2(weight11_2)</summary>
		[JsonProperty("p40")]
		public int weight11_2 { get; set; }
		/// <summary>排出判断重み付け11:3(weight11_3)</summary>
		[JsonProperty("p41")]
		public int weight11_3 { get; set; }
		/// <summary>排出判断重み付け12:1(weight12_1)</summary>
		[JsonProperty("p42")]
		public int weight12_1 { get; set; }
		/// <summary>排出判断重み付け12:2(weight12_2)</summary>
		[JsonProperty("p43")]
		public int weight12_2 { get; set; }
		/// <summary>排出判断重み付け12:3(weight12_3)</summary>
		[JsonProperty("p44")]
		public int weight12_3 { get; set; }
		/// <summary>排出判断重み付け13:1(weight13_1)</summary>
		[JsonProperty("p45")]
		public int weight13_1 { get; set; }
		/// <summary>排出判断重み付け13:2(weight13_2)</summary>
		[JsonProperty("p46")]
		public int weight13_2 { get; set; }
		/// <summary>排出判断重み付け13:3(weight13_3)</summary>
		[JsonProperty("p47")]
		public int weight13_3 { get; set; }
		/// <summary>排出判断重み付け13:4(weight13_4)</summary>
		[JsonProperty("p48")]
		public int weight13_4 { get; set; }
		/// <summary>排出判断重み付け13:5(weight13_5)</summary>
		[JsonProperty("p49")]
		public int weight13_5 { get; set; }

		/// <summary>
		/// Null until initialize has run. The private setter means only this class replaces the
		/// array, though callers can still change its elements. Indices run from 0 to 47 in the
		/// group order of the properties, so a group's first index is the sum of the earlier group
		/// sizes.
		/// </summary>
		public int[] weights { get; private set; }

		/// <summary>
		/// Builds a new array on each call, copying the current int values rather than linking to
		/// the properties. Example offsets: weight01_1 is index 0; weight03_1 is 10, after five
		/// from group 01 and five from 02; weight04_1 is 14; weight09_1 is 35; weight13_1 is 43;
		/// weight13_5 is 47.
		/// </summary>
		private void initialize()
		{
			// The order here is the index contract for weights. Adding, removing or reordering an
			// entry shifts every later index, so any code that reads weights by position must
			// change with it.
			weights = new int[]
			{
				weight01_1, weight01_2, weight01_3, weight01_4, weight01_5,
				weight02_1, weight02_2, weight02_3, weight02_4, weight02_5,
				weight03_1, weight03_2, weight03_3, weight03_4,
				weight04_1, weight04_2, weight04_3, weight04_4, weight04_5,
				weight05_1, weight05_2, weight05_3, weight05_4,
				weight06_1, weight06_2, weight06_3, weight06_4,
				weight07_1, weight07_2, weight07_3, weight07_4,
				weight08_1, weight08_2, weight08_3, weight08_4,
				weight09_1,
				weight10_1,
				weight11_1, weight11_2, weight11_3,
				weight12_1, weight12_2, weight12_3,
				weight13_1, weight13_2, weight13_3, weight13_4, weight13_5
			};
		}

		public override void OnDeserialized()
		{
			// initialize is reached only through this override. A packet that never passes through
			// OnDeserialized therefore has weights == null, even if its weight properties are set.
			initialize();
		}
	}
}
