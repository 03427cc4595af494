using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// モンスター進化情報
	/// </summary>
	public class MonsterEvolutionEntity  {

		/// <summary>
		/// 分岐ID
		/// </summary>
		[JsonProperty("p0")]
		public int branchId { get; set; }

		/// <summary>
		/// 進化先モンスターID
		/// </summary>
		[JsonProperty("p1")]
		public int evolutionMonsterId { get; set; }

		/// <summary>
		/// モンスター進化素材情報一覧
		/// </summary>
		[JsonProperty("l0")]
		public List<MonsterEvolutionMaterialEntity> monsterEvolutionMaterialEntityList { get; set; }

        /// <summary>
        /// 進化に必要ゴールド数
        /// </summary>
        [JsonProperty("p2")]
        public int gold { get; set; }
	}
}
