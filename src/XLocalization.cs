/*
 * Looks up display texts by id; an unknown id returns the id itself, so Get("idX") gives "idX".
 */
using System.Collections.Generic;

public static class XLocalization {

	private static readonly Dictionary<string, string> _texts = new Dictionary<string, string> {
		{ "idNoMoney", "Not enough gold!" }
	};

	public static string Get(string id){
		string text;
		return _texts.TryGetValue (id, out text) ? text : id;
	}
}
