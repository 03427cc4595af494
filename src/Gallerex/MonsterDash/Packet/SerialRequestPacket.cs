/*
 * Internal request carrying only a serial code to exchange.
 */
using Gallerex.Sdk.Api;


namespace Gallerex.MonsterDash.Packet
{
	/*
		リクエストパケット(template)
	 */
	internal class SerialRequestPacket : RequestPacket
	{
		public string serialCodeId {get; set;}
	}
}
