/*
 * Stores one character's portrait sprite names, main portrait X position, description and two 2D
 * offsets. The offsets are kept as separate X and Y float fields and exposed as Vector3
 * properties. PortraitParser builds these through the full constructor; the parameterless one
 * leaves every field at its default.
 */
using UnityEngine;

[System.Serializable]
public class ParsedPortraitData {
	public CharacterNames characterName;
	public string defaultName;
	public string mainPortraitSpriteName;
	public float mainPortraitXPosition;
	public string battlePortraitSpriteName;
	public string activeTurnPortraitSpriteName;
	public string statusPortraitSpriteName;
	public string turnListPortraitImageName;
	public string battleTilePortraitImageName;
	public string charDesc;
	/// <summary>
	/// These X/Y float pairs are the stored form of damageOffSetPosition and centerOffsetPosition;
	/// both properties read and write through them.
	/// </summary>
	public float damageOffSetPositionX;
	public float damageOffSetPositionY;
	public float centerOffsetPositionX;
	public float centerOffsetPositionY;

	public ParsedPortraitData() {}

	public ParsedPortraitData( CharacterNames characterName_, string defaultName_, string mainPortraitSpriteName_, float mainPortraitXPosition_, string battlePortraitSpriteName_, string activeTurnPortraitSpriteName_, string statusPortraitSpriteName_, string turnListPortraitImageName_, string battleTilePortraitImageName_, Vector3 damageOffSetPosition_, Vector3 centerOffsetPosition_, string charDesc_ ) {
		characterName = characterName_;
		defaultName = defaultName_;
		mainPortraitSpriteName = mainPortraitSpriteName_;
		mainPortraitXPosition = mainPortraitXPosition_;
		battlePortraitSpriteName = battlePortraitSpriteName_;
		activeTurnPortraitSpriteName = activeTurnPortraitSpriteName_;
		statusPortraitSpriteName = statusPortraitSpriteName_;
		turnListPortraitImageName = turnListPortraitImageName_;
		battleTilePortraitImageName = battleTilePortraitImageName_;
		// Assigning through the property setters keeps only x and y. Any z in the argument is
		// dropped, and the getters always return z = 0.
		damageOffSetPosition = damageOffSetPosition_;
		centerOffsetPosition = centerOffsetPosition_;
		charDesc = charDesc_;
	}

	public Vector3 damageOffSetPosition {
		get {
			return new Vector3 ( damageOffSetPositionX, damageOffSetPositionY, 0f );
		}
		set {
			damageOffSetPositionX = value.x;
			damageOffSetPositionY = value.y;
		}
	}

	public Vector3 centerOffsetPosition {
		get {
			return new Vector3 ( centerOffsetPositionX, centerOffsetPositionY, 0f );
		}
		set {
			centerOffsetPositionX = value.x;
			centerOffsetPositionY = value.y;
		}
	}

	/// <summary>
	/// Covers the enum name, default name and the main and battle sprite names only.
	/// </summary>
	public string GetDebugInfo() {
		string s = string.Empty;
		s += "Character Name " + characterName.ToString();
		s += "\nDefault Name: " + defaultName;
		s += "\nMain Portrait Sprite Name: " + mainPortraitSpriteName;
		s += "\nBattle Portrait Sprite Name: " + battlePortraitSpriteName;
		
		return s;
	}
}
