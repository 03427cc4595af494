// Stand-in for the game server: the asset list and its blank packages.
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class AssetBundleApi
    {
        /// <summary>
        /// assetbundle?cmd=list -> AssetBundlePacket: the packages of the state, each at a URL of this server.
        /// </summary>
        public static JObject List(ApiRequest request)
        {
            string host = request.Host + "/assets/";
            var list = new JArray(request.State.Assets.Select(a => new JObject
            {
                ["assetName"] = a["assetName"],
                ["url"] = host + a["assetName"],
                ["size"] = Package(request.State, (string)a["assetName"]).Length,
                ["version"] = a["version"],
            }));
            return new JObject
            {
                ["assetsVersionPacket"] = new JObject
                {
                    ["host"] = host,
                    ["totalFiles"] = list.Count,
                    ["totalSize"] = list.Sum(a => (long)a["size"]),
                    ["assetVersionList"] = list,
                },
            };
        }

        /// <summary>
        /// The package as DownloadManager reads it: "ABBC", file count, "INFO", (size, name) per file, "DATA", the files.
        /// Null for an unknown package.
        /// </summary>
        public static byte[] Package(ServerState state, string assetName)
        {
            var asset = state.Assets.FirstOrDefault(a => (string)a["assetName"] == assetName);
            if (asset == null) return null;
            var bytes = new MemoryStream();
            var writer = new BinaryWriter(bytes);
            writer.Write(Encoding.ASCII.GetBytes("ABBC"));
            writer.Write(asset["files"].Count());
            writer.Write(Encoding.ASCII.GetBytes("INFO"));
            var files = asset["files"].Select(f => (string)f).ToList();
            var contents = files.Select(f => Path.Combine(state.Folder, "assets", f)).Select(f => File.Exists(f) ? File.ReadAllBytes(f) : new byte[0]).ToList();
            for (int i = 0; i < files.Count; i++)
            {
                writer.Write(contents[i].Length);
                writer.Write(files[i]);
            }
            writer.Write(Encoding.ASCII.GetBytes("DATA"));
            contents.ForEach(writer.Write);
            return bytes.ToArray();
        }
    }
}
