/*
 * Base for command packets. It serializes the given object with JsonConvert and no extra settings,
 * the same way MonsterDashAnnouncePacket does.
 */
using Gallerex.Sdk.Net;
using Newtonsoft.Json;

using UnityEngine;

namespace Gallerex.MonsterDash.Race{
    public class MonsterDashCommandPacket : CommandPacket{
        public MonsterDashCommandPacket(){
        //no code
        }
        public override string SerializeObject(object obj){
            string content = JsonConvert.SerializeObject(obj);
            return content;
        }
    }
}
