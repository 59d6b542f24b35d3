/*
 * Follows one Word complex field through its begin, separate and end characters while the document
 * part is loaded. Instruction text is joined until the separator and then parsed. A hyperlink
 * field yields a HyperlinkNode that the part manager uses as the parent of the following runs.
 * Anything else is reported as unsupported content, and the part manager stays in an unsupported
 * region until the field ends. LoadFldCharElement keeps these objects on a stack, so
 * OnHeaderSectionEnded runs before OnContentSectionEnded.
 */
using System;
using Synetors.Documents.OfficeOpenXml.Word;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed partial class RichTextDocumentPartManager
	{
		private sealed class FieldInfo
		{
			#region Members

			/// <summary>
			/// Remains Unknown unless ProcessHyperlinkField ran, so only a parsed hyperlink field
			/// clears the part manager's hyperlink state when it ends.
			/// </summary>
			private FieldInfoType _currentType;

			private FieldInfoSection _currentSection;
			private string _fieldInstructions;
			/// <summary>
			/// Records that this field entered an unsupported content region, so the end of the
			/// field leaves it exactly once.
			/// </summary>
			private bool _hasUnsupportedContent;

			#endregion Members

			#region Methods

			public void AppendFieldInstructions(string fieldInstructions)
			{
				// The section starts at Header, its zero value, so pieces from several instrText
				// elements are concatenated in order until the separator; a null start
				// concatenates as empty.
				if (this._currentSection != FieldInfoSection.Header)
					return;
				this._fieldInstructions += fieldInstructions;
			}

			public void OnContentSectionEnded(RichTextDocumentPartManager partManager, NodeBase currentOwner)
			{
				this._currentSection = FieldInfoSection.End;

				if (this._hasUnsupportedContent)
					partManager.ExitUnsupportedContentRegion();

				// The field has ended, so the hyperlink it created must not be carried into later content.
				switch (this._currentType)
				{
					case FieldInfoType.Hyperlink:
						partManager._currentHyperlink = null;
						partManager._hyperlinkNodeToCloneInNextParagraph = null;
						break;
				}
			}

			public void OnHeaderSectionEnded(RichTextDocumentPartManager partManager, NodeBase currentOwner)
			{
				// No more field instructions occur after the separator.
				this._currentSection = FieldInfoSection.Content;

				// No instruction text arrived before the separator, so there is nothing to parse.
				if (this._fieldInstructions == null)
				{
					this.OnUnsupportedContentDetected(partManager);
					return;
				}

				var fieldInstructions = FieldParser.Parse(this._fieldInstructions);

				if (fieldInstructions == null)
				{
					this.OnUnsupportedContentDetected(partManager);
					return;
				}

				switch (fieldInstructions.Type)
				{
					case FieldType.Hyperlink:
						partManager._currentHyperlink = ProcessHyperlinkField((HyperlinkField)fieldInstructions, currentOwner);
						break;
					default:
						// Other field types are not supported.
						this.OnUnsupportedContentDetected(partManager);
						break;
				}
			}

			private HyperlinkNode ProcessHyperlinkField(HyperlinkField hyperlink, NodeBase currentOwner)
			{
				this._currentType = FieldInfoType.Hyperlink;
				var hyperlinkNode = new HyperlinkNode
				                    {
				                    	Tooltip = hyperlink.ScreenTip,
				                    	Uri = hyperlink.Uri
				                    };
				var paraNode = currentOwner.GetAncestorNode<ParagraphNode>();
				if (paraNode != null)
					paraNode.ChildNodes.Add(hyperlinkNode);
				return hyperlinkNode;
			}

			private void OnUnsupportedContentDetected(RichTextDocumentPartManager partManager)
			{
				partManager.EnterUnsupportedContentRegion();
				partManager.DocumentManager.OnUnsupportedContentDetected();
				this._hasUnsupportedContent = true;
			}

			#endregion Methods
		}
	}
}
