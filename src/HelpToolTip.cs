/*
 * Shows a one-line help bar made of a sliced background, a question-mark icon and a text mesh.
 * Each part is created by its property on first access and parented under this object. Init marks
 * the bar active, re-initialises the background and icon with their positions, and sets the text.
 * Recycle calls Recycle on every part that exists and clears the fields, so the next Init creates
 * fresh parts through the properties.
 */
using UnityEngine;

public class HelpToolTip : MonoBehaviour
{
    private const float HELP_TEXT_PADDING = 100f;
    private const int DEFAULT_SORT_ORDER = 10;

	[SerializeField]
	private Transform _myTransform;
	public Transform MyTransform{
		get{
			if(_myTransform == null){
				_myTransform = transform;
			}
			return _myTransform;
		}
	}
    
    [SerializeField]
    private WSGSprite _helpIcon;

    public WSGSprite helpIcon{
        get{
            // Created on first read. Recycle nulls the field, so a later read creates a new
            // sprite.
            if(_helpIcon == null){
                _helpIcon = WSGSpriteManager.CreateSprite();
                _helpIcon.MyTransform.parent = MyTransform;
            }

            return _helpIcon;
        }
    }

    [SerializeField]
    private WSGTextMesh _helpTM;

    public WSGTextMesh helpTM{
        get{
            if(_helpTM == null){

                _helpTM = WSGSpriteManager.CreateTextMesh();
                _helpTM.MyTransform.parent = MyTransform;
                // The text x is the icon's local x plus HELP_TEXT_PADDING, read only once, when
                // the mesh is created. Init reads helpTM only after initialising the icon, so the
                // offset is taken from the icon at that point.
                _helpTM.MyTransform.localPosition = new Vector3(helpIcon.MyTransform.localPosition.x + HELP_TEXT_PADDING, -30f, 0f);

                _helpTM.Init(string.Empty,
                    DemonRebellionStatic.GetFontSize(50f),
                    "MyraidPro_Bolddata",
                    "UI",
                    11,
                    DemonRebellionStatic.THEME_MAIN_COLOR,
                    5,
                    TextAnchor.MiddleLeft
                );
  
            }

            return _helpTM;
        }
    }

    [SerializeField]
    private WSGSlicedSprite _tooltipBG;

    public WSGSlicedSprite tooltipBG{
        get{
            if(_tooltipBG == null){

                _tooltipBG = WSGSpriteManager.CreateSlicedSprite();

                _tooltipBG.Init(
                    "GUI01_whitesquare",
                    true,
                    Vector3.zero,
                    "UI",
                    DEFAULT_SORT_ORDER,
                    DemonRebellionStatic.PORTRAIT_BG_COLOR,
                    5
                );
                // The bar is 1920 by 60 with a centre anchor. Init later uses the 60 height to
                // place the bar at y = -60 / 2 = -30.
                _tooltipBG.SetDimensions(1920f, 60f, tk2dBaseSprite.Anchor.MiddleCenter);

                _tooltipBG.SetBorder(1f,1f,1f,1f,false);
                _tooltipBG.MyTransform.parent = MyTransform;

            }

            return _tooltipBG;
        }
    }

    private bool _isActive = false;

    public bool IsActive{
        get{
            return _isActive;
        }
    }

    /// <summary>
    /// The tooltipBG property is evaluated before the call's arguments. _tooltipBG is therefore
    /// already non-null when its dimensions are read for the y offset.
    /// </summary>
    public void Init(
        string tooltipStr
    ){
        _isActive = true;
        
        tooltipBG.Init(
            "GUI01_whitesquare",
            true,
            new Vector3(
                960f,
                -_tooltipBG.dimensions.y / 2f,
                0f
            ),
            "UI",
            DEFAULT_SORT_ORDER,
            DemonRebellionStatic.PORTRAIT_BG_COLOR,
            5
        );

        helpIcon.Init(
            "GUI01_QMark_Bubble",
            true,
            new Vector3(60f, -29f, 0f),
            "UI",
            11,
            DemonRebellionStatic.THEME_MAIN_COLOR,
            5
        );

        helpTM.text = tooltipStr;
    }

    /// <summary>
    /// Each part is recycled only if its field is set, so calling this twice, or before Init, skips
    /// the missing parts.
    /// </summary>
    public void Recycle(){
        if(_helpIcon != null){
            _helpIcon.Recycle();
            _helpIcon = null;
        }

        if(_helpTM != null){
            _helpTM.Recycle();
            _helpTM = null;
        }

        if(_tooltipBG != null){
            _tooltipBG.Recycle();
            _tooltipBG = null;
        }

        _isActive = false;
    }

    /// <summary>
    /// The new tooltip starts with no parts. They are created when Init first reads the properties.
    /// </summary>
    public static HelpToolTip CreateHelpToolTip(){
        HelpToolTip ht = new GameObject("HelpToolTip").AddComponent<HelpToolTip>();
        return ht;
    }
}
