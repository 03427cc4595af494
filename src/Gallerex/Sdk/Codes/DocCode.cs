/*
 * Pairs a code value with its display label, which cannot be changed from outside once built.
 * ToString returns only the label, so an instance can be shown directly.
 */
using System;

namespace Gallerex.Sdk.Codes
{
    /// <summary>
    ///     DOC列挙型。実運用ではこの列挙型を使う。
    /// </summary>
    public class DocCode<Code>
    {
        public DocCode(Code code, string codeName)
        {
            this.code = code;
            this.codeName = codeName;
        }

        public Code code { get; private set; }
        public string codeName { get; private set; }

        /// <summary>
        ///     オブジェクトを表す文字列を返す。
        /// </summary>
        override public String ToString() { return codeName; }
    }
}
