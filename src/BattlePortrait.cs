/*
 * Drives one character's battle portrait in the UI: a background sprite carrying the portrait, HP
 * and MP bars with numeric text, a name line that rotates through buff and status tags, and an EXP
 * bar that stays hidden until it is shown. Init builds every piece through the lazily creating
 * properties and parents each one under the background. After that, Update polls the Character
 * each frame, redraws the bars only when cached values differ, and swaps the info text once per
 * cycle cooldown. Damage calls apply the hit to the Character, spawn pooled damage text, play a
 * sound and shake the portrait, while UpdateEXPBar(float) hands out EXP gradually along a DOTween
 * count-down. Recycle returns every piece to its pool and clears the fields, so a later Init
 * builds fresh ones.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class BattlePortrait : MonoBehaviour
{
	private const float CYCLE_TIMER = 1.0f;

	
	/// <summary>
	/// Sort orders stack the parts from back to front: background 1, portrait 2, name/info text 3,
	/// bars and their text 4. ShowBorder places the border at the background's order plus one.
	/// </summary>
	public const string SORT_LAYER				= "UI";
	private const int MENU_BG_SORT_ORDER		= 1;
	private const int PORTRAIT_SORT_LAYER		= 2;
	private const int MENU_BG_INFO_SORT_ORDER	= 3;
	private const int HP_BAR_SORT_ORDER			= 4;
	private const int MP_BAR_SORT_ORDER			= 4;
	/// <summary>
	/// Vertical shift added to a bar's y when placing the HP, MP and level text, so each text sits
	/// 5 units lower than its bar's upper-left anchor.
	/// </summary>
	private const float HPMP_TEXT_OFFSET		= -5f;
	
	private const float BAR_OFFSET				= -5f;
	
	/// <summary>
	/// Names longer than this are cut in Init, so a 20-character name keeps only its first 13
	/// characters.
	/// </summary>
	private const int MAX_DISPLAY_NAME_CHAR		= 13;
	
	/// <summary>
	/// Each visual part can be assigned in the inspector. If it is left null, the matching property
	/// below creates it on first access, and Recycle sets it back to null.
	/// </summary>
	[SerializeField]
	private WSGSprite	_bg			= null;

	[SerializeField]
	private WSGSprite	_border		= null;
	
	[SerializeField]
	private WSGSprite	_portrait	= null;
	
	[SerializeField]
	private MIRINORRectWithStroke 	_hpBar	= null;
	
	[SerializeField]
	private MIRINORRectWithStroke 	_mpBar	= null;
	
	[SerializeField]
	private MIRINORRectWithStroke	_expBar	= null;
	
	[SerializeField]
	private WSGTextMesh	_hpTM	= null;
	
	[SerializeField]
	private WSGTextMesh	_mpTM	= null;
	
	[SerializeField]
	private WSGTextMesh	_expTM	= null;
	
	[SerializeField]
	private WSGTextMesh	_lvlTM	= null;
	
	[SerializeField]
	private WSGTextMesh	_infoTM	= null;
	
	/// <summary>
	/// Init, IsButton and ShowBorder all read the background through this property, so touching any
	/// of them before Init already allocates a sprite.
	/// </summary>
	public 	WSGSprite	bg 		{ get 
		{ if(_bg == null){ _bg = WSGSpriteManager.CreateSprite(); }
			
			return _bg; 
		}
	}
	
	public WSGSprite	border 		{ get 
		{ 
			if(_border == null)
			{ 
				_border = WSGSpriteManager.CreateSprite(); 
			}
			
			return _border; 
		}
	}
	
	public WSGSprite	portrait 		{ get 
		{ 
			if(_portrait == null)
			{ 
				_portrait = WSGSpriteManager.CreateSprite(); 
				_portrait.name = "Portrait";
			}
			
			return _portrait; 
		}
	}
	
	/// <summary>
	/// Bars come from their own factory rather than the sprite manager and are named on creation,
	/// like the text meshes below.
	/// </summary>
	public MIRINORRectWithStroke 	hpBar { 	get 
		{ 
			if(_hpBar == null){_hpBar = MIRINORRectWithStroke.CreateMIRINORRectWithStroke(); _hpBar.name = "HP Bar"; }
			
			return _hpBar; 
		}
	}

	public MIRINORRectWithStroke	mpBar { 	get 
		{ 
			if(_mpBar == null){_mpBar = MIRINORRectWithStroke.CreateMIRINORRectWithStroke(); _mpBar.name = "MP Bar"; }
			
			return _mpBar; 
		}
	}
	
	public MIRINORRectWithStroke	expBar { 	get 
		{ 
			if(_expBar == null){_expBar = MIRINORRectWithStroke.CreateMIRINORRectWithStroke(); _expBar.name = "EXP Bar"; }
			
			return _expBar; 
		}
	}
	
	public WSGTextMesh	hpTM { 	get 
		{ 
			if(_hpTM == null){ _hpTM = WSGSpriteManager.CreateTextMesh(); _hpTM.name = "HP TM"; }
			
			return _hpTM; 
		}
	}

	public WSGTextMesh	mpTM { 	get 
		{ 
			if(_mpTM == null){ _mpTM = WSGSpriteManager.CreateTextMesh(); _mpTM.name = "MP TM";  }
			
			return _mpTM; 
		}
	}

	public WSGTextMesh	expTM { 	get 
		{ 
			if(_expTM == null){ _expTM = WSGSpriteManager.CreateTextMesh(); _expTM.name = "EXP TM"; }
			
			return _expTM; 
		}
	}

	public WSGTextMesh	lvlTM { 	get 
		{ 
			if(_lvlTM == null){ _lvlTM = WSGSpriteManager.CreateTextMesh(); _lvlTM.name = "LVL TM"; }
			
			return _lvlTM; 
		}
	}

	public WSGTextMesh	infoTM { 	get 
		{ 
			if(_infoTM == null){ _infoTM = WSGSpriteManager.CreateTextMesh(); _infoTM.name = "Info TM"; }
			
			return _infoTM; 
		}
	}

#region character
	/// <summary>
	/// Assigned only in Init; every update, damage and EXP method dereferences it.
	/// </summary>
	private Character _character = null;
	public Character character {	get
		{
		return _character; 
		}
	}
#endregion
	
#region id
	[SerializeField]
	private int _id = -1;
	/// <summary>
	/// Both IDs keep their defaults until SetID writes them.
	/// </summary>
	public int ID { get { return _id; } }

	[SerializeField]
	private string _idString = string.Empty;

	public string IDString { get { return _idString;  } }
#endregion

#region colliders
	//NOTE: The colliders for these portraits are all of the same dimension.
	//It makes it easier and faster than having the colliders match each sprites dimensions
	
	[SerializeField]
	private BoxCollider _myCollider = null;
	/// <summary>
	/// Returns the cached collider, otherwise an existing BoxCollider on this GameObject, otherwise
	/// a newly added one.
	/// </summary>
	public BoxCollider MyCollider { get 
		{ if(_myCollider == null){ _myCollider = GetComponent<BoxCollider>(); if(_myCollider == null){ _myCollider = gameObject.AddComponent<BoxCollider>();  }}

			return _myCollider; 
		}
	}
	
	[SerializeField]
	private bool _isbutton = false;
	
	/// <summary>
	/// Turning the flag on sizes the collider to the background and moves the GameObject onto the
	/// UI layer. Turning it off returns the GameObject to layer 0 and disables the collider.
	/// </summary>
	public bool IsButton { get { return _isbutton; } 
		set 
		{ _isbutton = value;
			
			// The null check only re-enables a collider that already exists. If MyCollider has to
			// add one on the next line, it arrives enabled, as Unity components do by default.
			if(_isbutton)
			{
				if(_myCollider != null)
				{
					_myCollider.enabled = true;
				}
				
				// The collider is centred on the portrait and takes the background's size as it is
				// at the moment the flag is set.
				MyCollider.size = bg.Size;
				MyCollider.center = Vector3.zero;
				gameObject.layer = DemonRebellionStatic.GAMEOBJECT_UI_LAYER; 
			}else
			{
				gameObject.layer = 0;
				
				if(_myCollider != null)
				{
					_myCollider.enabled = false;
				}
			}
		}
	}
#endregion

#region update values
	/// <summary>
	/// Last HP and max HP that were drawn. They are compared every frame so the text and bar are
	/// rewritten only on a change.
	/// </summary>
	private float _currentHPValue = 0;
	private float _currentMaxHPValue = 0;
	
	private float _currentMPValue = 0;
	private float _currentMaxMPValue = 0;
	
	/// <summary>
	/// True while the EXP count-down tween runs; Update feeds EXP to the character only during that
	/// time.
	/// </summary>
	private bool _isUpdatingEXPBar = false;
	public bool IsUpdatingEXPBar { get { return _isUpdatingEXPBar; } }
	
	/// <summary>
	/// _amountOfEXPEarned is the total for the current tween, _expTweenValue counts from that total
	/// down to 0, and _expGiven is how much has already been passed to the character.
	/// </summary>
	private int _amountOfEXPEarned = 0;
	private int _expTweenValue = 0;
	private int _expGiven = 0;
	/// <summary>
	/// Throttles the EXP increase sound so it plays at most once per cooldown period rather than
	/// every frame.
	/// </summary>
	private WSGCooldown _sfxCD = null;
#endregion
	
#region cycle
	private WSGCooldown	_cycleCD	= null;
	/// <summary>
	/// Texts the info line rotates through, keyed by kind. The NAME entry is added in Init and no
	/// method removes it, so after Init the dictionary always holds at least one entry.
	/// </summary>
	private Dictionary<CycleInfo, string>	_cycleInfoTMDict = new Dictionary<CycleInfo, string>();
	
	/// <summary>
	/// Last buff and status values seen. Each Update*Cycles method acts only when the character's
	/// value differs from its cache, and starting at 0 or false means a neutral state adds no
	/// entry.
	/// </summary>
	private float _cachedAtkValue = 0;
	private float _cachedCritValue = 0;
	private float _cachedDefValue = 0;
	private float _cachedMagValue = 0;
	private float _cachedSpdValue = 0;
	
	private float _cachedPoisonedValue = 0;
	private float _cachedBurnedValue = 0;
	private float _cachedBerserkValue = 0;
	
	private bool _cachedFrozenValue = false;
	private bool _cachedParalyzedValue = false;
	
	private bool _cachedDefendValue = false;
	
	private bool _cachedConfusedValue = false;
	private bool _cachedStoppedValue = false;
	private bool _cachedProvokedValue = false;
	
	/// <summary>
	/// The point caches use -1 to mark "reminder off", so leaving that state always differs from
	/// the character's point count and forces a fresh check.
	/// </summary>
	private float _cachedStatPointsValue = 0;
	private float _cachedSkillPointsValue = 0;
	
	/// <summary>
	/// Position, in the dictionary's key list, of the text currently shown.
	/// </summary>
	private int _cycleCounter = 0;
#endregion
	
#region text damage
	/// <summary>
	/// Delays the extra text passed to TextDamageAndShake; it is created on first use.
	/// </summary>
	private WSGCooldown _dmgAndTextCD = null;
	private string _dmgAndTextStr;
	private Color _dmgAndTextColor;
#endregion
	
	/// <summary>
	/// Current shake tween. Its OnKill callback clears this field, so Shake can tell whether a
	/// shake is still running.
	/// </summary>
	private Tweener _tweener = null;
	
	private Transform _myTransform = null;
	
	public Transform MyTransform { get 
		{ 
			if(_myTransform == null)
			{ 
				_myTransform = transform; 
			}
	        
			return _myTransform; 
		} 
	}
	
	/// <summary>
	/// Resets all tracking state, then builds and positions each part under the background and
	/// draws the first values. Every cache and the cycle dictionary are replaced, so Init can run
	/// again on the same portrait.
	/// </summary>
	public void Init(Character character)
	{
		_sfxCD = new WSGCooldown(0, .05f);
		
		// Set to -1 rather than 0 so a character at 0 HP or MP still differs from the cache and
		// gets drawn by the UpdateHPBar and UpdateMPBar calls below.
		_currentHPValue = -1;
		_currentMPValue = -1;
		_currentMaxHPValue = -1;
		_currentMaxMPValue = -1;
		
		_isUpdatingEXPBar = false;
		_amountOfEXPEarned = 0;
		_expTweenValue = 0;
		_expGiven = 0;
		
		_cycleCounter = 0;
		
		_cycleCD = new WSGCooldown(CYCLE_TIMER, CYCLE_TIMER);
		_cycleInfoTMDict = new Dictionary<CycleInfo, string>();
		
		_cachedAtkValue = 0;
		_cachedCritValue = 0;
		_cachedDefValue = 0;
		_cachedMagValue = 0;
		_cachedSpdValue = 0;
		
		_cachedPoisonedValue = 0;
		_cachedBurnedValue = 0;
		_cachedBerserkValue = 0;
		
		_cachedFrozenValue = false;
		_cachedParalyzedValue = false;
		_cachedDefendValue = false;
		_cachedConfusedValue = false;
		_cachedStoppedValue = false;
		_cachedProvokedValue = false;
		
		_cachedStatPointsValue = 0;
		_cachedSkillPointsValue = 0;
		
		_character = character;
		
		string name = (_character.charDisplayName.Length > MAX_DISPLAY_NAME_CHAR) ? _character.charDisplayName.Substring(0, MAX_DISPLAY_NAME_CHAR) : _character.charDisplayName;
		
		// The background is parented to the portrait root first. Every other part is parented to
		// the background, so the localPositions below are offsets in the background's space.
		bg.MyTransform.parent = MyTransform;
		
		bg.Init("GUI01_Battle_Portrait_BG", true, Vector3.zero,
			SORT_LAYER, MENU_BG_SORT_ORDER,
			DemonRebellionStatic.PORTRAIT_BG_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);

		infoTM.MyTransform.parent = bg.MyTransform;
		
		infoTM.MyTransform.localPosition = new Vector3(70f, 
			25f, 
			0f);

		//name init
		infoTM.Init(name, 
			DemonRebellionStatic.GetFontSize(DemonRebellionStatic.PORTRAIT_INFO_SIZE),
			"MyraidProLight_BoldItalicStrokedata",
			SORT_LAYER, MENU_BG_INFO_SORT_ORDER,
			DemonRebellionStatic.PORTRAIT_INFO_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.MiddleCenter);
		
		hpBar.MyTransform.parent = bg.MyTransform;
		hpBar.MyTransform.localPosition = new Vector3(-8f, 
			-5f,
			0f);
		
		//hp bar init
		hpBar.Init("GUI01_whitesquare", SORT_LAYER, HP_BAR_SORT_ORDER,
			DemonRebellionStatic.HP_BAR_COLOR, DemonRebellionStatic.BAR_BG_COLOR, 
			new Vector2(116f, 13f),
			Vector4.one, new Vector4(3f,3,3,3), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft);
		
		hpTM.MyTransform.parent = bg.MyTransform;
		// Places the HP number at the right end of the bar (bar x plus the width of the bar's
		// border sprite), shifted by HPMP_TEXT_OFFSET from the bar's y.
		hpTM.MyTransform.localPosition = new Vector3(hpBar.MyTransform.localPosition.x + hpBar.borderAreaSlicedSprite.dimensions.x,
			hpBar.MyTransform.localPosition.y + HPMP_TEXT_OFFSET,
			0f);
		
		//hp text init
		hpTM.Init(_character.maxHP.ToString(),
			DemonRebellionStatic.GetFontSize(DemonRebellionStatic.PORTRAIT_HPMP_SIZE),
			"MyraidPro_BoldItalicStrokedata",
			SORT_LAYER, HP_BAR_SORT_ORDER,
			DemonRebellionStatic.HP_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.MiddleLeft);

		mpBar.MyTransform.parent = bg.MyTransform;
		mpBar.MyTransform.localPosition = new Vector3(-8f,
			-28f,
			0f);
		
		//mp bar init
		mpBar.Init("GUI01_whitesquare", SORT_LAYER, MP_BAR_SORT_ORDER,
			DemonRebellionStatic.MP_BAR_COLOR, DemonRebellionStatic.BAR_BG_COLOR,
			new Vector2(116f, 13f),
			Vector4.one, new Vector4(3f,3,3,3), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft);
		
		mpTM.MyTransform.parent = bg.MyTransform;
		mpTM.MyTransform.localPosition = new Vector3(mpBar.MyTransform.localPosition.x + mpBar.borderAreaSlicedSprite.dimensions.x,
			mpBar.MyTransform.localPosition.y + HPMP_TEXT_OFFSET,
			0f);
		
		//mp text init
		mpTM.Init(_character.maxMP.ToString(),
			DemonRebellionStatic.GetFontSize(DemonRebellionStatic.PORTRAIT_HPMP_SIZE),
			"MyraidPro_BoldItalicStrokedata",
			SORT_LAYER, MP_BAR_SORT_ORDER,
			DemonRebellionStatic.MP_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.MiddleLeft);

		portrait.MyTransform.parent = bg.MyTransform;
		
		// Portrait uses sort order 2, between the background and the info text.
		portrait.Init(_character.StatusSpriteName,
			true, Vector3.zero,
			SORT_LAYER, PORTRAIT_SORT_LAYER, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
		
		portrait.MyTransform.localPosition = new Vector3(-81f,
			-1f);
		
		hpBar.SetDrawBorderOnly(false);
		mpBar.SetDrawBorderOnly(false);
		
		// Draws the current HP and MP now instead of waiting for the first Update.
		UpdateHPBar();
		UpdateMPBar();

		// The name is the first entry in the cycle, so the info line shows it whenever no buff,
		// status or reminder is active.
		AddToCycleDict(CycleInfo.NAME, name);
		
		InitEXPBar();
		// The EXP bar is built for every portrait but stays hidden until a caller calls
		// HideEXPBar(false).
		HideEXPBar(true);
		
		// Portraits start unclickable. Only an existing collider is affected, so on a fresh
		// portrait this does nothing.
		DisableCollider();
	}
	
	/// <summary>
	/// Builds the EXP bar, level text and EXP-to-next-level text under the background. The bar is
	/// 275 wide against 116 for HP and MP, and it reuses the HP bar's colour and sort order.
	/// </summary>
	private void InitEXPBar()
	{
		expBar.MyTransform.parent = bg.MyTransform;
		expBar.MyTransform.localPosition = new Vector3(-105,
			-57f,
			0);
		
		expBar.Init("GUI01_whitesquare", SORT_LAYER, HP_BAR_SORT_ORDER,
			DemonRebellionStatic.HP_BAR_COLOR, DemonRebellionStatic.BAR_BG_COLOR, 
			new Vector2(275f, 13f),
			Vector4.one, new Vector4(3f,3,3,3), DemonRebellionStatic.GAMEOBJECT_UI_LAYER, tk2dBaseSprite.Anchor.UpperLeft);
		expBar.SetDrawBorderOnly(false);

		lvlTM.MyTransform.parent = bg.MyTransform;
		lvlTM.MyTransform.localPosition = new Vector3(-173,
			expBar.MyTransform.localPosition.y + HPMP_TEXT_OFFSET,
			0f);
		
		//lvl text init
		lvlTM.Init("LV." + _character.level.ToString("00"),
			DemonRebellionStatic.GetFontSize(28f),
			"MyraidPro_BoldItalicStrokedata",
			SORT_LAYER, HP_BAR_SORT_ORDER,
			DemonRebellionStatic.MP_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.MiddleLeft);
		
		expTM.MyTransform.parent = bg.MyTransform;
		expTM.MyTransform.localPosition = new Vector3(173,
			-23f + expBar.MyTransform.localPosition.y + HPMP_TEXT_OFFSET,
			0f);
		
		//exp text init
		expTM.Init(_character.expToNextLevel.ToString() + " EXP TNL",
			DemonRebellionStatic.GetFontSize(28f),
			"MyraidPro_BoldItalicStrokedata",
			SORT_LAYER, HP_BAR_SORT_ORDER,
			DemonRebellionStatic.MP_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER, TextAnchor.MiddleRight);
		
		// Syncs the bar width and both texts with the character right after they are created.
		UpdateEXPBar();
	}

#region Update
	/// <summary>
	/// Each frame, queued damage text is handled first, then the bars and info line are refreshed,
	/// the sound cooldown advances, and EXP is fed while the tween runs.
	/// </summary>
	private void Update()
	{
		// Runs only when TextDamageAndShake has queued a string; emptying _dmgAndTextStr
		// afterwards keeps it from showing twice.
		if(_dmgAndTextCD != null && !string.IsNullOrEmpty(_dmgAndTextStr))
		{
			if(_dmgAndTextCD.IsReady())
			{
				//clean up
				if(character != null && character.currentHP <= 0)
				{
					_dmgAndTextStr = string.Empty;
				}else
				{
					// Shaking is off here because TakeDamage already shook the portrait when the
					// hit landed.
					DisplayTextAndShake(_dmgAndTextStr, _dmgAndTextColor, false);
					_dmgAndTextStr = string.Empty;
				}
			}else
			{
				_dmgAndTextCD.UpdateCD();
			}
		}
		
		UpdateHPBar();
		UpdateMPBar();
		UpdateInfoTM();
		
		if(!_sfxCD.IsReady())
		{
			_sfxCD.UpdateCD();
		}
		
		if(_isUpdatingEXPBar)
		{
			UpdateEXPTween();	
		}
	}
	
	/// <summary>
	/// Rewrites the HP text and fill only when current or max HP changed. The fill comes from
	/// hpInPercent, and the portrait takes the dead colour at 0 HP or below and white otherwise.
	/// </summary>
	private void UpdateHPBar()
	{
		if(_currentHPValue != character.currentHP || _currentMaxHPValue != character.maxHP)
		{
			_currentHPValue = character.currentHP;
			_currentMaxHPValue = character.maxHP;
			
			DemonRebellionStatic.SetHPText(character, hpTM);
			
			hpBar.SetContentWidthDimensions(character.hpInPercent);
			
			if(character.currentHP <= 0)
			{
				portrait.color = DemonRebellionStatic.DEAD_PORTRAIT_COLOR;
			}else
			{
				portrait.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Same change check for MP, without any tint.
	/// </summary>
	private void UpdateMPBar()
	{
		if(_currentMPValue != character.currentMP || _currentMaxMPValue != character.maxMP)
		{
			_currentMPValue = character.currentMP;
			_currentMaxMPValue = character.maxMP;
			
			DemonRebellionStatic.SetMPText(character, mpTM);
			
			mpBar.SetContentWidthDimensions(character.mpInPercent);

		}
	}
	
	/// <summary>
	/// Once per cycle cooldown, this refreshes every buff, status and reminder entry, then moves to
	/// the next key and shows its text. For example, with NAME and ATK_UP present and the counter
	/// at 1, the counter becomes 2, exceeds the last index 1, wraps to 0, and the text at key
	/// position 0 is shown.
	/// </summary>
	private void UpdateInfoTM()
	{
		if(_cycleCD.IsReady())
		{
			UpdateAtkCycles();
			UpdateCritCycles();
			UpdateDefCycles();
			UpdateMagCycles();
			UpdateSpdCycles();
			
			UpdatePoisonedCycles();
			UpdateBurnedCycles();
			UpdateBerserkCycles();
			
			
			UpdateFrozenCycles();
			UpdateParalyzedCycles();
			
			UpdateDefendCycles();
			
			UpdateConfusedCycles();
			UpdateStoppedCycles();
			UpdateProvokedCycles();
			
			UpdateStatPointsCycles();
			UpdateSkillPointsCycles();
			
			_cycleCounter = _cycleCounter + 1;
			
			// The wrap check runs after this tick's adds and removals, so the index stays in range
			// even when the dictionary just shrank.
			if(_cycleCounter > _cycleInfoTMDict.Keys.Count - 1)
			{
				_cycleCounter = 0;
			}
			
			// Key order is taken from enumerating the dictionary at this moment.
			infoTM.text = _cycleInfoTMDict[_cycleInfoTMDict.Keys.ToList()[_cycleCounter]];
			_cycleCD.SetCDToMax();
		}else
		{
			_cycleCD.UpdateCD();
		}
	}
	
	/// <summary>
	/// A positive atkBuff shows the up tag and drops the down tag, a negative one does the reverse,
	/// and zero drops both. Crit, def, mag and spd below follow the same rule.
	/// </summary>
	private void UpdateAtkCycles()
	{
		if(_cachedAtkValue != character.atkBuff)
		{
			_cachedAtkValue = character.atkBuff;
			
			if(_cachedAtkValue > 0)
			{
				RemoveFromCycleDict(CycleInfo.ATK_DOWN);
				AddToCycleDict(CycleInfo.ATK_UP, "^C58CEFFFF+ATK");
				
			}else if(_cachedAtkValue < 0)
			{
				RemoveFromCycleDict(CycleInfo.ATK_UP);
				AddToCycleDict(CycleInfo.ATK_DOWN, "^CFF3A3EFF-ATK");
			}else
			{
				RemoveFromCycleDict(CycleInfo.ATK_DOWN);
				RemoveFromCycleDict(CycleInfo.ATK_UP);
			}
		}
	}
	
	private void UpdateCritCycles()
	{
		if(_cachedCritValue != character.critBuff)
		{
			_cachedCritValue = character.critBuff;
			
			
			if(_cachedCritValue > 0)
			{
				RemoveFromCycleDict(CycleInfo.CRIT_DOWN);
				AddToCycleDict(CycleInfo.CRIT_UP, "^C58CEFFFF+CRIT");
				
			}else if(_cachedCritValue < 0)
			{
				RemoveFromCycleDict(CycleInfo.CRIT_UP);
				AddToCycleDict(CycleInfo.CRIT_DOWN, "^CFF3A3EFF-CRIT");
			}else
			{
				RemoveFromCycleDict(CycleInfo.CRIT_DOWN);
				RemoveFromCycleDict(CycleInfo.CRIT_UP);
			}
		}
	}
	
	private void UpdateDefCycles()
	{
		if(_cachedDefValue != character.defBuff)
		{
			_cachedDefValue = character.defBuff;
			
			if(_cachedDefValue > 0)
			{
				RemoveFromCycleDict(CycleInfo.DEF_DOWN);
				AddToCycleDict(CycleInfo.DEF_UP, "^C58CEFFFF+DEF");
				
			}else if(_cachedDefValue < 0)
			{
				RemoveFromCycleDict(CycleInfo.DEF_UP);
				AddToCycleDict(CycleInfo.DEF_DOWN, "^CFF3A3EFF-DEF");
			}else
			{
				RemoveFromCycleDict(CycleInfo.DEF_DOWN);
				RemoveFromCycleDict(CycleInfo.DEF_UP);
			}
		}
	}
	
	private void UpdateMagCycles()
	{
		if(_cachedMagValue != character.magBuff)
		{
			_cachedMagValue = character.magBuff;
			
			if(_cachedMagValue > 0)
			{
				RemoveFromCycleDict(CycleInfo.MAG_DOWN);
				AddToCycleDict(CycleInfo.MAG_UP, "^C58CEFFFF+MAG");
				
			}else if(_cachedMagValue < 0)
			{
				RemoveFromCycleDict(CycleInfo.MAG_UP);
				AddToCycleDict(CycleInfo.MAG_DOWN, "^CFF3A3EFF-MAG");
			}else
			{
				RemoveFromCycleDict(CycleInfo.MAG_DOWN);
				RemoveFromCycleDict(CycleInfo.MAG_UP);
			}
		}
	}
	
	private void UpdateSpdCycles()
	{
		if(_cachedSpdValue != character.spdBuff)
		{
			_cachedSpdValue = character.spdBuff;
			
			if(_cachedSpdValue > 0)
			{
				RemoveFromCycleDict(CycleInfo.SPD_DOWN);
				AddToCycleDict(CycleInfo.SPD_UP, "^C58CEFFFF+SPD");
				
			}else if(_cachedSpdValue < 0)
			{
				RemoveFromCycleDict(CycleInfo.SPD_UP);
				AddToCycleDict(CycleInfo.SPD_DOWN, "^CFF3A3EFF-SPD");
			}else
			{
				RemoveFromCycleDict(CycleInfo.SPD_DOWN);
				RemoveFromCycleDict(CycleInfo.SPD_UP);
			}
		}
	}
	
	/// <summary>
	/// Counted statuses show their tag while above 0; the boolean statuses further down show theirs
	/// while true.
	/// </summary>
	private void UpdatePoisonedCycles()
	{
		if(_cachedPoisonedValue != character.poisoned)
		{
			_cachedPoisonedValue = character.poisoned;
			
			if(_cachedPoisonedValue > 0)
			{
				AddToCycleDict(CycleInfo.POISONED, "^CFF3A3EFFPOISONED");
			}else
			{
				RemoveFromCycleDict(CycleInfo.POISONED);
			}
		}
	}
	
	private void UpdateBurnedCycles()
	{
		if(_cachedBurnedValue != character.burned)
		{
			_cachedBurnedValue = character.burned;
			
			if(_cachedBurnedValue > 0)
			{
				AddToCycleDict(CycleInfo.BURNED, "^CFF3A3EFFBURNED");
			}else
			{
				RemoveFromCycleDict(CycleInfo.BURNED);
			}
		}
	}
	
	private void UpdateBerserkCycles()
	{
		if(_cachedBerserkValue != character.berserk)
		{
			_cachedBerserkValue = character.berserk;
			
			if(_cachedBerserkValue > 0)
			{
				AddToCycleDict(CycleInfo.BERSERK, "^C58CEFFFFBERSERK");
			}else
			{
				RemoveFromCycleDict(CycleInfo.BERSERK);
			}
		}
	}
	
	private void UpdateConfusedCycles()
	{
		if(_cachedConfusedValue != character.confused)
		{
			_cachedConfusedValue = character.confused;
			
			if(_cachedConfusedValue)
			{
				AddToCycleDict(CycleInfo.CONFUSED, "^CFF3A3EFFCONFUSED");
			}else
			{
				RemoveFromCycleDict(CycleInfo.CONFUSED);
			}
		}
	}
	
	private void UpdateFrozenCycles()
	{
		if(_cachedFrozenValue != character.frozen)
		{
			_cachedFrozenValue = character.frozen;
			
			if(_cachedFrozenValue)
			{
				AddToCycleDict(CycleInfo.FROZEN,  "^CFF3A3EFFFROZEN");
			}else
			{
				RemoveFromCycleDict(CycleInfo.FROZEN);
			}
		}
	}
	
	private void UpdateParalyzedCycles()
	{
		if(_cachedParalyzedValue != character.paralyzed)
		{
			_cachedParalyzedValue = character.paralyzed;
			
			if(_cachedParalyzedValue)
			{
				AddToCycleDict(CycleInfo.PARALYZED,  "^CFF3A3EFFPARALYZED");
			}else
			{
				RemoveFromCycleDict(CycleInfo.PARALYZED);
			}
		}
	}
	
	private void UpdateDefendCycles()
	{
		if(_cachedDefendValue != character.isDefending)
		{
			_cachedDefendValue = character.isDefending;
			
			if(_cachedDefendValue)
			{
				AddToCycleDict(CycleInfo.DEFEND, "^C58CEFFFFDEFENDING");
			}else
			{
				RemoveFromCycleDict(CycleInfo.DEFEND);
			}
		}
	}

	private void UpdateStoppedCycles()
	{
		if(_cachedStoppedValue != character.isStopped)
		{
			_cachedStoppedValue = character.isStopped;
			
			if(_cachedStoppedValue)
			{
				AddToCycleDict(CycleInfo.STOPPED,"^CFF3A3EFFSTOPPED");
			}else
			{
				RemoveFromCycleDict(CycleInfo.STOPPED);
			}
		}
	}
	
	private void UpdateProvokedCycles()
	{
		if(_cachedProvokedValue != character.isProvoked)
		{
			_cachedProvokedValue = character.isProvoked;
			
			if(_cachedProvokedValue)
			{
				AddToCycleDict(CycleInfo.PROVOKED,"^CFF3A3EFFPROVOKED");
			}else
			{
				RemoveFromCycleDict(CycleInfo.PROVOKED);
			}
		}
	}

	/// <summary>
	/// The stat point reminder appears only outside battle and only when the reminder setting is
	/// neither Disable nor Skills. Otherwise the entry is removed and the cache is set to -1, once.
	/// </summary>
	private void UpdateStatPointsCycles()
	{
		//only update when not battling
		if(BattleManager.Instance.isBattling ||
		   DemonRebellion.Instance.ConfigSettings.pointReminder == WSDCWSettings.PointReminder.Disable ||
		   DemonRebellion.Instance.ConfigSettings.pointReminder == WSDCWSettings.PointReminder.Skills)
		{
			if(_cachedStatPointsValue != -1)
			{
				_cachedStatPointsValue = -1;
				
				RemoveFromCycleDict(CycleInfo.UNUSED_STAT_POINTS);
			}
			
			return;
		}
		
		// For example, on leaving battle with 3 unspent points, the cache of -1 differs from 3, so
		// the tag is added again.
		if(_cachedStatPointsValue != character.statPoints)
		{
			_cachedStatPointsValue = character.statPoints;
			
			if(_cachedStatPointsValue > 0)
			{
				AddToCycleDict(CycleInfo.UNUSED_STAT_POINTS,"^CFF3A3EFFSTAT POINTS!");
				
			}else
			{
				RemoveFromCycleDict(CycleInfo.UNUSED_STAT_POINTS);
			}
		}
	}
	
	/// <summary>
	/// Mirrors the stat reminder, but is suppressed when the setting is Disable or Stats.
	/// </summary>
	private void UpdateSkillPointsCycles()
	{
		//only update when not battling
		if(BattleManager.Instance.isBattling ||
		   DemonRebellion.Instance.ConfigSettings.pointReminder == WSDCWSettings.PointReminder.Disable ||
		   DemonRebellion.Instance.ConfigSettings.pointReminder == WSDCWSettings.PointReminder.Stats)
		{
			if(_cachedSkillPointsValue != -1)
			{
				_cachedSkillPointsValue = -1;
				
				RemoveFromCycleDict(CycleInfo.UNUSED_SKILL_POINTS);
			}
			
			return;
		}
		
		if(_cachedSkillPointsValue != character.skillPoints)
		{
			_cachedSkillPointsValue = character.skillPoints;
			
			if(_cachedSkillPointsValue > 0)
			{
				AddToCycleDict(CycleInfo.UNUSED_SKILL_POINTS, "^CFF3A3EFFSKILL POINTS!");
				
			}else
			{
				RemoveFromCycleDict(CycleInfo.UNUSED_SKILL_POINTS);
			}
		}
	}
	
	/// <summary>
	/// Adding a key that is already present keeps the first text. Each key is always paired with
	/// the same string here, so repeated adds change nothing.
	/// </summary>
	private void AddToCycleDict(CycleInfo key, string strToCycle)
	{
		if(!_cycleInfoTMDict.ContainsKey(key))
		{
			_cycleInfoTMDict.Add(key, strToCycle);
		}
	}
	
	/// <summary>
	/// Removing a key that is not present is ignored.
	/// </summary>
	private void RemoveFromCycleDict(CycleInfo key)
	{
		if(_cycleInfoTMDict.ContainsKey(key))
		{
			_cycleInfoTMDict.Remove(key);
		}
	}
	
#endregion
	
#region EXP
	/// <summary>
	/// Syncs the display, truncates the amount to int (12.9 becomes 12), then tweens _expTweenValue
	/// from that amount down to 0 over two seconds. At level 99 or above it returns at once and no
	/// EXP is given.
	/// </summary>
	public void UpdateEXPBar(float exp)
	{
		if(character.level >= 99)
		{
			return;
		}
		
		UpdateEXPBar();
		
		_isUpdatingEXPBar = true;
		_amountOfEXPEarned = (int)exp;
		_expTweenValue = _amountOfEXPEarned;
		
		DOTween.To( ()=> _expTweenValue , x => _expTweenValue = x, 0, 2f).OnComplete(ExpTweenComplete);
	}
	
	/// <summary>
	/// The last step has to run here: once the flag is cleared, Update stops calling
	/// UpdateEXPTween, so the final slice of EXP would otherwise never be given.
	/// </summary>
	private void ExpTweenComplete()
	{
		UpdateEXPTween();
		
		_isUpdatingEXPBar = false;
	}
	
	/// <summary>
	/// Gives the character the EXP the tween has passed since the previous call. For example, with
	/// 100 earned, the tween at 70 and 20 given so far: passed is 30, the difference is 10,
	/// GiveEXP(10) runs and the given total becomes 30. At completion the tween reads 0, so the
	/// rest up to 100 is given.
	/// </summary>
	private void UpdateEXPTween()
	{
		int currentExpTW = _amountOfEXPEarned - _expTweenValue;
		
		int expDiff = currentExpTW - _expGiven;
		
		_expGiven += expDiff;
		
		// On frames where the integer tween value has not moved, nothing is given and no sound
		// plays.
		if(expDiff > 0)
		{
			character.GiveEXP(expDiff, true);
			
			UpdateEXPBar();
			
			if(_sfxCD.IsReady())
			{
				WSAudioManager.Instance.PlaySFX(WSAudioManager.SfxAudioName.sfx_xp_bar_increase,
					DemonRebellion.Instance.ConfigSettings.sfx_xp_bar_increase, false, false, false);
				_sfxCD.SetCDToMax();
			}
		}
	}
	
	/// <summary>
	/// Redraws the EXP fill from nextEXPPercent and both texts from the character's current values.
	/// It also runs after each EXP slice, so level changes show while the tween runs.
	/// </summary>
	public void UpdateEXPBar()
	{
		expBar.SetContentWidthDimensions(character.nextEXPPercent);
		expTM.text = character.expToNextLevel.ToString() + " EXP TNL";
		lvlTM.text = "LV." + character.level.ToString();
	}
	
#endregion
	
#region damage shake
	/// <summary>
	/// Applies a hit with its feedback and returns the damage the character reports taking. Crits
	/// multiply by critDmg and round with Mathf.Round, so 13 × 1.4 = 18.2 becomes 18; normal hits
	/// pass through unrounded. The damage text shows the returned figure, not the requested one, in
	/// yellow for crits and red otherwise.
	/// </summary>
	public float TakeDamage(float amount, bool isCrit, float critDmg, bool ignoreDef = false, bool dontGoBelow1HP = false)
	{
		float dmg = isCrit ? Mathf.Round(amount * critDmg) : amount; //Crit attack properly
		
		float totalDmgTaken = character.TakeDamage(dmg, ignoreDef, dontGoBelow1HP); //take damage
		
		Color critColor = isCrit ? Color.yellow :
			Color.red;
		
		//pool damage text
		PoolManager.CreateDamageText().Init(MyTransform.position, totalDmgTaken.ToString(),
			critColor);

		//sfx
		WSAudioManager.SfxAudioName sfx = (isCrit ? WSAudioManager.SfxAudioName.sfx_damage_critical :
		                                   WSAudioManager.SfxAudioName.sfx_damage);

		float vol = isCrit ? DemonRebellion.Instance.ConfigSettings.sfx_damage_critical :
			DemonRebellion.Instance.ConfigSettings.sfx_damage;

		WSAudioManager.Instance.PlaySFX(sfx, vol, false, false, true);
		
		Shake(); //battle portrait shake

		return totalDmgTaken;
    }
	
	/// <summary>
	/// Spawns pooled text at the portrait's world position. Shaking is optional so Update can show
	/// delayed text without a second shake.
	/// </summary>
	public void DisplayTextAndShake(string txt, Color color, bool shake = true)
	{
		//pool string text
		PoolManager.CreateDamageText().Init(MyTransform.position, txt, color);

		if(shake)
		{
			Shake();
		}
	}
	
	/// <summary>
	/// Applies the damage immediately but queues txt until _dmgAndTextCD is ready. A second call
	/// before then resets the cooldown to its maximum and replaces the text and colour, so only the
	/// latest text is shown.
	/// </summary>
	public float TextDamageAndShake(float amount, bool isCrit, float critDmg, string txt, Color color)
	{
		if(_dmgAndTextCD == null)
		{
			_dmgAndTextCD = new WSGCooldown(.5f, .5f);
		}else
		{
			_dmgAndTextCD.SetCDToMax();
		}
		
		_dmgAndTextStr = txt;
		_dmgAndTextColor = color;
		
		return TakeDamage(amount, isCrit, critDmg);
	}
	
	/// <summary>
	/// Completes any running shake first, which fires its ShakeComplete. Only then is the character
	/// marked busy again; in the reverse order, isBusyShaking would end up false during the new
	/// shake.
	/// </summary>
	private void Shake()
	{
		if(_tweener != null)
		{
			_tweener.Complete();
		}
		
		character.isBusyShaking = true;
		
		// Shakes for 0.5 seconds with strength 25 on x and y only, 15 vibrations and randomness
		// 45, without snapping to whole units.
		_tweener = MyTransform.DOShakePosition(0.5f, new Vector3(25f, 25f, 0f),
			15, 45f, false).OnComplete(ShakeComplete).OnKill(()=>_tweener = null);
	}
	
	/// <summary>
	/// Runs when a shake finishes, or when a new Shake completes the previous one early.
	/// </summary>
	private void ShakeComplete()
	{
		character.isBusyShaking = false;
	}
#endregion
	
#region border
	
	/// <summary>
	/// Checks the field rather than the property, so the first call creates the border parented to
	/// the portrait root and later calls reactivate it. Both paths re-run Init with a sort order
	/// one above the background.
	/// </summary>
	public void ShowBorder()
	{
		if(_border == null)
		{
			border.MyTransform.parent = MyTransform;
			
			//Show border for current active character
			border.Init("GUI01_Battle_Portrait_BG_Border", true, Vector3.zero,
				SORT_LAYER, bg.SortingOrder + 1,
				DemonRebellionStatic.THEME_MAIN_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
		}else
		{
			border.gameObject.SetActive(true);
			border.Init("GUI01_Battle_Portrait_BG_Border", true, Vector3.zero,
				SORT_LAYER, bg.SortingOrder + 1,
				DemonRebellionStatic.THEME_MAIN_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
		}
	}
	
	/// <summary>
	/// Only deactivates a border that already exists; it is never created here.
	/// </summary>
	public void HideBorder()
	{
		//Hide border since character is oot
		if(_border != null)
		{
			border.gameObject.SetActive(false);
		}
	}
#endregion
	
	/// <summary>
	/// Toggles the bar, level text and EXP text together. Reading the properties creates any part
	/// that is missing.
	/// </summary>
	public void HideEXPBar(bool isHidden)
	{
		expBar.gameObject.SetActive(!isHidden);
		lvlTM.gameObject.SetActive(!isHidden);
		expTM.gameObject.SetActive(!isHidden);
	}
	
	/// <summary>
	/// Spaces are removed from the string ID, so "Hero Two" is stored as "HeroTwo".
	/// </summary>
	public void SetID(string strID, int intID = -1)
	{
		_id = intID;
		
		_idString = strID.Replace(" ", string.Empty);
	}
	
	/// <summary>
	/// Both methods touch only an existing collider; the IsButton setter is what creates one.
	/// </summary>
	public void DisableCollider()
	{
		if(_myCollider != null)
		{
			_myCollider.enabled = false;
		}
	}
	
	public void EnableCollider()
	{
		if(_myCollider != null)
		{
			_myCollider.enabled = true;
		}
	}

	/// <summary>
	/// Returns each created part to its pool and nulls its field, so the lazy properties build new
	/// parts on the next Init. The character, the caches and the collider are left as they are.
	/// </summary>
	public void Recycle()
	{
		if(_bg != null)
		{
			_bg.Recycle();
			_bg = null;
		}
		
		if(_border != null)
		{
			_border.Recycle();
			_border = null;
		}
		
		if(_portrait != null)
		{
			_portrait.Recycle();
			_portrait = null;
		}
		
		if(_hpBar != null)
		{
			_hpBar.Recycle(false);
			_hpBar = null;
		}
		
		if(_mpBar != null)
		{
			_mpBar.Recycle(false);
			_mpBar = null;
		}
		
		if(_hpTM != null)
		{
			_hpTM.Recycle();
			_hpTM = null;
		}
		
		if(_mpTM != null)
		{
			_mpTM.Recycle();
			_mpTM = null;
		}
		
		if(_infoTM != null)
		{
			_infoTM.Recycle();
			_infoTM = null;
		}
		
		//EXP BAR
		if(_expBar != null)
		{
			_expBar.Recycle(false);
			_expBar = null;
		}
		
		if(_lvlTM != null)
		{
			_lvlTM.Recycle();
			_lvlTM = null;
		}
		
		if(_expTM != null)
		{
			_expTM.Recycle();
			_expTM = null;
		}
    }
	
	/// <summary>
	/// Creates a bare GameObject carrying the component. Update reads _sfxCD, _cycleCD and
	/// character, which only Init assigns, so Init must run before the first frame update.
	/// </summary>
	public static BattlePortrait CreateBattlePortrait()
	{	
		BattlePortrait p = new GameObject("BattlePortrait").AddComponent<BattlePortrait>();

		return p;
	}
}
