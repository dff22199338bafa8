using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Altetia.Data
{
	/// <summary>
	/// JSON text to and from the plain tree SerializationUtil works on: objects as
	/// Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as long or double,
	/// and string, bool or null.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Null gives null; malformed JSON throws JsonReaderException.
		/// </summary>
		public static object Deserialize(string _json)
		{
			if (_json == null)
			{
				return null;
			}
			using (JsonTextReader reader = new JsonTextReader(new StringReader(_json)))
			{
				// Strings that look like dates stay strings.
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				return ToTree(JToken.ReadFrom(reader));
			}
		}
		
		public static string Serialize(object _data)
		{
			return JsonConvert.SerializeObject(_data, Formatting.None);
		}
		
		private static object ToTree(JToken _token)
		{
			switch (_token.Type)
			{
				case JTokenType.Object:
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)_token).Properties())
					{
						dictionary[property.Name] = ToTree(property.Value);
					}
					return dictionary;
				case JTokenType.Array:
					List<object> list = new List<object>();
					foreach (JToken item in (JArray)_token)
					{
						list.Add(ToTree(item));
					}
					return list;
				case JTokenType.Integer:
					// Integers beyond long arrive as BigInteger and are kept as double.
					object integer = ((JValue)_token).Value;
					return integer is long ? integer : _token.ToObject<double>();
				case JTokenType.Float:
					return _token.ToObject<double>();
				case JTokenType.Boolean:
					return (bool)_token;
				case JTokenType.String:
					return (string)_token;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return _token.ToString();
			}
		}
	}
}
