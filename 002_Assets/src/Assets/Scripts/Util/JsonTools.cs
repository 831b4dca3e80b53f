/*
 * A thin Newtonsoft.Json wrapper; serializing null gives an empty string rather than the text
 * null.
 */
using Newtonsoft.Json;

public class JsonTools
{
	public JsonTools ()
	{
	}

	public static T jsonToObj<T>(string json){
		return JsonConvert.DeserializeObject<T>(json);
	}

	public static string objToJson(object obj) {
		if (obj != null) {
			return JsonConvert.SerializeObject(obj);
		}
		return string.Empty;
	}
}
