/*
 * A spot where a sprite is placed, with a scale, a sort order and a set of allowed sprite names.
 * GetSpriteName picks one name at random and caches it, and SetSpriteName pins a fixed name that
 * overrides the pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MarkedPosition
{
	[SerializeField]
	private List<string> _compatibleSpriteNames;

	[SerializeField]
	private Vector3 _position;

	[SerializeField]
	private Vector3 _scale;

	[SerializeField]
	private int _sortOrder;

	[SerializeField]
	private string _usedSpriteName;

	/// <summary>
	/// Unity does not serialize this field, unlike _usedSpriteName, so after deserialization a
	/// pinned name lasts only until GetSpriteName(true) picks again.
	/// </summary>
	private bool _isCustomSpriteNameSet;

	public List<string> CompatibleSpriteNames
	{
		get
		{
			return _compatibleSpriteNames;
		}
	}

	public Vector3 Position
	{
		get
		{
			return _position;
		}
	}

	public Vector3 Scale
	{
		get
		{
			return _scale;
		}
	}

	public int SortOrder
	{
		get
		{
			return _sortOrder;
		}
	}

	public string UsedSpriteName
	{
		get
		{
			return _usedSpriteName;
		}
	}

	public bool IsCustomSpriteNameSet
	{
		get
		{
			return _isCustomSpriteNameSet;
		}
	}

	public MarkedPosition(Vector3 pos, int sortOrder, params string[] compatibleSpriteNames)
	{
		Init(pos, Vector3.one, sortOrder, compatibleSpriteNames);
	}

	public MarkedPosition(Vector3 pos, Vector3 scale, int sortOrder, params string[] compatibleSpriteNames)
	{
		Init(pos, scale, sortOrder, compatibleSpriteNames);
	}

	private void Init(Vector3 pos, Vector3 scale, int sortOrder, params string[] compatibleSpriteNames)
	{
		_position = pos;
		_scale = scale;
		_sortOrder = sortOrder;
		_isCustomSpriteNameSet = false;
		_compatibleSpriteNames = new List<string>(compatibleSpriteNames);
	}

	/// <summary>
	/// A pinned name always wins and an empty candidate list gives an empty string. Otherwise
	/// random set to true, or no cached name yet, draws a new index from 0 to Count-1 and caches
	/// that name.
	/// </summary>
	public string GetSpriteName(bool random)
	{
		if (_isCustomSpriteNameSet)
		{
			return _usedSpriteName;
		}
		if (_compatibleSpriteNames == null || _compatibleSpriteNames.Count == 0)
		{
			return string.Empty;
		}
		if (!random && !string.IsNullOrEmpty(_usedSpriteName))
		{
			return _usedSpriteName;
		}
		_usedSpriteName = _compatibleSpriteNames[UnityEngine.Random.Range(0, _compatibleSpriteNames.Count)];
		return _usedSpriteName;
	}

	public void SetSpriteName(string newSpriteName)
	{
		_isCustomSpriteNameSet = true;
		_usedSpriteName = newSpriteName;
	}
}
