/*
 * Base for the message packets alongside it; it overrides SerializeObject to turn any object into
 * a Json.NET JSON string.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Race
{
	public abstract class MonsterDashMessagePacket : MessagePacket
	{

		public MonsterDashMessagePacket()
		{
			
		}

		/**
		 * シリアライズ
		 */
		override public string SerializeObject (System.Object obj)
		{
			string jsonStr = JsonConvert.SerializeObject(obj);
			return jsonStr;
		}

	}

}
