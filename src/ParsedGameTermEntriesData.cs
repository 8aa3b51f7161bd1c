/*
 * Stores one game-term entry's id, title and description; GetDebugInfo joins the three as labeled
 * lines separated by newlines.
 */
using UnityEngine;

[System.Serializable]
public class ParsedGameTermEntriesData {
	public int id;
	public string title;
	public string desc;

	public ParsedGameTermEntriesData( int id_, string title_, string desc_ ) {
		id = id_;
		title = title_;
		desc = desc_;
	}

	public string GetDebugInfo() {
		string s = string.Empty;
		s += "ID: " + id.ToString();
		s += "\nTitle: " + title;
		s += "\nDesc: " + desc;
		
		return s;
	}
}
