/*
 * Models an asset version definition file: a root packet with a host, file count, total size and a
 * list of per-asset entries, each with a name, URL, size and version.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.AssetsVersion
{
    /// <summary>
    /// アセットバージョン定義ファイルの構造
    /// </summary>
    public class AssetsVersionPacket
    {
        #region ルート要素

        public string host { get; set; }
        public int totalFiles { get; set; }
        public long totalSize { get; set; }
        /// <summary>
        /// Starts as null, since nothing here creates the list.
        /// </summary>
        public List<AssetVersion> assetVersionList { get; set; }

        #endregion
    }

    /// <summary>
    /// バージョンアップファイル情報の構造
    /// </summary>
    public class AssetVersion
    {
        #region バージョンアップ情報

        public string assetName { get; set; }
        public string url { get; set; }
        public long size { get; set; }
        public int version { get; set; }

        #endregion
    }
}
