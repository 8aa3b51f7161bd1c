/*
 * Shows one line of a conversation at the bottom of the screen and follows the chain of lines
 * linked by next keys. Init records the line as seen and swaps key placeholders for the player's
 * bound keys. A line with '#' choices goes to the confirmation box; otherwise Init lays out the
 * speaker name and wrapped text over a dim background. Update advances the chain on the confirm
 * key by calling Init again with the next parsed line. CloseMenu recycles the meshes and clears
 * the line, so a later Init rebuilds everything.
 */
using UnityEngine;

using System;

[System.Serializable]
public class ChatMenu : Menu
{
    public delegate void OnPressEvent(WSGTextMesh txtBtn);
    public event OnPressEvent menuItemEvent;

    public delegate void OnHoverEvent(WSGTextMesh txtBtn);
    public event OnHoverEvent menuHoverEvent;

    [SerializeField]
    private WSGTextMesh _convoNameTM;
    /// <summary>
    /// Lazily creates the text mesh and parents it under this menu so it moves with it; CloseMenu
    /// nulls the field, so the next access after closing creates a fresh one.
    /// </summary>
    public WSGTextMesh convoNameTM
    {
        get
        {
            if (_convoNameTM == null)
            {
                _convoNameTM = WSGSpriteManager.CreateTextMesh();
                _convoNameTM.MyTransform.parent = this.MyTransform;
            }
            return _convoNameTM;
        }
    }

    [SerializeField]
    private WSGTextMesh _convoTM;
    public WSGTextMesh convoTM
    {
        get
        {
            if (_convoTM == null)
            {
                _convoTM = WSGSpriteManager.CreateTextMesh();
                _convoTM.MyTransform.parent = this.MyTransform;
            }
            return _convoTM;
        }
    }

    [SerializeField]
    private WSGSlicedSprite _convoBGSprite;
    public WSGSlicedSprite convoBGSprite
    {
        get
        {
            if (_convoBGSprite == null)
            {
                _convoBGSprite = WSGSpriteManager.CreateSlicedSprite();
                _convoBGSprite.MyTransform.parent = this.MyTransform;
            }
            return _convoBGSprite;
        }
    }

    private ParsedConvoData _convoData;

    /// <summary>
    /// Init sets this to -1, meaning no choice has been picked for the current line; SelectChoice
    /// sets it.
    /// </summary>
    private int _choiceNumber;
    public int ChoiceNumber { get { return _choiceNumber; } }

    private bool _isActive;
    public bool IsActive { get { return _isActive; } }

