using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * データセーブ要求パケット
	 */
	public class DataSavePacket : RequestPacket
	{
		/*
		 * プレイヤーID
		 */
		public int playerId { get; set;}

		/*
		 * セーブデータ
		 */
		public string saveData { get; set;}

		/*
		 * モデルデータ
		 */
		public string modelData { get; set;}
	}
}
