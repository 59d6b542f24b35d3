/*
 * Interprets one RTF field group. Text from the fldinst group is joined and then parsed by
 * FieldParser when that group ends. The parsed field becomes state on the owner: a hyperlink node,
 * a current include-picture field or an unsupported-content region. Content in the fldrslt group
 * is handed back to the owner. When the enclosing field group ends, OnFieldLoaded undoes the
 * state, and tags not named after the three groups are passed on to the owner.
 */
using System;
using System.Collections.Generic;

using Itenso.Rtf;
using Synetors.Documents.OfficeOpenXml.Word;

namespace Synetors.Documents.RichText.Rtf
{
	internal class FieldInterpreter : InterpreterBase<FieldInterpreter>
	{
		/// <summary>
		/// ThreadStatic gives each thread its own cached interpreter, so the per-field fields below
		/// are reused from one field to the next on a thread and must be reset in Initialize.
		/// </summary>
		[ThreadStatic]
		private static FieldInterpreter _instance;

		private Field	_field;
		private string	_fieldInstructions;
		/// <summary>
		/// Set when the owner was told to enter an unsupported-content region, so that
		/// OnFieldLoaded knows it must exit that region.
		/// </summary>
		private bool	_isFieldUnsupported;

		private static readonly Dictionary<string, Action<FieldInterpreter, IRtfGroup>>	_groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<FieldInterpreter, IRtfTag>>	_tagActionMap = CreateTagActionMap();

		public FieldInterpreter()
		{
		}

		/// <summary>
		/// A control word named field, fldinst or fldrslt is dropped here because its group is
		/// already handled through GroupActionMap; every other tag is handled by the owner.
		/// </summary>
		public override void DispatchTagAction(IRtfTag tag)
		{
			// NOTE: To handle field start tag.
			if (this.GroupActionMap.ContainsKey(tag.Name))
				return;
			_owner.DispatchTagAction(tag);
		}

		protected override Dictionary<string, Action<FieldInterpreter, IRtfGroup>> GroupActionMap { get { return _groupActionMap; } }

		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			// Clears what the previous field on this thread left behind, before the base
			// initialization runs.
			_field = null;
			_fieldInstructions = null;
			_isFieldUnsupported = false;
			base.Initialize(owner);
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		public override void PopGroupContext() { _owner.PopGroupContext(); }
		public override void PushGroupContext() { _owner.PushGroupContext(); }

		protected override Dictionary<string, Action<FieldInterpreter, IRtfTag>> TagActionMap { get { return _tagActionMap; } }

		private static Dictionary<string, Action<FieldInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			var map = new Dictionary<string, Action<FieldInterpreter, IRtfGroup>>();
			map["field"] = (i, g) => i.VisitChildrenOfGroup(g, null, i.OnFieldLoaded, null);
			map["fldinst"] = (i, g) => i.VisitChildrenOfGroup(g, null, i.OnFieldInstructionsLoaded, i.AppendFieldInstructions);
			// Result content is walked by the owner rather than by this interpreter, so the
			// owner's own group and tag actions apply to it.
			map["fldrslt"] = (i, g) => i._owner.VisitChildrenOfGroup(g, null, null, null);
			return map;
		}

		private static Dictionary<string, Action<FieldInterpreter, IRtfTag>> CreateTagActionMap()
		{
			var map = new Dictionary<string, Action<FieldInterpreter, IRtfTag>>();
			return map;
		}

		public static void LoadField(RichTextDocumentInterpreter owner, IRtfGroup group)
		{
			GetInstance(ref _instance).LoadGroup(owner, group);
		}

		private void AppendFieldInstructions(string fieldInstructions)
		{
			// Pieces arrive one at a time and are joined; the first += on null gives just the
			// piece, so null + "HYPERLINK " + "url" becomes "HYPERLINK url".
			_fieldInstructions += fieldInstructions;
		}

		private void OnFieldLoaded()
		{
			if (_field != null)
			{
				// Only a hyperlink opened something on the owner that needs ending; an
				// include-picture field just drops its reference.
				if (_field.Type == FieldType.Hyperlink)
					_owner.OnHyperlinkEnded();

				_field = null;
			}

			// Cleared whatever the field type was, so a picture field does not outlive its field
			// group.
			_owner.CurrentIncludePictureField = null;
			if (_isFieldUnsupported)
				_owner.ExitUnsupportedContentRegion();
		}

		private void OnFieldInstructionsLoaded()
		{
			// A fldinst group with no text leaves the field unclassified, so nothing is opened or
			// entered.
			if (_fieldInstructions == null)
				return;

			Field field = FieldParser.Parse(_fieldInstructions);
			// Instructions that cannot be parsed are handled the same way as an unsupported field
			// type.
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
					// List numbering is skipped: no node, no remembered field and no unsupported
					// region.
					case FieldType.ListNum:
						break;
					case FieldType.Hyperlink:
						{
							var hyperlinkField = (HyperlinkField)field;
							HyperlinkNode node = new HyperlinkNode();
							node.Tooltip = hyperlinkField.ScreenTip;
							node.Uri = hyperlinkField.Uri;
							_owner.InsertHyperlinkNode(node);

							// Kept so that OnFieldLoaded calls OnHyperlinkEnded when the field
							// group closes.
							_field = hyperlinkField;
						}
						break;
					case FieldType.IncludePicture:
						{
							// Published on the owner until OnFieldLoaded clears it.
							_owner.CurrentIncludePictureField = (IncludePictureField)field;
							_field = _owner.CurrentIncludePictureField;
						}
						break;
					default:
						{
							OnUnsupportedContentDetected();
							_owner.EnterUnsupportedContentRegion();
							_isFieldUnsupported = true;
						}
						break;
				}
			}
			// Reset so that a later fldinst group starts again from empty text.
			_fieldInstructions = null;
		}
	}
}
