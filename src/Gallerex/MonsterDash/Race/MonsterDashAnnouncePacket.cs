/*
 * Base for every announcement here. It overrides the SDK's SerializeObject so packets are turned
 * into JSON by Json.NET.
 */
using UnityEngine;
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Race{
    public class MonsterDashAnnouncePacket : AnnouncePacket{
        public MonsterDashAnnouncePacket(){
        //no code
        }
        public override string SerializeObject(object obj){
            // Serializes the argument passed in, which need not be this instance, with no extra
            // settings.
            string content = JsonConvert.SerializeObject(obj);
            return content;
        }
    }
}
