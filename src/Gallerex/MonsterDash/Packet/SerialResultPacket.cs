/*
 * Serial code exchange result: a list of mail packets, each given the hook; the list must be
 * present.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
	/*
		シリアルコード交換結果
	 */
	public class SerialResultPacket : ApiPacket
	{
		// メールパケットリスト
		public List<MailPacket> mailPacketList {get; set;}

		public override void OnDeserialized()
		{
			mailPacketList.ForEach( delegate( MailPacket mailPacket ){
				mailPacket.OnDeserialized();
			} );
		}
	}
}
