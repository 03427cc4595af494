using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Key;

namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// レースモンスターパケット
	/// </summary>
	public class RaceMonsterPacket : ApiPacket
	{
		/// <summary>
		/// チームメンバーコード
		/// </summary>
		/// <value>The team member code.</value>
		[JsonConverter(typeof(StringEnumConverter))]
		public TeamMemberCode teamMemberCode { get; set; }
		/// <summary>
		/// モンスターユニークＩＤ
		/// </summary>
		/// <value>The muid.</value>
		public long muid { get; set; }
		/// <summary>
		/// モンスターＩＤ
		/// </summary>
		/// <value>The monster identifier.</value>
		public int monsterId { get; set; }

		/// <summary>
		/// Every backing field below holds its value XORed with CHUCK. XOR with the same key undoes
		/// itself, so each getter returns what its setter received.
		/// </summary>
		private static readonly int CHUCK = 709204904;

		private int _level;
		/// <summary>
		/// レベル
		/// </summary>
		/// <value>The level.</value>
		public int level { get { return _level ^ CHUCK; } set { _level = ( value ) ^ CHUCK; } }
		/// <summary>
		/// Float values are stored as thousandths, truncated toward zero: 1.2345 is kept as 1234
		/// and read back as 1.234. Any value whose thousandfold falls outside the int range cannot
		/// round-trip.
		/// </summary>
		private int _speedPowerUp;
		/// <summary>
		/// スピード能力強化値
		/// </summary>
		/// <value>The speed power up.</value>
		public float speedPowerUp { get { return ( _speedPowerUp ^ CHUCK ) / 1000f; } set { _speedPowerUp = (int) ( value * 1000f ) ^ CHUCK; } }
		private int _staminaPowerUp;
		/// <summary>
		/// スタミナ能力強化値
		/// </summary>
		/// <value>The stamina power up.</value>
		public float staminaPowerUp { get { return ( _staminaPowerUp ^ CHUCK ) / 1000f; } set { _staminaPowerUp = (int) ( value * 1000f ) ^ CHUCK; } }
		private int _actionSkillLevel;
		/// <summary>
		/// アクションスキルレベル
		/// </summary>
		/// <value>The action skill level.</value>
		public int actionSkillLevel { get { return _actionSkillLevel ^ CHUCK; } set { _actionSkillLevel = ( value ) ^ CHUCK; } }
		private int _dashLevel;
		/// <summary>
		/// ダッシュレベル
		/// </summary>
		/// <value>The dash level.</value>
		public int dashLevel { get { return _dashLevel ^ CHUCK; } set { _dashLevel = ( value ) ^ CHUCK; } }
		private int _stamina;
		/// <summary>
		/// 現在のスタミナ値
		/// </summary>
		/// <value>The stamina.</value>
		public float stamina { get { return ( _stamina ^ CHUCK ) / 1000f; } set { _stamina = (int) ( value * 1000f ) ^ CHUCK; } }
		private int _skillGauge;
		/// <summary>
		/// 現在のスキルゲージ値
		/// </summary>
		/// <value>The skill gauge.</value>
		public float skillGauge { get { return ( _skillGauge ^ CHUCK ) / 1000f; } set { _skillGauge = (int) ( value * 1000f ) ^ CHUCK; } }


		/// <summary>
		/// No post-processing is needed. JSON values go through the public setters, so they are
		/// masked as they are read.
		/// </summary>
		public override void OnDeserialized ()
		{
		}
	}
}
