/*
 * Looks up localized text by key in one string-to-string table. Get loads the embedded JSON table
 * on first use, unless Load has already put a downloaded one in place. For a missing entry it
 * returns the key itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace Gallerex.Sdk.NguiEx
{
    /// <summary>
    /// ローカライズ。キーから文言を引く
    /// </summary>
    public static class ExLocalization
    {
        /// <summary>
        /// プロジェクトが持つキー表(002_Assets/src/Localization/Japanese.json)
        /// </summary>
        private const string TABLE = "Localization/Japanese.json";

        private static Dictionary<string, string> dictionary;

        /// <summary>
        /// ダウンロードしたキー表(JSON)に差し替える。空なら今のキー表のまま
        /// </summary>
        public static void Load(UnityEngine.TextAsset asset)
        {
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                return;
            }
            // The new table replaces the old one whole; keys it lacks fall back to the key text.
            dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
        }

        /// <summary>
        /// キーの文言。キー表にないときはキーそのもの
        /// </summary>
        public static string Get(string key)
        {
            if (dictionary == null)
            {
                // If no embedded resource has this name, the stream is null and the StreamReader
                // constructor throws.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(TABLE))
                using (StreamReader reader = new StreamReader(stream))
                {
                    dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
                }
            }

            string text;
            return dictionary.TryGetValue(key, out text) ? text : key;
        }
    }
}
