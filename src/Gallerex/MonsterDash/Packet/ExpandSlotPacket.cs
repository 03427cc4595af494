using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * 拡張パケット.
	 */
	public sealed class ExpandSlotPacket : RequestPacket
	{
		
	    //総us描く数．　ステータス側にも書いてある．類似のパケットとは違い，現在の合計数を送る．
	    //前回の拡張数＋１で送ればよい．
		public int totalSlot {get; set;}
	}
}
