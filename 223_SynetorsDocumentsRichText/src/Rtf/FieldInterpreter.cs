/*
 * Interprets one RTF field group on a per-thread reused instance that Initialize resets. Text in
 * the "fldinst" child is gathered by AppendFieldInstructions and parsed in
 * OnFieldInstructionsLoaded, while the "fldrslt" child is visited by the owner, so the result
 * content goes through the owner's normal handling. A hyperlink opens a hyperlink node when parsed
 * and ends it in OnFieldLoaded, when the "field" group is done. An include-picture field is left
 * on the owner until then. Unparsed or unhandled field types open an unsupported-content region on
 * the owner, which OnFieldLoaded closes.
 */
using System;
using System.Collections.Generic;
using Synetors.Documents.OfficeOpenXml.Word;

namespace Synetors.Documents.RichText.Rtf
{
  internal class FieldInterpreter : InterpreterBase<FieldInterpreter>
  {
    /// <summary>
    /// Thread-static, so each thread reuses its own instance and field state is never shared across
    /// threads.
    /// </summary>
    [ThreadStatic]
    private static FieldInterpreter _instance;

    private static readonly Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfGroup>>
      _groupActionMap = CreateGroupActionMap();

    private static readonly Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfTag>>
      _tagActionMap = CreateTagActionMap();

    /// <summary>
    /// Holds the recognized field from instruction parsing until OnFieldLoaded clears it.
    /// </summary>
    private Synetors.Documents.OfficeOpenXml.Word.Field _field;
    /// <summary>
    /// Starts null and collects instruction text, which may arrive in several pieces.
    /// </summary>
    private string _fieldInstructions;
    /// <summary>
    /// Records that an unsupported region was entered, so that OnFieldLoaded exits exactly that
    /// region.
    /// </summary>
    private bool _isFieldUnsupported;

    public FieldInterpreter()
    {
    }

    /// <summary>
    /// Tags named like the group keys ("field", "fldinst", "fldrslt") are swallowed. Any other tag
    /// goes to the owner, so formatting inside a field still applies to the document.
    /// </summary>
    public override void DispatchTagAction(Itenso.Rtf.IRtfTag tag)
    {
      if (GroupActionMap.ContainsKey(tag.Name))
        return;
      _owner.DispatchTagAction(tag);
    }

    protected override Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfGroup>> GroupActionMap
    {
      get { return _groupActionMap; }
    }

    /// <summary>
    /// Clears the per-field state before the base setup, because the thread-static instance carries
    /// values over from the previous field.
    /// </summary>
    protected override void Initialize(RichTextDocumentInterpreter owner)
    {
      _field = (Synetors.Documents.OfficeOpenXml.Word.Field) null;
      _fieldInstructions = (string) null;
      _isFieldUnsupported = false;
      base.Initialize(owner);
    }

    public override void OnUnsupportedContentDetected()
    {
      _owner.OnUnsupportedContentDetected();
    }

    /// <summary>
    /// Group nesting is tracked only by the owner, so pushes and pops are forwarded to keep its
    /// context balanced.
    /// </summary>
    public override void PopGroupContext()
    {
      _owner.PopGroupContext();
    }

    public override void PushGroupContext()
    {
      _owner.PushGroupContext();
    }

    protected override Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfTag>> TagActionMap
    {
      get { return _tagActionMap; }
    }

    private static Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfGroup>> CreateGroupActionMap()
    {
      return new Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfGroup>>()
             {
               {
                 "field",
                 (i, g) =>
                 i.VisitChildrenOfGroup(g, (Action) null, new Action(i.OnFieldLoaded), (Action<string>) null, true)
               },
               {
                 "fldinst",
                 (i, g) => i.VisitChildrenOfGroup(g, (Action) null, new Action(i.OnFieldInstructionsLoaded),
                                             new Action<string>(i.AppendFieldInstructions), true)
               },
               {
                 "fldrslt",
                 (i, g) => i._owner.VisitChildrenOfGroup(g, (Action) null, (Action) null, (Action<string>) null, true)
               }
             };
    }

    private static Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfTag>> CreateTagActionMap()
    {
      return new Dictionary<string, Action<FieldInterpreter, Itenso.Rtf.IRtfTag>>();
    }

    public static void LoadField(RichTextDocumentInterpreter owner, Itenso.Rtf.IRtfGroup group)
    {
      GetInstance(ref _instance).LoadGroup(owner, group);
    }

    private void AppendFieldInstructions(string fieldInstructions)
    {
      // Concatenating onto null yields the piece itself, so the first piece needs no special case.
      _fieldInstructions += fieldInstructions;
    }

    /// <summary>
    /// Runs when the "field" group's children have been visited, and closes what
    /// OnFieldInstructionsLoaded opened.
    /// </summary>
    private void OnFieldLoaded()
    {
      if (_field != null)
      {
        if (_field.Type == FieldType.Hyperlink)
          _owner.OnHyperlinkEnded();
        _field = (Synetors.Documents.OfficeOpenXml.Word.Field) null;
      }
      _owner.CurrentIncludePictureField = (IncludePictureField) null;
      if (_isFieldUnsupported)
        _owner.ExitUnsupportedContentRegion();
    }

    private void OnFieldInstructionsLoaded()
    {
      // With no instruction text nothing is parsed and no unsupported region is entered.
      if (_fieldInstructions == null)
        return;
      Synetors.Documents.OfficeOpenXml.Word.Field field = FieldParser.Parse(_fieldInstructions);
      if (field == null)
      {
        OnUnsupportedContentDetected();
        _owner.EnterUnsupportedContentRegion();
        _isFieldUnsupported = true;
      }
      else
      {
        switch (field.Type)
        {
          case (FieldType) 48:
            break;
          case FieldType.Hyperlink:
            var hyperlinkField = (HyperlinkField) field;
            // The hyperlink node is inserted here, before the "fldrslt" group is visited, and
            // _field is kept so OnFieldLoaded can end the hyperlink.
            _owner.InsertHyperlinkNode(new HyperlinkNode {Tooltip = hyperlinkField.ScreenTip, Uri = hyperlinkField.Uri}, true);
            _field = hyperlinkField;
            break;
          case FieldType.IncludePicture:
            _owner.CurrentIncludePictureField = (IncludePictureField) field;
            _field = _owner.CurrentIncludePictureField;
            break;
          default:
            OnUnsupportedContentDetected();
            _owner.EnterUnsupportedContentRegion();
            _isFieldUnsupported = true;
            break;
        }
      }
      // Cleared so that a later "fldinst" group starts from empty text.
      _fieldInstructions = (string) null;
    }
  }
}
