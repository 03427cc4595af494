/*
 * Response packet that wraps the assets version data; it needs no work after deserialization.
 */
using UnityEngine;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.AssetsVersion;

namespace Gallerex.MonsterDash.Packet
{
    public class AssetBundlePacket : ApiPacket
    {
        public AssetBundlePacket()
        {

        }

        public AssetsVersionPacket assetsVersionPacket { get; set; }

        public override void OnDeserialized()
        {
        }
    }
}
