/*
 * Typed readers for values in a string-keyed object dictionary. Each one looks up the key and
 * converts the value through its ToString text. A missing key or a null value gives the type's
 * default: an empty string, false, 0, or a null array.
 */
using System.Collections.Generic;
public class TourUtil
{
	public static string TryGetDictString(Dictionary<string, object> dict, string key)
	{
		object obj = null;
		dict.TryGetValue (key, out obj);
		if(obj != null)
		{
            return obj.ToString();
		}
        return string.Empty;
	}

	public static bool TryGetDictBool(Dictionary<string, object> dict, string key)
	{
		object obj = null;
		dict.TryGetValue (key, out obj);

		bool re = false;
		if(obj != null)
		{
			// bool.TryParse accepts only "true" or "false" in any letter case, so "1" gives false.
			bool.TryParse (obj.ToString (), out re);
		}
		return re;
	}

	public static float TryGetDictFloat(Dictionary<string, object> dict, string key)
	{
		object obj = null;
		dict.TryGetValue (key, out obj);

		float re = 0;
		if(obj != null)
		{
			// Parsing uses the current culture, and text that does not parse leaves 0; e.g. "2.5"
			// gives 2.5 where the decimal separator is a point.
			float.TryParse (obj.ToString (), out re);
		}
		return re;
	}

	public static float[] TryGetDictFloats(Dictionary<string, object> dict, string key)
	{
		object obj = null;
		dict.TryGetValue (key, out obj);

		float[] re = null;
		if(obj != null)
		{
			var collections = obj as System.Collections.IEnumerable;
			if (null != collections) {
				// Two passes: the first counts the elements to size the array and the second
				// converts them; a value that is not enumerable returns null.
				int length = 0;
				foreach (var o in collections) {
					length++;
				}

				re = new float[length];
				length = 0;
				foreach (var o in collections) {
					// float.Parse throws on an element that does not parse, unlike the
					// single-value readers.
					re[length] = float.Parse (o.ToString());
					length++;
				}
			}
		}
		return re;
	}

	public static byte[] TryGetDictBytes(Dictionary<string, object> dict, string key)
	{
		object obj = null;
		dict.TryGetValue (key, out obj);

		byte[] re = null;
		if(obj != null)
		{
			var collections = obj as System.Collections.IEnumerable;
			if (null != collections) {
				int length = 0;
				foreach (var o in collections) {
					length++;
				}

				re = new byte[length];
				length = 0;
				foreach (var o in collections) {
					// byte.Parse throws on an element that is not numeric or is outside 0 to 255.
					re[length] = byte.Parse (o.ToString());
					length++;
				}
			}
		}
		return re;
	}

	public static int TryGetDictInt(Dictionary<string, object> dict, string key)
	{
		object obj = null;
		dict.TryGetValue (key, out obj);

		int re = 0;
		if (null != obj) {
			// Text such as "3.5" does not parse as an int and gives 0.
			int.TryParse (obj.ToString (),out re);
		}

		return re;
	}

	public static Dictionary<string, object> TryGetDictByDict(Dictionary<string, object> topUser, string key)
	{
		// A missing key or a non-dictionary value gives null.
		object obj = null;
		topUser.TryGetValue (key, out obj);
		return obj as Dictionary<string, object>;
	}
}
