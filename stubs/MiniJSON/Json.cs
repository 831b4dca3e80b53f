// Stand-in for the MiniJSON library: parses JSON text into plain objects (the parsing is done by Newtonsoft.Json).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Parses JSON text: an object becomes a Dictionary&lt;string, object&gt;, an array a List&lt;object&gt;,
		/// a whole number a long, any other number a double; null when the text is not JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			JToken token;
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
				{
					token = JToken.ReadFrom(reader);
					if (reader.Read()) return null;
				}
			}
			catch (JsonException)
			{
				return null;
			}
			return ToPlain(token);
		}

		static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties()) table[property.Name] = ToPlain(property.Value);
					return table;
				case JTokenType.Array:
					List<object> list = new List<object>();
					foreach (JToken item in (JArray)token) list.Add(ToPlain(item));
					return list;
				case JTokenType.Integer:
					object whole = ((JValue)token).Value;
					return whole is long ? whole : (object)double.Parse(token.ToString(Formatting.None), CultureInfo.InvariantCulture);
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Boolean:
					return token.Value<bool>();
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return token.Value<string>();
			}
		}
	}
}
