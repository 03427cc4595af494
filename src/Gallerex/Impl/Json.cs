/*
 * Turns JSON text into plain objects: objects become Dictionary<string, object>, arrays become
 * List<object>, integers become long and decimals become double, and other values pass through
 * from JValue. Empty input, or text that Newtonsoft rejects with a JsonException, gives null
 * instead of an exception.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gallerex.Impl
{
	/// <summary>
	/// JSON を object (IDictionary / IList / string / long / double / bool / null) に読む.
	/// </summary>
	public class Json
	{
		public static object Deserialize(string json)
		{
			if(string.IsNullOrEmpty(json))
			{
				return null;
			}
			try
			{
				JsonTextReader reader = new JsonTextReader(new StringReader(json));
				// Keeps date-like strings as strings, so the reader does not turn them into
				// DateTime values.
				reader.DateParseHandling = DateParseHandling.None;
				return ToObject(JToken.ReadFrom(reader));
			}
			catch(JsonException)
			{
				return null;
			}
		}

		private static object ToObject(JToken token)
		{
			switch(token.Type)
			{
			case JTokenType.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach(JProperty property in ((JObject)token).Properties())
				{
					dict[property.Name] = ToObject(property.Value);
				}
				return dict;
			case JTokenType.Array:
				List<object> list = new List<object>();
				foreach(JToken item in (JArray)token)
				{
					list.Add(ToObject(item));
				}
				return list;
			case JTokenType.Integer:
				return token.Value<long>();
			case JTokenType.Float:
				return token.Value<double>();
			default:
				// Strings, booleans and null tokens end up here and come out as their underlying
				// values.
				return ((JValue)token).Value;
			}
		}

		private Json()
		{
		}
	}
}
