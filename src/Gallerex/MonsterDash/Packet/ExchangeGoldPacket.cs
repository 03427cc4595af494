using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
		ゴールド交換パケット
	 */
	public class ExchangeGoldPacket : RequestPacket
	{
		//交換するクリスタル(ポイント)
		public int crystalNum {get; set;}
	}
}
