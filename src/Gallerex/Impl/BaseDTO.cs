using System.Collections;

namespace Gallerex.Impl
{
	/// <summary>
	/// サーバーの返す JSON を読む DTO の基底.
	/// </summary>
	public class BaseDTO
	{
		internal const string ERROR_CODE = "error_code";

		public IDictionary deserializedData;

		public void Update(string json)
		{
			// Invalid JSON, or JSON that is not an object, gives null.
			this.deserializedData = Json.Deserialize(json) as IDictionary;
		}

		/// <summary>
		/// 読めて、エラーコードを含まない応答なら true.
		/// </summary>
		public bool isOK()
		{
			// Just having the error_code key marks failure, whatever its value.
			return this.deserializedData != null && !this.deserializedData.Contains(ERROR_CODE);
		}
	}
}