    public void Init(ParsedConvoData convoData)
    {
        _choiceNumber = -1;
        this.gameObject.SetActive(true);
        _isActive = true;
        _convoData = convoData;
        this.name = "Chat Menu";

        // Every node shown is recorded, so HasSeenEvent can ask about any point of a chain.
        if (convoData != null && !PlayerController.Instance.playerData.HasSeenEvent(convoData.key))
        {
            PlayerController.Instance.playerData.seenEvents.Add(convoData.key);
        }

        // A null line still opens the menu, showing the literal text "null" with no portrait and
        // no recorded key.
        string textToWrite = convoData == null ? "null" : convoData.text;
        string convoName = convoData == null ? "null" : convoData.displayName;

        // Testing the field rather than the property builds the background once per open. Lines
        // reached through NextConvo reuse it, and it is built again only after CloseMenu recycles
        // it.
        if (_convoBGSprite == null)
        {
            convoBGSprite.Init("GUI01_whitesquare", true, new Vector3(0.0f, 0.0f, 0.0f), DemonRebellion.POPUP_UI_LAYER_STRING, 10, DemonRebellionStatic.DIM_COLOR, DemonRebellionStatic.GAMEOBJECT_UI_LAYER);
            // Anchored at lower left and moved to y -1080, the 1920 by 250 strip runs along the
            // screen bottom under the text placed at y -840 and below.
            convoBGSprite.SetDimensions(1920.0f, 250.0f, tk2dBaseSprite.Anchor.LowerLeft);
            convoBGSprite.SetBorder(1.0f, 1.0f, 1.0f, 1.0f, false);
            convoBGSprite.MyTransform.localPosition = new Vector3(0.0f, -1080.0f);
        }

        // Each known placeholder is replaced by the first binding of the matching keyboard
        // setting, in brackets; any other "$" token is left as it is.
        if (textToWrite.Contains("$"))
        {
            System.Collections.Generic.Dictionary<string, string[]> settingList = DemonRebellion.Instance.ConfigSettings.GetKMControlSettingList();
            if (textToWrite.Contains("$KEY_LEFT"))
            {
                textToWrite = textToWrite.Replace("$KEY_LEFT", "[" + WSGUtility.SpaceBtwnCapAndNums(settingList["KM_LeftKey"][0]) + "]");
            }
            if (textToWrite.Contains("$KEY_UP"))
            {
                textToWrite = textToWrite.Replace("$KEY_UP", "[" + WSGUtility.SpaceBtwnCapAndNums(settingList["KM_UpKey"][0]) + "]");
            }
            if (textToWrite.Contains("$KEY_RIGHT"))
            {
                textToWrite = textToWrite.Replace("$KEY_RIGHT", "[" + WSGUtility.SpaceBtwnCapAndNums(settingList["KM_RightKey"][0]) + "]");
            }
            if (textToWrite.Contains("$KEY_BACK"))
            {
                textToWrite = textToWrite.Replace("$KEY_BACK", "[" + WSGUtility.SpaceBtwnCapAndNums(settingList["KM_BackKey"][0]) + "]");
            }
        }

        // Lines holding '#' carry choices: the options go to the confirmation box, and the
        // remaining prompt text replaces the line only when it is not empty.
        if (textToWrite.Contains("#"))
        {
            string[] options = WSGUtility.ParseChoices(textToWrite);

            string _tempText = WSGUtility.ParseChoicesText(textToWrite);

            MenuController.Instance.SetConfirmationBox("CONVERSATION", ConfirmationBox.ConfirmationFor.ChatChoice, options);

            if (!string.IsNullOrEmpty(_tempText))
            {
                textToWrite = _tempText;
            }
        }

        // Rechecked after the choice step: the portrait, name and text are drawn only when no '#'
        // is left, so a line whose '#' survives shows just the confirmation box.
        if (!textToWrite.Contains("#"))
        {
            if (convoData != null)
            {
                MenuController.Instance.ShowCharSprite(convoData.emotion, convoData.charName, DemonRebellion.UI_LAYER_STRING, 0);
            }

            // With no speaker name the text takes the name's own row at y -840; with a name the
            // text drops 58 units to y -898 so it sits under it.
            if (string.IsNullOrEmpty(convoName))
            {
                convoTM.Init(textToWrite, DemonRebellionStatic.GetFontSize(50.0f), DemonRebellion.SPECIAL_FONT_ASSET, DemonRebellion.POPUP_UI_LAYER_STRING, 11, Color.white, DemonRebellion.CHAT_OPTION_LAYER, TextAnchor.UpperLeft);
                // A wrapping width of 1885 plus the 20-unit left offset ends the text at x 1905,
                // inside the 1920-wide background.
                convoTM.text = WSGUtility.GetFormatedParagraph(convoTM, 1885.0f);
                convoTM.MyTransform.localPosition = new Vector3(20.0f, -840.0f, 0.0f);

                convoNameTM.Init(convoName, DemonRebellionStatic.GetFontSize(50.0f), DemonRebellion.SPECIAL_FONT_ASSET, DemonRebellion.POPUP_UI_LAYER_STRING, 11, DemonRebellionStatic.THEME_MAIN_COLOR, DemonRebellion.CHAT_OPTION_LAYER, TextAnchor.UpperLeft);
                convoNameTM.MyTransform.localPosition = new Vector3(20.0f, -840.0f, 0.0f);
            }
            else
            {
                convoTM.Init(textToWrite, DemonRebellionStatic.GetFontSize(50.0f), DemonRebellion.SPECIAL_FONT_ASSET, DemonRebellion.POPUP_UI_LAYER_STRING, 11, Color.white, DemonRebellion.CHAT_OPTION_LAYER, TextAnchor.UpperLeft);
                convoTM.text = WSGUtility.GetFormatedParagraph(convoTM, 1885.0f);
                convoTM.MyTransform.localPosition = new Vector3(20.0f, -898.0f, 0.0f);

                convoNameTM.Init(convoName, DemonRebellionStatic.GetFontSize(50.0f), DemonRebellion.SPECIAL_FONT_ASSET, DemonRebellion.POPUP_UI_LAYER_STRING, 11, DemonRebellionStatic.THEME_MAIN_COLOR, DemonRebellion.CHAT_OPTION_LAYER, TextAnchor.UpperLeft);
                convoNameTM.MyTransform.localPosition = new Vector3(20.0f, -840.0f, 0.0f);
            }

            MenuController.Instance.RevealCharacterPortraits(false);
        }
    }

