/*
 * Caches loaded Unity objects under the file name the caller passed, and open asset bundles under
 * their bundle name. Each entry is tagged with a priority so a group can be dropped together. When
 * LoadData is given the name of a bundle opened by LoadAssetBundleData, it reads from that bundle;
 * otherwise the asset comes from Resources. Loading is synchronous, so an entry is END or ERROR as
 * soon as LoadData returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Gallerex.MonsterDash.Manager
{
	/// <summary>
	/// テクスチャ・プレハブ・データを読み込んで名前で保持する。
	/// ダウンロード済みのアセットバンドル(persistentDataPath/data/)があればそこから、なければResourcesから読む
	/// </summary>
	public class ResourceManager : Singleton<ResourceManager>
	{
		/// <summary>
		/// 読み込み状態
		/// </summary>
		public enum LoadState
		{
			NONE,
			START,
			WAIT,
			END,
			ERROR,
		}

		/// <summary>
		/// 読み込んだリソース
		/// </summary>
		private class ResourceData
		{
			public UnityEngine.Object obj;
			public LoadState state;
			public int priority;
		}

		/// <summary>
		/// 読み込んだアセットバンドル
		/// </summary>
		private class AssetBundleData
		{
			public AssetBundle assetBundle;
			public int priority;
		}

		//----- Fields
		private readonly Dictionary<string, ResourceData> resourceDictionary = new Dictionary<string, ResourceData>();
		private readonly Dictionary<string, AssetBundleData> assetBundleDictionary = new Dictionary<string, AssetBundleData>();

		//----- Methods
		/// <summary>
		/// 読み込み状態。読み込みを頼んでいない名前はNONE
		/// </summary>
		public LoadState GetLoadState(string key)
		{
			ResourceData data;
			return resourceDictionary.TryGetValue(key, out data) ? data.state : LoadState.NONE;
		}

		/// <summary>
		/// ダウンロード済みのアセットバンドルを開く。ファイルがなければ何もしない(中身はResourcesから読む)
		/// </summary>
		/// <param name="path">persistentDataPathからのフォルダ("data/")</param>
		public void LoadAssetBundleData(string path, string assetBundleName, int priority = 0)
		{
			// A bundle that is already open keeps its first priority; a second call with the same
			// name does nothing.
			if (assetBundleDictionary.ContainsKey(assetBundleName)) {
				return;
			}
			AssetBundle assetBundle = AssetBundle.CreateFromFile(Path.Combine(Application.persistentDataPath, path + assetBundleName));
			// A missing file leaves no entry, so later LoadData calls with this bundle name fall
			// back to Resources.
			if (assetBundle == null) {
				return;
			}
			AssetBundleData data = new AssetBundleData();
			data.assetBundle = assetBundle;
			data.priority = priority;
			assetBundleDictionary[assetBundleName] = data;
		}

		/// <summary>
		/// リソースを読み込む。開いているアセットバンドルにあればそこから、なければResources(path + 名前)から
		/// </summary>
		/// <param name="fileName">名前(拡張子付きでもよい)。GetLoadState・GetObjectのキーになる</param>
		/// <param name="type">型。nullならObject</param>
		public void LoadData(string path, string fileName, string assetBundleName, Type type = null, int priority = 0)
		{
			// Only END skips the load; an ERROR entry is tried again and overwritten.
			if (GetLoadState(fileName) == LoadState.END) {
				return;
			}
			// The extension is stripped for both sources, but the dictionary key stays the full
			// fileName. Example: fileName icon.png with path UI/ loads Resources UI/icon, and the
			// result is fetched later with GetObject("icon.png").
			string assetName = Path.GetFileNameWithoutExtension(fileName);
			if (type == null) {
				type = typeof(UnityEngine.Object);
			}

			ResourceData data = new ResourceData();
			data.priority = priority;
			AssetBundleData assetBundleData;
			if (assetBundleName != null && assetBundleDictionary.TryGetValue(assetBundleName, out assetBundleData)) {
				data.obj = assetBundleData.assetBundle.Load(assetName, type);
			} else {
				data.obj = Resources.Load(path + assetName, type);
			}
			// A failed load is still stored, with a null object, so GetLoadState reports ERROR
			// rather than NONE.
			data.state = data.obj != null ? LoadState.END : LoadState.ERROR;
			resourceDictionary[fileName] = data;
		}

		/// <summary>
		/// テクスチャを読み込む
		/// </summary>
		public void LoadTexture(string path, string fileName, string assetBundleName = null, int priority = 0)
		{
			LoadData(path, fileName, assetBundleName, typeof(Texture2D), priority);
		}

		/// <summary>
		/// 読み込んだリソース。読み込んでいなければnull
		/// </summary>
		public UnityEngine.Object GetObject(string key)
		{
			ResourceData data;
			return resourceDictionary.TryGetValue(key, out data) ? data.obj : null;
		}

		/// <summary>
		/// 読み込んだテクスチャ。読み込んでいなければnull
		/// </summary>
		public Texture GetTexture(string key)
		{
			return GetObject(key) as Texture;
		}

		/// <summary>
		/// リソースを手放す
		/// </summary>
		public void Release(string key)
		{
			// Only the cache entry is dropped; nothing here unloads the object itself.
			resourceDictionary.Remove(key);
		}

		/// <summary>
		/// アセットバンドルを閉じる(読み込んだリソースは残る)
		/// </summary>
		public void ReleaseAssetBundle(string assetBundleName)
		{
			AssetBundleData data;
			if (assetBundleDictionary.TryGetValue(assetBundleName, out data)) {
				// Unload(false) frees the bundle but leaves objects already loaded from it usable,
				// so cached entries stay valid.
				data.assetBundle.Unload(false);
				assetBundleDictionary.Remove(assetBundleName);
			}
		}

		/// <summary>
		/// 指定の優先度で読み込んだリソースを手放す
		/// </summary>
		public void ReleasePriority(int priority)
		{
			// Keys are gathered first because removing from a Dictionary while enumerating it
			// throws.
			List<string> keyList = new List<string>();
			foreach (KeyValuePair<string, ResourceData> pair in resourceDictionary) {
				if (pair.Value.priority == priority) {
					keyList.Add(pair.Key);
				}
			}
			foreach (string key in keyList) {
				Release(key);
			}
		}

		/// <summary>
		/// 指定の優先度で開いたアセットバンドルを閉じる
		/// </summary>
		public void ReleasePriorityAssetBundle(int priority)
		{
			List<string> keyList = new List<string>();
			foreach (KeyValuePair<string, AssetBundleData> pair in assetBundleDictionary) {
				if (pair.Value.priority == priority) {
					keyList.Add(pair.Key);
				}
			}
			foreach (string key in keyList) {
				ReleaseAssetBundle(key);
			}
		}
	}
}
