/*
 * Builds and runs one battle-list entry: a background rectangle, the character's portrait sprite
 * and an HP text, all parented under this object's transform. Init creates and places these child
 * visuals from a Character and starts with the collider off. Update rewrites the HP text whenever
 * it no longer matches the character's current HP. SetLocalPosition records a resting spot and a
 * spot 25 units to the left, and the Move and Color methods switch between those two states.
 * IsButton turns click hit-testing on or off by sizing a BoxCollider to the background's border
 * area.
 */
using System;
using UnityEngine;

public class BattleListPortrait : MonoBehaviour
{
	[SerializeField]
	private WSGSprite _portrait;

	[SerializeField]
	private MIRINORRectWithStroke _bg;

	[SerializeField]
	private WSGTextMesh _infoTM;

	/// <summary>
	/// Filled on first use by MyTransform, which caches base.transform.
	/// </summary>
	private Transform _myTransform;

	[SerializeField]
	private BoxCollider _myCollider;

	[SerializeField]
	private bool _isbutton;

	[SerializeField]
	private int _id = -1;

	[SerializeField]
	private string _idString = string.Empty;

	private Character _character;

	private Vector3 _localMovePosition;

	private Vector3 _localDefaultPosition;

	/// <summary>
	/// Each visual part is created on first access if the inspector left it unset, so reading
	/// portrait, bg or infoTM before Init already creates that child object.
	/// </summary>
	public WSGSprite portrait
	{
		get
		{
			if (this._portrait == null)
			{
				this._portrait = WSGSpriteManager.CreateSprite();
			}
			return this._portrait;
		}
	}

	public MIRINORRectWithStroke bg
	{
		get
		{
			if (this._bg == null)
			{
				this._bg = MIRINORRectWithStroke.CreateMIRINORRectWithStroke();
			}
			return this._bg;
		}
	}

	public WSGTextMesh infoTM
	{
		get
		{
			if (this._infoTM == null)
			{
				this._infoTM = WSGSpriteManager.CreateTextMesh();
			}
			return this._infoTM;
		}
	}

	public Transform MyTransform
	{
		get
		{
			if (this._myTransform == null)
			{
				this._myTransform = base.transform;
			}
			return this._myTransform;
		}
	}

	public BoxCollider MyCollider
	{
		get
		{
			if (this._myCollider == null)
			{
				// Reuses a BoxCollider already on this object; only if none exists is a new one
				// added.
				this._myCollider = base.GetComponent<BoxCollider>();
				if (this._myCollider == null)
				{
					this._myCollider = base.gameObject.AddComponent<BoxCollider>();
				}
			}
			return this._myCollider;
		}
	}

	public bool IsButton
	{
		get
		{
			return this._isbutton;
		}
		set
		{
			this._isbutton = value;
			// Turning the button on reuses the existing collider or creates one through
			// MyCollider, then fits it to the background's border area.
			if (this._isbutton)
			{
				if (this._myCollider != null)
				{
					this._myCollider.enabled = true;
				}
				this.MyCollider.size = this.bg.BorderDimensions;
				// The background is anchored upper-left, so its area lies right of and below the
				// pivot; the center is shifted half the width right and half the height down, less
				// the left and bottom borders. For example, with BorderDimensions (131, 56) and
				// both borders 3, the center is (62.5, -25, 0).
				this.MyCollider.center = new Vector3(this.bg.BorderDimensions.x / 2f - this.bg.BorderLeft, -(this.bg.BorderDimensions.y / 2f) + this.bg.BorderBot, 0f);
				base.gameObject.layer = DemonRebellionStatic.GAMEOBJECT_UI_LAYER;
				return;
			}
			// Layer 0 is Unity's Default layer, which takes the entry off the UI layer.
			base.gameObject.layer = 0;
			if (this._myCollider != null)
			{
				this._myCollider.enabled = false;
			}
		}
	}

	public int ID
	{
		get
		{
			return this._id;
		}
	}

	public string IDString
	{
		get
		{
			return this._idString;
		}
	}

	public Character character
	{
		get
		{
			return this._character;
		}
	}

