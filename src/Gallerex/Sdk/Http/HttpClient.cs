/*
 * Collects headers and form fields across calls and builds a POST from them; added headers
 * override the form's own headers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.Sdk.Http
{
    /// <summary>
    /// HTTPクライアント。ヘッダとフォームの項目を集めて POST する
    /// </summary>
    public class HttpClient
    {
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        private readonly WWWForm form = new WWWForm();

        /// <summary>
        /// ヘッダを追加する
        /// </summary>
        public void AddHeader(string key, string value)
        {
            // A repeated key replaces the earlier header.
            headers[key] = value;
        }

        /// <summary>
        /// フォームの項目を追加する
        /// </summary>
        public void AddFiled(string key, string value)
        {
            form.AddField(key, value);
        }

        /// <summary>
        /// POST する
        /// </summary>
        public WWW Post(string url)
        {
            // Copies the form headers, such as the content type, so overriding them leaves the
            // form untouched.
            Dictionary<string, string> postHeaders = new Dictionary<string, string>(form.headers);
            foreach (KeyValuePair<string, string> header in headers)
            {
                postHeaders[header.Key] = header.Value;
            }
            // Nothing is cleared, so every later Post sends all headers and fields added so far.
            return new WWW(url, form.data, postHeaders);
        }
    }
}
