/*
 * Holds one conversation line and builds its display text on demand. The constructor settles the
 * speaker label. The text property expands brace codes in originalText through ParseConvoText the
 * first time it is read and caches the result.
 */
using UnityEngine;
using System;

[Serializable]
public class ParsedConvoData {
	public const string NAME_CODE = "{NAME}";
	public ConvoKeys key;
	public ConvoKeys nextKey;
	public CharacterNames charName;
	public string displayName;
	public string originalText;
	public string emotion;
	private string _cachedText;

	public ParsedConvoData( ConvoKeys key_, ConvoKeys nextKey_, CharacterNames charName_, string emotion_, string displayName_, string text_ ) {
		key = key_;
		nextKey = nextKey_;
		charName = charName_;
		emotion = emotion_;
		displayName = displayName_;
		// An empty displayName falls back to the enum name with underscores turned into spaces,
		// while "none" in any letter case clears it to an empty string.
		if ( string.IsNullOrEmpty ( displayName ) ) {
			displayName = charDisplayName;
		} else if ( displayName.ToLower().Equals ( "none" ) ) {
			displayName = string.Empty;
		}
		originalText = text_;
	}

	public string text {
		get {
			// Because the check is IsNullOrEmpty, text that expands to an empty string is parsed
			// again on every read.
			if ( string.IsNullOrEmpty ( _cachedText ) ) {
				_cachedText = ParseConvoText ( originalText );
			}
			return _cachedText;
		}
	}

	private string charDisplayName {
		get {
			return charName.ToString().Replace ( "_", " " );
		}
	}

	public string ParseConvoText( string s ) {
		string code = string.Empty;
		string str = string.Empty;
		bool isParsingCode = false;
		for ( int i = 0 ; i < s.Length ; i++ ) {
			// For example, "Hi {NAME}!" becomes "Hi " plus the first party member's display name
			// plus "!". Any other code becomes the literal "null", and an unclosed "{" drops the
			// rest of the string.
			if ( s[i] == '{' ) {
				code += s[i];
				isParsingCode = true;
				continue;
			} else if ( s[i] == '}' ) {
				code += s[i];
				isParsingCode = false;
				str += GetStringFromCode ( code );
				code = string.Empty;
				continue;
			} else if ( isParsingCode ) {
				code += s[i];
			} else {
				str += s[i];
			}
		}
		return str;
	}

	private string GetStringFromCode( string codeString ) {
		if ( codeString.Equals ( NAME_CODE ) ) {
			return PlayerController.Instance.playerData.partyMembers[0].charDisplayName.Replace ( "_", " " );
		}
		return "null";
	}

	public string GetDebugInfo() {
		string s = string.Empty;
		s += "ConvoKey: " + key.ToString();
		s += "\nChar Name: " + charName.ToString();
		s += "\nText: " + text;
		return s;
	}
}