	public void Init(Character character_)
	{
		this._character = character_;
		// The null character is still stored, so later calls that read _character will see null;
		// no visuals are built.
		if (this._character == null)
		{
			Debug.Log("char is null");
			return;
		}
		this.bg.MyTransform.parent = this.MyTransform;
		this.bg.MyTransform.localPosition = new Vector3(0f, 0f, 0f);
		this.bg.Init("GUI01_whitesquare", "UI", 2, DemonRebellionStatic.PORTRAIT_BG_COLOR, DemonRebellionStatic.PORTRAIT_BG_COLOR, new Vector2(131f, 56f), new Vector4(1f, 1f, 1f, 1f), new Vector4(3f, 3f, 3f, 3f), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft);
		this.portrait.MyTransform.parent = this.MyTransform;
		// The portrait sits at the center of the border area, moved 3.5 units left and 3 units up.
		this.portrait.Init(this._character.TurnListSpriteName, true, new Vector3(this.bg.borderAreaSlicedSprite.dimensions.x / 2f - 3.5f, -(this.bg.borderAreaSlicedSprite.dimensions.y / 2f) + 3f, 0f), "UI", 3, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
		this.infoTM.MyTransform.parent = this.MyTransform;
		this.infoTM.Init(this._character.currentHP.ToString(), DemonRebellionStatic.GetFontSize(50f, false), "MyraidPro_BoldItalicStrokedata", "UI", 3, DemonRebellionStatic.HP_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.MiddleRight);
		// The text is first initialised with the raw HP number, then SetHPText applies the shared
		// HP formatting.
		DemonRebellionStatic.SetHPText(this.character, this.infoTM);
		this.infoTM.MyTransform.localPosition = new Vector3(-10f, -(this.bg.borderAreaSlicedSprite.dimensions.y / 2f) + 4f, 0f);
		// New entries start unclickable; IsButton or EnableCollider turns clicks back on.
		this.DisableCollider();
	}

	/// <summary>
	/// Clears the character and hides the object; Init must run again before the entry is reused.
	/// </summary>
	public void DeInit()
	{
		this._character = null;
		base.gameObject.SetActive(false);
	}

	public void Update()
	{
		// The HP text is refreshed only when the displayed text differs from currentHP as a plain
		// string.
		if (this._infoTM != null && !this.infoTM.text.Equals(this._character.currentHP.ToString()))
		{
			DemonRebellionStatic.SetHPText(this.character, this.infoTM);
		}
	}

	public void SetActiveColor()
	{
		// The highlight colour depends on side: enemies get the enemy colour, everyone else gets
		// the theme's main colour.
		if (this._character.isEnemy)
		{
			this.bg.borderAreaSlicedSprite.color = DemonRebellionStatic.PORTRAIT_ENEMY_COLOR;
			return;
		}
		this.bg.borderAreaSlicedSprite.color = DemonRebellionStatic.THEME_MAIN_COLOR;
	}

	public void SetInActiveColor()
	{
		this.bg.borderAreaSlicedSprite.color = DemonRebellionStatic.PORTRAIT_BG_COLOR;
	}

	public void MoveToActivePosition()
	{
		this.MyTransform.localPosition = this._localMovePosition;
	}

	public void MoveToInActivePosition()
	{
		this.MyTransform.localPosition = this._localDefaultPosition;
	}

	public void SetLocalPosition(Vector3 localPos_)
	{
		this._localDefaultPosition = localPos_;
		// The active spot is the resting spot shifted 25 units left; for example, (0, -60, 0)
		// gives an active spot of (-25, -60, 0).
		this._localMovePosition = localPos_ + new Vector3(-25f, 0f, 0f);
		this.MyTransform.localPosition = localPos_;
	}

	public void SetID(string strID, int intID = -1)
	{
		this._id = intID;
		// Only space characters are removed, so "Slot 1" is stored as "Slot1".
		this._idString = strID.Replace(" ", string.Empty);
	}

	public void DisableCollider()
	{
		// Acts only on a collider already held in the field; it never creates one.
		if (this._myCollider != null)
		{
			this._myCollider.enabled = false;
		}
	}

	public void EnableCollider()
	{
		if (this._myCollider != null)
		{
			this._myCollider.enabled = true;
		}
	}

	public static BattleListPortrait CreateBattleListPortrait()
	{
		// Creates a bare object; its visual children appear when Init or the property getters
		// first run.
		BattleListPortrait battleListPortrait = new GameObject("BattleListPortrait").AddComponent<BattleListPortrait>();
		return battleListPortrait;
	}
}