    /// <summary>
    /// Stores the picked option before closing, so ChoiceNumber can still be read after the menu
    /// shuts.
    /// </summary>
    public void SelectChoice(int choiceNumber)
    {
        _choiceNumber = choiceNumber;
        CloseMenu();
    }

    protected void Update()
    {
        // While the screen fade runs, this frame's input and the base update are both skipped.
        if(MenuController.Instance.WSGFade.IsTweening)
        {
            return;
        }

        base.Update();
        // Confirm first follows the chain; the last line closes only while
        // MenuController.Instance.IsActive is false, otherwise the key does nothing here.
        if(DemonRebellion.Instance.PressedConfirmKey())
        {
            if(HasNextConvo())
            {
                NextConvo();
            }
            else if(!MenuController.Instance.IsActive)
            {
                CloseMenu();
            }
        }
    }

    /// <summary>
    /// ConvoKeys.NONE marks the end of a chain; with no line loaded there is nothing to follow.
    /// </summary>
    public bool HasNextConvo()
    {
        return _convoData != null && _convoData.nextKey != ConvoKeys.NONE;
    }

    private void NextConvo()
    {
        // Reuses Init, which resets ChoiceNumber to -1, records the new key as seen and keeps the
        // existing background.
        Init(DataManager.Instance.GetParsedConvoData(_convoData.nextKey));
    }

    protected void OnPressMenuItem(WSGTextMesh txtBtn)
    {
        if (menuItemEvent != null)
        {
            menuItemEvent(txtBtn);
        }
    }

    protected void OnHoverMenuItem(WSGTextMesh txtBtn)
    {
        if (menuHoverEvent != null)
        {
            menuHoverEvent(txtBtn);
        }
    }

    /// <summary>
    /// Hover fires every frame the ray hits a text mesh; press fires only on the frame the left
    /// mouse button is released over it.
    /// </summary>
    protected override void InRayCast(Transform target)
    {
        WSGTextMesh menuTxtBtn = target.GetComponent<WSGTextMesh>();
        if (menuTxtBtn != null)
        {
            OnHoverMenuItem(menuTxtBtn);
            if (Input.GetMouseButtonUp(0))
            {
                OnPressMenuItem(menuTxtBtn);
            }
        }

    }

    /// <summary>
    /// Each mesh is recycled and its field nulled, which lets the lazy properties and Init build
    /// new ones on the next open.
    /// </summary>
    public override void CloseMenu()
    {
        _isActive = false;
        if(_convoNameTM != null)
        {
            _convoNameTM.Recycle();
            _convoNameTM = null;
        }

        if(_convoTM != null)
        {
            _convoTM.Recycle();
            _convoTM = null;
        }

        if(_convoBGSprite != null)
        {
            _convoBGSprite.Recycle();
            _convoBGSprite = null;
        }

        if(_convoData != null)
        {
            _convoData = null;
        }

        base.CloseMenu();
    }
}
