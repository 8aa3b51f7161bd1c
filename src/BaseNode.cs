/*
 * Base for scene nodes that own a list of SpriteNode children and pass reload, image-swap and
 * recycle requests on to each of them. ClearChild destroys every child GameObject and empties the
 * list, and can recycle the sprites first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class BaseNode : MonoBehaviour
{
	[SerializeField]
	protected List<SpriteNode> _spriteNodes;

	protected Transform _myTransform;

	/// <summary>
	/// Creates the list on first access, so callers never see null even when nothing was
	/// serialized.
	/// </summary>
	public List<SpriteNode> SpriteNodes
	{
		get
		{
			if (_spriteNodes == null)
			{
				_spriteNodes = new List<SpriteNode>();
			}
			return _spriteNodes;
		}
	}

	public Transform MyTransform
	{
		get
		{
			if (_myTransform == null)
			{
				_myTransform = transform;
			}
			return _myTransform;
		}
	}

	public void ReloadMPSprites(bool random)
	{
		for (int i = 0; i < SpriteNodes.Count; i++)
		{
			SpriteNodes[i].CreateMPSprites(random);
		}
	}

	/// <summary>
	/// Matches the exact runtime type, not subclasses, and stops after the first match, so later
	/// nodes of the same type keep their images.
	/// </summary>
	public void ChangeAndReloadFirstSpriteNode(Type type, string oldImageName, string newImageName)
	{
		for (int i = 0; i < SpriteNodes.Count; i++)
		{
			SpriteNode spriteNode = SpriteNodes[i];
			if (spriteNode.GetType() == type)
			{
				spriteNode.SetFirstMPSpriteImg(oldImageName, newImageName);
				spriteNode.ReloadCustomMPSprites();
				break;
			}
		}
	}

	public void ReloadCustomMPSprites()
	{
		for (int i = 0; i < SpriteNodes.Count; i++)
		{
			SpriteNodes[i].ReloadCustomMPSprites();
		}
	}

	public void ClearChild(bool recycleMPSprites)
	{
		if (recycleMPSprites)
		{
			RecycleMPSprites();
		}
		// Children are copied out first because destroying them immediately shrinks childCount
		// while the loop is still reading it.
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < MyTransform.childCount; i++)
		{
			list.Add(MyTransform.GetChild(i));
		}
		for (int j = 0; j < list.Count; j++)
		{
			UnityEngine.Object.DestroyImmediate(list[j].gameObject);
		}
		SpriteNodes.Clear();
	}

	public void RecycleMPSprites()
	{
		for (int i = 0; i < SpriteNodes.Count; i++)
		{
			SpriteNodes[i].ClearChild(Application.isPlaying);
		}
	}
}
