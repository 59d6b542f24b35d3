/*
 * Builds the rich-text node tree from the main WordprocessingML document part and writes that tree
 * back out. For loading, the constructor maps each element name to a callback: some run when an
 * element opens and some when its children have been read. Each callback finds its owner through
 * the context stack, attaches new paragraph, run, text, table, hyperlink or image nodes, and
 * pushes contexts for the children. Content the model cannot represent is reported to the document
 * manager, and its regions are opened and closed in pairs. Field, hyperlink and graphics state is
 * shared between callbacks in between. Saving walks the tree with SaveVisitor, then creates the
 * numbering, styles, settings and theme parts one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Imaging;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.RichText.Serialization;



namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal sealed class RichTextDocumentPartManager : DocumentPartManager
	{
		#region Member variables

		/// <summary>
		/// Scratch buffer that LoadTElement uses to strip line breaks. Because it is ThreadStatic,
		/// each thread gets its own buffer, and it is created lazily on first use rather than with
		/// a field initializer.
		/// </summary>
		[ThreadStatic]
		private static StringBuilder _resolvedTextBuilder;

		/// <summary>
		/// Hyperlink built from a HYPERLINK field that is still open. While it is set, LoadRElement
		/// puts new runs under it instead of under the context-stack owner.
		/// </summary>
		private HyperlinkNode _currentHyperlink;
		/// <summary>
		/// One entry per open fldChar begin. An end or separate with an empty stack is ignored.
		/// </summary>
		private readonly Stack<FieldInfo> _fieldInfos;
		/// <summary>
		/// Field hyperlink carried over from the previous paragraph. LoadPEndElement sets it, and
		/// the next LoadPElement clones it into the new paragraph and then clears it.
		/// </summary>
		private HyperlinkNode _hyperlinkNodeToCloneInNextParagraph;
		/// <summary>
		/// The settings maps are null until InitializeForSerialization creates them. Each one
		/// compares keys by value through RichTextObjectEqualityComparer, so a lookup can return an
		/// existing instance that equals a newly built one.
		/// </summary>
		private Dictionary<CharacterSettings, CharacterSettings> _sharedCharacterSettingsMap;
		private Dictionary<ParagraphSettings, ParagraphSettings> _sharedParagraphSettingsMap;
		private Dictionary<TableAreaCellSettings, TableAreaCellSettings> _sharedTableAreaCellSettingsMap;
		private Dictionary<TableCellSettings, TableCellSettings> _sharedTableCellSettingsMap;
		private Dictionary<TableAreaRowSettings, TableAreaRowSettings> _sharedTableAreaRowSettingsMap;
		private Dictionary<TableRowSettings, TableRowSettings> _sharedTableRowSettingsMap;

		#endregion //Member variables

		#region Static F/Ms

		#region LoadAnchorElement

		/// <summary>
		/// Anchored (floating) drawings are always reported as unsupported and open a region that
		/// LoadAnchorEndElement closes. The attributes are read only to move the reader past them.
		/// A graphics container is still pushed so that extent and graphic callbacks have a target.
		/// </summary>
		private static void LoadAnchorElement( XmlPartManagerBase partManager )
		{
			partManager.DocumentManager.OnUnsupportedContentDetected();
			partManager.EnterUnsupportedContentRegion();

			DrawingMLWordProcessingDrawing.ReadAnchorElement(
				partManager,
				out ST_WrapDistance? distT, out ST_WrapDistance? distB, out ST_WrapDistance? distL, out ST_WrapDistance? distR,
				out bool simplePos, out uint relativeHeight, out bool behindDoc, out bool locked, out bool layoutInCell, out bool? hidden, out bool allowOverlap );

			partManager.ContextStack.Push( new GraphicsContainer( GraphicsContainerType.Anchor ) );
		}

		#endregion //LoadAnchorElement

		#region LoadAnchorEndElement

		/// <summary>
		/// The container is completed before the region is left, so an image unpacked from an
		/// anchor is still created while the region is active.
		/// </summary>
		private static void LoadAnchorEndElement( XmlPartManagerBase partManager )
		{
			OnGraphicsContainerComplete( partManager );

			partManager.ExitUnsupportedContentRegion();
		}

		#endregion //LoadAnchorEndElement

		#region LoadBackgroundElement

		/// <summary>
		/// Stores the page background colour on the root's settings. GetSettingsAllocated makes
		/// sure a settings object exists first.
		/// </summary>
		private static void LoadBackgroundElement( XmlPartManagerBase partManager )
		{
			WordProcessingMLMain.ReadBackgroundElement(
				partManager,
				out ST_HexColor? color, out ST_ThemeColor? themeColor, out ST_UcharHexNumber? themeTint, out ST_UcharHexNumber? themeShade );

			DocumentRootNode rootNode = ( DocumentRootNode )GetWordDocumentManager( partManager ).DocumentRootNode;
			Synetors.Documents.RichText.Serialization.SerializationUtilities.GetSettingsAllocated( rootNode ).Background
				= RichTextCommonPartHelpers.ParseColorInfoValues( partManager, color, themeColor, themeTint, themeShade );
		}

		#endregion //LoadBackgroundElement

		#region LoadBodyElement

		/// <summary>
		/// The body becomes a child of the root and the context owner for the paragraphs and tables
		/// that follow.
		/// </summary>
		private static void LoadBodyElement( XmlPartManagerBase partManager )
		{
			DocumentBodyNode node = new DocumentBodyNode();
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, node );

			DocumentRootNode parentNode = ( DocumentRootNode )GetWordDocumentManager( partManager ).DocumentRootNode;
			parentNode.ChildNodes.Add( node );

			partManager.ContextStack.Push( node );
		}

		#endregion //LoadBodyElement

		#region LoadBrElement

		/// <summary>
		/// A break outside a run is dropped. Otherwise the element's type and clear mode are
		/// converted to the model's enums.
		/// </summary>
		private static void LoadBrElement( XmlPartManagerBase partManager )
		{
			RunNode runNode = partManager.ContextStack.Get<RunNode>();
			if ( runNode == null )
				return;

			ST_BrType brType;
			ST_BrClear clear;
			WordProcessingMLMain.ReadBrElement( partManager, out brType, out clear );

			BreakNode node = new BreakNode();
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, node );
			node.BreakType = DocXUtilities.ToLineBreakType( brType );
			node.BreakClearMode = DocXUtilities.ToLineBreakClearMode( clear );
			runNode.ChildNodes.Add( node );

			partManager.ContextStack.Push( node );
		}

		#endregion //LoadBrElement

		#region LoadCNvGraphicFramePrElement

		/// <summary>
		/// The isSupported marker is one that SaveVisitor.VisitImageNode writes as true. If the
		/// marker is missing or is off, the frame properties are reported as unsupported content.
		/// </summary>
		private static void LoadCNvGraphicFramePrElement( XmlPartManagerBase partManager )
		{
			AttributeValue isSupported = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault( v => v.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == "http://schemas.synetors.com/officeExtensions/isSupported" );
			if ( ( isSupported.Value == null ) || !( bool )ST_OnOff.Parse( isSupported.Value ) )
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
			}
		}

		#endregion //LoadCNvGraphicFramePrElement

		#region LoadDocPrElement

		/// <summary>
		/// The docPr attributes are read and then discarded. Only the isSupported marker matters
		/// here, and it is checked the same way as for cNvGraphicFramePr.
		/// </summary>
		private static void LoadDocPrElement( XmlPartManagerBase partManager )
		{
			ST_DrawingElementId id;
			string name, description;
			bool hidden;
			string title;

			DrawingMLWordProcessingDrawing.ReadDocPrElement(
				partManager,
				out id, out name, out description, out hidden, out title );

			AttributeValue isSupported = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault( v => v.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == "http://schemas.synetors.com/officeExtensions/isSupported" );
			if ( ( isSupported.Value == null ) || !( bool )ST_OnOff.Parse( isSupported.Value ) )
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
			}
		}

		#endregion //LoadDocPrElement

		#region LoadDocumentElement

		/// <summary>
		/// The conformance class is read but not used. The root node receives the element's id.
		/// </summary>
		private static void LoadDocumentElement( XmlPartManagerBase partManager )
		{
			ST_ConformanceClass conformance;
			WordProcessingMLMain.ReadDocumentElement( partManager, out conformance );

			DocumentRootNode rootNode = GetWordDocumentManager( partManager ).DocumentRootNode;
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, rootNode );
		}

		#endregion //LoadDocumentElement

		#region LoadDrawingElement

		private static void LoadDrawingElement( XmlPartManagerBase partManager )
		{
			RunNode runNode = partManager.ContextStack.Get<RunNode>();
		}

		#endregion //LoadDrawingElement

		#region LoadDrawingEndElement

		/// <summary>
		/// Closes the unsupported region that LoadHlinkClickElement opened for a rejected image
		/// hyperlink, if the hyperlink carries the marker. TryExitUnsupportedContentRegion removes
		/// the marker, so a later hyperlink end cannot exit the region a second time.
		/// </summary>
		private static void LoadDrawingEndElement( XmlPartManagerBase partManager )
		{
			HyperlinkNode hyperlink = partManager.ContextStack.Get<HyperlinkNode>();
			if ( hyperlink != null )
				TryExitUnsupportedContentRegion( partManager, hyperlink );
		}

		#endregion //LoadDrawingEndElement

		#region LoadEffectExtentElement

		/// <summary>
		/// The margins are stored in twips, and VisitImageNode later writes them back as rounded
		/// EMUs.
		/// </summary>
		private static void LoadEffectExtentElement( XmlPartManagerBase partManager )
		{
			GraphicsContainer context = partManager.ContextStack.Get<GraphicsContainer>();
			if ( context == null )
				return;

			ST_Coordinate left, top, right, bottom;
			DrawingMLWordProcessingDrawing.ReadEffectExtentElement( partManager, out left, out top, out right, out bottom );

			context.RenderEffectsMargin = new RichTextMargin()
			{
				Left = new Extent( left.GetTwips(), ExtentUnitType.Twips ),
				Top = new Extent( top.GetTwips(), ExtentUnitType.Twips ),
				Right = new Extent( right.GetTwips(), ExtentUnitType.Twips ),
				Bottom = new Extent( bottom.GetTwips(), ExtentUnitType.Twips )
			};
		}

		#endregion //LoadEffectExtentElement

		#region LoadExtentElement

		/// <summary>
		/// The size is kept in EMUs exactly as read. OnGraphicsContainerComplete copies it onto
		/// each image it unpacks.
		/// </summary>
		private static void LoadExtentElement( XmlPartManagerBase partManager )
		{
			GraphicsContainer context = partManager.ContextStack.Get<GraphicsContainer>();
			if ( context == null )
				return;

			long extentEmuCX, extentEmuCY;
			DrawingMLWordProcessingDrawing.ReadExtentElement( partManager, out extentEmuCX, out extentEmuCY );

			context.RenderSize = new RichTextSize( new Extent( extentEmuCX, ExtentUnitType.Emu ), new Extent( extentEmuCY, ExtentUnitType.Emu ) );
		}

		#endregion //LoadExtentElement

		#region LoadFldCharElement

		/// <summary>
		/// Drives the small state machine in FieldInfo. begin pushes a new field, separate ends the
		/// instruction (header) section of the innermost field, and end pops it. A dirty or locked
		/// flag is reported as unsupported, but the field is still processed.
		/// </summary>
		private static void LoadFldCharElement( XmlPartManagerBase partManager )
		{
			NodeBase owner = partManager.ContextStack.Get<NodeBase>();
			if ( owner == null )
				return;

			ST_FldCharType type;
			bool isDirty, isLocked;
			WordProcessingMLMain.ReadFldCharElement( partManager, out type, out isDirty, out isLocked );

			// Every field should begin and end with balanced tags in the begin, header, and end sections.
			// Since we cannot support any fields with any nesting, we don't worry about it in code and
			// just let the end caps invoke a switch of the current context.
			if ( isDirty || isLocked )
				partManager.DocumentManager.OnUnsupportedContentDetected();

			// The callback is static, so the running part manager is cast back to this type to
			// reach its private field state.
			RichTextDocumentPartManager manager = ( RichTextDocumentPartManager )( object )partManager;
			switch ( type )
			{
				case ST_FldCharType.begin:
					manager._fieldInfos.Push( new FieldInfo() );
					break;
				
				// Popping happens before OnContentSectionEnded. For a field with no separate, such
				// as begin, instrText, end, the field is still in its header section when popped
				// and no hyperlink is created.
				case ST_FldCharType.end:
					if ( manager._fieldInfos.Count == 0 )
						return;

					manager._fieldInfos.Pop().OnContentSectionEnded( manager, owner );
					break;
				
				// Peek rather than pop, because the field stays open until its end fldChar.
				case ST_FldCharType.separate:
					if ( manager._fieldInfos.Count == 0 )
						return;

					manager._fieldInfos.Peek().OnHeaderSectionEnded( manager, owner );
					break;
			}
		}

		#endregion //LoadFldCharElement

		#region LoadGraphicEndElement

		/// <summary>
		/// The graphic element closes inside its inline or anchor element. Attaching the
		/// CT_GraphicalObject here means it is present by the time the enclosing container's end
		/// callback unpacks it.
		/// </summary>
		private static void LoadGraphicEndElement( XmlPartManagerBase partManager )
		{
			var graphicsContainer = partManager.ContextStack.Get<GraphicsContainer>();
			CT_GraphicalObject graphicalObject = partManager.ContextStack.Get<CT_GraphicalObject>();

			if ( graphicsContainer == null || graphicalObject == null )
				return;

			graphicsContainer.GraphicalObject = graphicalObject;
		}

		#endregion //LoadGraphicEndElement

		#region LoadGridColElement

		/// <summary>
		/// Each gridCol adds one column, in document order, to the grid that LoadTblGridElement
		/// pushed.
		/// </summary>
		private static void LoadGridColElement( XmlPartManagerBase partManager )
		{
			TableGrid grid = partManager.ContextStack.Get<TableGrid>();
			if ( grid == null )
				return;

			ST_TwipsMeasure width;
			WordProcessingMLMain.ReadGridColElement( partManager, out width );

			TableColumn column = new TableColumn()
			{
				Width = DocXUtilities.ToExtent( width )
			};
			grid.Columns.Add( column );
		}

		#endregion //LoadGridColElement 

		#region LoadHlinkClickElement

		/// <summary>
		/// Handles a DrawingML click hyperlink, which VisitImageNode writes inside the docPr of an
		/// image that is a hyperlink's only content. The run holding the drawing is moved under a
		/// new HyperlinkNode, so the image ends up inside the link.
		/// </summary>
		private static void LoadHlinkClickElement(XmlPartManagerBase partManager)
		{
			RunNode run = partManager.ContextStack.Get<RunNode>();
			if (run == null)
				return;

			string id, invalidUrl, action, tgtFrame, tooltip;
			bool history, highlightClick, endSound;
			DrawingMLMain.ReadHlinkClickElement(
				partManager,
				out id, out invalidUrl, out action, out tgtFrame, out tooltip, out history, out highlightClick, out endSound );
			// With no relationship id, there is no target to link to.
			if ( id == null )
			{
				// Not a hyperlink.
				partManager.DocumentManager.OnUnsupportedContentDetected();
				return;
			}
			// These attributes have no counterpart in HyperlinkNode, so they are reported, but the
			// link is still built from id, tooltip and history.
			if ( !String.IsNullOrEmpty( invalidUrl ) || !String.IsNullOrEmpty( action ) || highlightClick || endSound )
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
			}

			// LoadHyperlink may open an unsupported region and mark the node. That region is
			// closed either below or when the drawing element ends.
			HyperlinkNode hyperlink = LoadHyperlink( partManager, id, tgtFrame, tooltip, history );
			NodeBase parent = run.Parent;
			// If the run is already inside a hyperlink, the new node is not attached. Its region,
			// if any, is closed right away, because no later callback would find this node.
			if ( parent is HyperlinkNode )
			{
				// Nested hyperlink - not supported.
				partManager.DocumentManager.OnUnsupportedContentDetected();
				TryExitUnsupportedContentRegion( partManager, hyperlink );
				return;
			}
			// An empty run is moved into the hyperlink as is. A run that already has content stays
			// where it is, and a new run from Clone(false, false) goes into the hyperlink to
			// receive the image. Either way the hyperlink is added after the parent's current last
			// child.
			RunNode originalRun = run;
			if ( run.ChildNodes.Count == 0 )
				parent.ChildNodes.Remove( run );
			else
				run = ( RunNode )run.Clone( false, false );
			parent.ChildNodes.Add( hyperlink );
			hyperlink.ChildNodes.Add( run );
			// The context stack is rebuilt so that later callbacks see the hyperlink and the run
			// that now receives content. Everything above the original run is popped and saved,
			// and then the original run is popped.
			Stack<object> contextsToRestore = new Stack<object>();
			while ( partManager.ContextStack.Current != originalRun )
				contextsToRestore.Push( partManager.ContextStack.Pop() );
			// Example: the stack [..., run, inline, docPr] pops docPr and then inline, and the
			// saved stack yields inline before docPr.
			partManager.ContextStack.Pop();

			// Restore the context stack.
			partManager.ContextStack.Push( hyperlink );
			partManager.ContextStack.Push( run );
			// Enumerating a Stack yields the most recently pushed item first. The contexts are
			// therefore pushed back in their original order, giving [..., hyperlink, newRun,
			// inline, docPr].
			foreach ( var context in contextsToRestore )
				partManager.ContextStack.Push( context );
		}

		#endregion //LoadHlinkClickElement

		#region LoadHyperlink

		/// <summary>
		/// Shared by w:hyperlink and a:hlinkClick. The relationship id is resolved to a Uri through
		/// the active part's relationships. A target frame, or a relationship whose data is not a
		/// Uri, makes the link unsupported. The node then opens a region and is marked with
		/// IG_IsUnsupported, so that its end handler knows to exit that region once. A null id
		/// skips the lookup and leaves Uri unset.
		/// </summary>
		private static HyperlinkNode LoadHyperlink(
			XmlPartManagerBase partManager,
			string id, string tgtFrame, string tooltip, bool history )
		{
			bool wasSuccessful = true;
			if ( !string.IsNullOrEmpty( tgtFrame ) )
			{
				// tgtFrame specified - not supported.
				wasSuccessful = false;
			}

			var node = new HyperlinkNode();
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, node );

			// Get the URI from the relationship.
			if ( id != null )
			{
				// Only a Uri counts as success. Any other relationship data, or none, marks the
				// link unsupported.
				Uri uri = partManager.DocumentManager.GetRelationshipDataFromActivePart( id ) as Uri;
				if ( uri != null )
					node.Uri = uri.ToString();
				else
					wasSuccessful = false;
			}

			// The marker is the only record that this node opened a region.
			// TryExitUnsupportedContentRegion consumes it.
			if ( !wasSuccessful )
			{
				// The target frame or URL is not supported.
				partManager.DocumentManager.OnUnsupportedContentDetected();
				partManager.EnterUnsupportedContentRegion();
				node.CustomAttributes.Add( new NodeAttribute() { Name = "IG_IsUnsupported" } );
			}

			if ( !String.IsNullOrEmpty( tooltip ) )
				node.Tooltip = tooltip;

			node.TrackHistory = history;
			return node;
		}

		#endregion //LoadHyperlink

		#region LoadHyperlinkElement

		/// <summary>
		/// Only links with a relationship target are modelled. A link with docLocation or anchor,
		/// which points inside the document, opens an unsupported region without pushing a node.
		/// LoadHyperlinkEndElement closes that region when it finds no HyperlinkNode.
		/// </summary>
		private static void LoadHyperlinkElement( XmlPartManagerBase partManager )
		{
			ParagraphNode paragraph = partManager.ContextStack.Get<ParagraphNode>();
			if ( paragraph == null )
				return;

			string tooltip;
			string tgtFrame;
			string anchor;
			bool history;
			string docLocation;
			string relationshipId;
			WordProcessingMLMain.ReadHyperlinkElement( partManager, out tgtFrame, out tooltip, out anchor, out history, out docLocation, out relationshipId );

			// Whichever branch is taken, each path that enters a region here or in LoadHyperlink
			// is matched by the exit in LoadHyperlinkEndElement.
			if ( docLocation != null || anchor != null )
			{
				// Not a hyperlink or anchor not supported.
				partManager.DocumentManager.OnUnsupportedContentDetected();
				partManager.EnterUnsupportedContentRegion();
				return;
			}

			var node = LoadHyperlink( partManager, relationshipId, tgtFrame, tooltip, history );
			paragraph.ChildNodes.Add( node );

			// Continue adding child nodes to the HyperlinkNode.
			partManager.ContextStack.Push( node );
		}

		#endregion //LoadHyperlinkElement

		#region LoadHyperlinkEndElement

		/// <summary>
		/// If no HyperlinkNode is available, the start callback took the docLocation/anchor path
		/// and opened a region without a node, so the region is exited directly. Otherwise the
		/// region is exited only if the node carries the IG_IsUnsupported marker.
		/// </summary>
		private static void LoadHyperlinkEndElement( XmlPartManagerBase partManager )
		{
			HyperlinkNode hyperlink = partManager.ContextStack.Get<HyperlinkNode>();
			if ( hyperlink == null )
			{
				partManager.ExitUnsupportedContentRegion();
				return;
			}

			TryExitUnsupportedContentRegion( partManager, hyperlink );
		}

		#endregion //LoadHyperlinkEndElement

		#region LoadInlineElement

		/// <summary>
		/// Any non-zero wrap distance is reported, because images are written back with all four
		/// distances set to 0.
		/// </summary>
		private static void LoadInlineElement( XmlPartManagerBase partManager )
		{
			ST_WrapDistance? distT, distB, distL, distR;
			DrawingMLWordProcessingDrawing.ReadInlineElement( partManager, out distT, out distB, out distL, out distR );
			if ( distT != null && ( uint )distT != 0 ||
				distB != null && ( uint )distB != 0 ||
				distL != null && ( uint )distL != 0 ||
				distR != null && ( uint )distR != 0 )
			{
				// Margins are not supported.
				partManager.DocumentManager.OnUnsupportedContentDetected();
			}

			// The node id is captured now, while the inline element's attributes are current, and
			// is applied later to each unpacked image.
			partManager.ContextStack.Push( new GraphicsContainer( GraphicsContainerType.Inline )
			{
				NodeId = DocXUtilities.GetNodeId( partManager )
			} );
		}

		#endregion //LoadInlineElement

		#region LoadInlineEndElement

		private static void LoadInlineEndElement( XmlPartManagerBase partManager )
		{
			OnGraphicsContainerComplete( partManager );
		}

		#endregion //LoadInlineEndElement

		#region LoadInsElement

		/// <summary>
		/// Tracked insertions are reported, but their content is still loaded as ordinary content.
		/// </summary>
		private static void LoadInsElement( XmlPartManagerBase partManager )
		{
			partManager.DocumentManager.OnUnsupportedContentDetected();
		}

		#endregion //LoadInsElement

		#region LoadInstrTextElement

		/// <summary>
		/// Instruction text is appended to the innermost open field. FieldInfo keeps it only while
		/// that field is in its header section.
		/// </summary>
		private static void LoadInstrTextElement( XmlPartManagerBase partManager )
		{
			NodeBase owner = partManager.ContextStack.Get<NodeBase>();
			if ( owner == null )
				return;

			var manager = ( RichTextDocumentPartManager )( object )partManager;
			string fieldInstructions;
			WordProcessingMLMain.ReadInstrTextElement( partManager, out fieldInstructions );

			// Instruction text that appears outside any field is read and then discarded.
			if ( manager._fieldInfos.Count == 0 )
				return;

			manager._fieldInfos.Peek().AppendFieldInstructions( fieldInstructions );
		}

		#endregion //LoadInstrTextElement

		#region LoadNonTextualUnsupportedContentInRun

		/// <summary>
		/// Reports the content. If there is a run to hold it, the content is replaced with a
		/// placeholder image, unless the associated document is set to Ignore unsupported content.
		/// A null document also gets the placeholder.
		/// </summary>
		private static void LoadNonTextualUnsupportedContentInRun( XmlPartManagerBase partManager )
		{
			partManager.DocumentManager.OnUnsupportedContentDetected();

			RunNode run = partManager.ContextStack.Get<RunNode>();
			if ( run == null )
				return;

			RichTextDocument document = GetWordDocumentManager( partManager ).AssociatedDocument;
			// Only Ignore suppresses the placeholder. Every other mode adds it.
			if ( document == null || document.UnsupportedContentHandlingMode != UnsupportedContentHandlingMode.Ignore )
			{
				var image = new ImageNode() { Image = RichTextObjectHelpers.GetUnsupportedImage() };
				run.ChildNodes.Add( image );
			}
		} 

		#endregion //LoadNonTextualUnsupportedContentInRun

		#region LoadObjectElement

		/// <summary>
		/// The object's attributes are read so the reader moves past them, and then the object is
		/// treated like any other non-textual unsupported run content.
		/// </summary>
		private static void LoadObjectElement( XmlPartManagerBase partManager )
		{
			string displayExtension;
			string shapeId;
			WordProcessingMLMain.ReadObjectElement( partManager, out displayExtension, out shapeId );

			LoadNonTextualUnsupportedContentInRun( partManager );
		}

		#endregion //LoadObjectElement

		#region LoadPElement

		/// <summary>
		/// Starts a paragraph under the current context owner, which may be the body, a table cell
		/// or another container. A paragraph with no owner is skipped.
		/// </summary>
		private static void LoadPElement( XmlPartManagerBase partManager )
		{
			NodeBase node = partManager.ContextStack.Get<NodeBase>();
			if ( node == null )
				return;

			AttributeValue unclosedParagraph = partManager.XmlReadManager.CurrentElementAttributes.FirstOrDefault( v => v.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == "http://schemas.synetors.com/officeExtensions/unclosedParagraph" );
			// An attribute that is absent leaves the flag false. The value is overwritten for
			// every paragraph, so after loading it describes the last paragraph read.
			// VisitParagraphNode writes this marker when the paragraph mark is not selected.
			bool missingParagraphMark = !unclosedParagraph.IsEmpty && ( bool )ST_OnOff.Parse( unclosedParagraph.Value );
			GetWordDocumentManager( partManager ).IsLastParagraphMissingParagraphMark = missingParagraphMark;

			ParagraphNode paragraph = new ParagraphNode();
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, paragraph );

			// If the _hyperlinkNodeToCloneInNextParagraph is set, it means that a hyperlink continued from the previous paragraph.
			var manager = ( RichTextDocumentPartManager )( object )partManager;
			// Clone(true, false) copies the hyperlink from the previous paragraph as a new node,
			// which becomes the first child and the new run parent. Clearing the pending value
			// makes the clone happen only once per paragraph.
			if ( manager._hyperlinkNodeToCloneInNextParagraph != null )
			{
				manager._currentHyperlink = ( HyperlinkNode )manager._hyperlinkNodeToCloneInNextParagraph.Clone( true, false );
				paragraph.ChildNodes.Add( manager._currentHyperlink );
				manager._hyperlinkNodeToCloneInNextParagraph = null;
			}

			node.ChildNodes.Add( paragraph );
			partManager.ContextStack.Push( paragraph );
		}

		/// <summary>
		/// The field hyperlink still open when the paragraph ends is handed to the next paragraph.
		/// A field that ended inside this paragraph has already cleared _currentHyperlink, so
		/// nothing is carried over.
		/// </summary>
		private static void LoadPEndElement( XmlPartManagerBase partManager )
		{
			var manager = ( RichTextDocumentPartManager )( object )partManager;
			manager._hyperlinkNodeToCloneInNextParagraph = manager._currentHyperlink;
			manager._currentHyperlink = null;

			ParagraphNode paragraph = partManager.ContextStack.Get<ParagraphNode>();
			if ( paragraph == null )
				return;

			// Style id and settings come from child elements, so both are known only when the
			// paragraph closes. Properties equal to the style's properties are cleared here and
			// are then inherited from the style instead.
			if ( paragraph.StyleId != null )
			{
				var rootNode = GetWordDocumentManager( partManager ).DocumentRootNode;
				var paragraphStyle = rootNode.Styles[ paragraph.StyleId ] as ParagraphStyle;
				if ( paragraphStyle != null )
				{
					// Cancel out any matching properties in the serialized paragraph.
					RichTextObjectHelpers.ResetMatchingProperties( paragraphStyle.ParagraphSettings, paragraph.Settings );
					RichTextObjectHelpers.ResetMatchingProperties( paragraphStyle.CharacterSettings, paragraph.MarkSettings );
				}
			}

			// Determine if some content was not supported around this area. If it was, and the paragraph is empty, remove it.
			if ( paragraph.HasCustomAttributes )
			{
				// The marker is removed whether or not the paragraph is removed. The paragraph
				// itself goes only if it ended up with no children and is still attached.
				NodeAttribute attribute = paragraph.CustomAttributes.FirstOrDefault( a => a.Name == "IG_IsUnsupported" );
				if ( attribute != null )
				{
					paragraph.CustomAttributes.Remove( attribute );
					if ( paragraph.ChildNodes.Count == 0 && paragraph.Parent != null )
						paragraph.Parent.ChildNodes.Remove( paragraph );
				}
			}
		}

		#endregion //LoadPElement

		#region LoadPictElement

		/// <summary>
		/// Legacy VML pictures are never loaded as images. They are reported and replaced with the
		/// placeholder.
		/// </summary>
		private static void LoadPictElement( XmlPartManagerBase partManager )
		{
			LoadNonTextualUnsupportedContentInRun( partManager );
		}

		#endregion //LoadPictElement

		#region LoadPStyleElement

		/// <summary>
		/// Only records the style id. Resolving it against the styles happens in LoadPEndElement.
		/// </summary>
		private static void LoadPStyleElement( XmlPartManagerBase partManager )
		{
			ParagraphNode paragraph = partManager.ContextStack.Get<ParagraphNode>();
			if ( paragraph == null )
				return;

			string id;
			WordProcessingMLMain.ReadPStyleElement( partManager, out id );
			paragraph.StyleId = id;
		}

		#endregion //LoadPStyleElement

		#region LoadRElement

		/// <summary>
		/// Opens a run. While a HYPERLINK field is active, the run goes under the field's
		/// hyperlink. Otherwise it goes under the context owner, and if there is none the run is
		/// skipped.
		/// </summary>
		private static void LoadRElement( XmlPartManagerBase partManager )
		{
			// If in a hyperlink field, the hyperlink node is the parent.
			NodeBase parent;
			var manager = ( RichTextDocumentPartManager )( object )partManager;
			if ( manager._currentHyperlink != null )
			{
				parent = manager._currentHyperlink;
			}
			else
			{
				parent = partManager.ContextStack.Get<NodeBase>();
				if ( parent == null )
					return;
			}

			RunNode node = CreateRunNodeHelper( partManager, parent );
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, node );
			partManager.ContextStack.Push( node );
		}

		#endregion //LoadRElement

		#region LoadREndElement

		/// <summary>
		/// Like LoadPEndElement, this clears settings duplicated by the run's character style once
		/// rPr has been read. A run marked HighlightAsUnsupported has the marker removed and gets
		/// the document's unsupported-content highlight.
		/// </summary>
		private static void LoadREndElement( XmlPartManagerBase partManager )
		{
			RunNode node = partManager.ContextStack.Get<RunNode>();
			if ( node == null )
				return;

			if ( node.StyleId != null )
			{
				DocumentRootNode rootNode = GetWordDocumentManager( partManager ).DocumentRootNode;
				var characterStyle = rootNode.Styles[ node.StyleId ] as CharacterStyle;
				if ( characterStyle != null )
				{
					// Cancel out any matching properties in the serialized character settings.
					RichTextObjectHelpers.ResetMatchingProperties( characterStyle.CharacterSettings, node.Settings );
				}
			}

			if ( node.HasCustomAttributes )
			{
				NodeAttribute highlightAttribute = node.CustomAttributes.FirstOrDefault( a => a.Name == "HighlightAsUnsupported" );
				if ( highlightAttribute != null )
				{
					node.CustomAttributes.Remove( highlightAttribute );
					RichTextObjectHelpers.ApplyUnsupportedContentHighlight( GetWordDocumentManager( partManager ).AssociatedDocument, node );
				}
			}
		}

		#endregion //LoadREndElement

		#region LoadRStyleElement

		/// <summary>
		/// Like pStyle, only the id is stored here. It is resolved when the run ends.
		/// </summary>
		private static void LoadRStyleElement( XmlPartManagerBase partManager )
		{
			RunNode run = partManager.ContextStack.Get<RunNode>();
			if ( run == null )
				return;

			string id;
			WordProcessingMLMain.ReadRStyleElement( partManager, out id );
			run.StyleId = id;
		}

		#endregion //LoadRStyleElement

		#region LoadSdtElement

		/// <summary>
		/// A content control is reported here. Its sdtContent callback also opens an ignored
		/// region.
		/// </summary>
		private static void LoadSdtElement( XmlPartManagerBase partManager )
		{
			partManager.DocumentManager.OnUnsupportedContentDetected();
		}

		#endregion //LoadSdtElement

		#region LoadSdtContentElement

		/// <summary>
		/// Every sdtContent opens a region that LoadSdtContentEndElement closes.
		/// </summary>
		private static void LoadSdtContentElement( XmlPartManagerBase partManager )
		{
			// Collapses the content controls into ignored regions of the document.
			partManager.DocumentManager.OnUnsupportedContentDetected();
			partManager.EnterUnsupportedContentRegion();
		}

		#endregion //LoadSdtContentElement

		#region LoadSdtContentEndElement

		private static void LoadSdtContentEndElement( XmlPartManagerBase partManager )
		{
			partManager.ExitUnsupportedContentRegion();
		}

		#endregion //LoadSdtContentEndElement

		#region LoadTabElement

		/// <summary>
		/// A tab inside a run becomes a "\t" text node, which VisitTextNode writes back as a tab
		/// element. Outside a run, the element is handed to the common helper.
		/// </summary>
		public static void LoadTabElement( XmlPartManagerBase partManager )
		{
			RunNode run = partManager.ContextStack.Get<RunNode>();
			if ( run != null )
				run.ChildNodes.Add( new TextNode() { Text = "\t" } );
			else
				RichTextCommonPartHelpers.LoadTabElement( partManager );
		}

		#endregion //LoadTabElement

		#region LoadTblElement

		/// <summary>
		/// The table is attached to the current owner and becomes the context for its grid, rows
		/// and properties.
		/// </summary>
		private static void LoadTblElement( XmlPartManagerBase partManager )
		{
			NodeBase node = partManager.ContextStack.Get<NodeBase>();
			if ( node == null )
				return;

			TableNode table = new TableNode();
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, table );
			node.ChildNodes.Add( table );
			partManager.ContextStack.Push( table );
		}

		#endregion //LoadTblElement

		#region LoadTblGridElement

		/// <summary>
		/// The grid is assigned to the table before its columns are read, and gridCol callbacks
		/// fill it.
		/// </summary>
		private static void LoadTblGridElement( XmlPartManagerBase partManager )
		{
			TableNode table = partManager.ContextStack.Get<TableNode>();
			if ( table == null )
				return;

			// Create a grid.
			TableGrid grid = new TableGrid();
			table.Grid = grid;

			// Continue adding child nodes to the TableGrid.
			partManager.ContextStack.Push( grid );
		}

		#endregion //LoadTblGridElement

		#region LoadTblPrExElement

		/// <summary>
		/// The exceptions object is attached to the row and pushed, so later callbacks can retrieve
		/// it from the context stack.
		/// </summary>
		private static void LoadTblPrExElement( XmlPartManagerBase partManager )
		{
			TableRowNode node = partManager.ContextStack.Get<TableRowNode>();
			if ( node == null )
				return;

			TableRowSettingsExceptions rowSettings = new TableRowSettingsExceptions();

			partManager.ContextStack.Push( rowSettings );
			node.TableSettingsExceptions = rowSettings;
		}

		#endregion //LoadTblPrExElement

		#region LoadTblStyleElement

		/// <summary>
		/// Stores the table's style id. Unlike paragraphs and runs, no duplicated settings are
		/// cleared here.
		/// </summary>
		private static void LoadTblStyleElement( XmlPartManagerBase partManager )
		{
			TableNode table = partManager.ContextStack.Get<TableNode>();
			if ( table == null )
				return;

			string id;
			WordProcessingMLMain.ReadTblStyleElement( partManager, out id );
			table.StyleId = id;
		}

		#endregion //LoadTblStyleElement

		#region LoadTcElement

		/// <summary>
		/// The cell's id comes from ReadTcElement and not from ApplyIdToNode. VisitCellNode writes
		/// the same Id back when the cell is saved.
		/// </summary>
		private static void LoadTcElement( XmlPartManagerBase partManager )
		{
			TableRowNode row = partManager.ContextStack.Get<TableRowNode>();
			if ( row == null )
				return;

			string id;
			WordProcessingMLMain.ReadTcElement( partManager, out id );
			TableCellNode node = new TableCellNode();
			node.Id = id;
			row.ChildNodes.Add( node );
			partManager.ContextStack.Push( node );
		}

		#endregion //LoadTcElement

		#region LoadTElement

		/// <summary>
		/// A text element outside a run is ignored. The text is read with carriage returns and line
		/// feeds removed.
		/// </summary>
		private static void LoadTElement( XmlPartManagerBase partManager )
		{
			RunNode parent = partManager.ContextStack.Get<RunNode>();
			if ( parent == null )
				return;

			string resolvedText;
			WordProcessingMLMain.ReadTElement( partManager, out resolvedText );
			// A missing value becomes an empty text node, so a run still gets a child for every t
			// element.
			if ( resolvedText == null )
				resolvedText = String.Empty;
			else
			{
				if ( _resolvedTextBuilder == null )
					_resolvedTextBuilder = new StringBuilder();
				// Only \r and \n are skipped. Every other character, including tabs, is copied.
				for ( int i = 0; i < resolvedText.Length; i++ )
				{
					char ch = resolvedText[ i ];
					switch ( ch )
					{
						case '\r':
						case '\n':
							continue;
						default:
							_resolvedTextBuilder.Append( ch );
							break;
					}
				}
				// The lengths differ only when something was removed, so a string with no line
				// breaks is kept as is. Example: "a\r\nb" (length 4) gives "ab" (length 2), and
				// "ab" is used.
				if ( _resolvedTextBuilder.Length != resolvedText.Length )
					resolvedText = _resolvedTextBuilder.ToString();
				_resolvedTextBuilder.Clear(); // The parser calls us on the same thread, therefore this is threadsafe.
			}

			TextNode text = new TextNode() { Text = resolvedText };
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, text );
			parent.ChildNodes.Add( text );
		}

		#endregion //LoadTElement

		#region LoadTrElement

		/// <summary>
		/// The row's revision and paragraph ids are read but not stored.
		/// </summary>
		private static void LoadTrElement( XmlPartManagerBase partManager )
		{
			TableNode table = partManager.ContextStack.Get<TableNode>();
			if ( table == null )
				return;

			ST_LongHexNumber? paraId, textId, rsidR, rsidTr;
			WordProcessingMLMain.ReadTrElement( partManager, out paraId, out textId, out rsidR, out rsidTr );
			TableRowNode row = new TableRowNode();
			RichTextCommonPartHelpers.ApplyIdToNode( partManager, row );
			table.ChildNodes.Add( row );
			partManager.ContextStack.Push( row );
		}

		#endregion //LoadTrElement

		#region OnGraphicsContainerComplete

		/// <summary>
		/// Runs when an inline or anchor closes. If the container holds a graphical object, each
		/// ImageNode unpacked from it gets the container's node id, effect margin and size and is
		/// appended to the run. Without a graphical object, the content is reported as unsupported.
		/// With no container or no run, nothing happens.
		/// </summary>
		private static void OnGraphicsContainerComplete( XmlPartManagerBase partManager )
		{
			var graphicsContainer = partManager.ContextStack.Get<GraphicsContainer>();
			RunNode run = partManager.ContextStack.Get<RunNode>();
			if ( graphicsContainer == null || run == null )
				return;

			// No CT_GraphicalObject means the graphics container holds an unsupported content type.
			if ( graphicsContainer.GraphicalObject != null )
			{
				// Unpacked nodes that are not images are dropped.
				DocXUtilities.UnpackageGraphicalObject(
					partManager,
					graphicsContainer.GraphicalObject,
					n =>
					{
					    var image = n as ImageNode;
					    if (image == null)
					        return;

					    image.Id = graphicsContainer.NodeId;
					    image.RenderEffectsMargin = graphicsContainer.RenderEffectsMargin;
					    image.RenderSize = graphicsContainer.RenderSize;
						run.ChildNodes.Add( image );
					} );
			}
			else
			{
				partManager.DocumentManager.OnUnsupportedContentDetected();
			}
		}

		#endregion //OnGraphicsContainerComplete

		#region TryExitUnsupportedContentRegion

		/// <summary>
		/// Exits the region only if this node carries the IG_IsUnsupported marker, and removes the
		/// marker. A second call for the same node therefore returns false and leaves the stack of
		/// regions as it is.
		/// </summary>
		private static bool TryExitUnsupportedContentRegion( XmlPartManagerBase partManager, NodeBase node )
		{
			if ( node.HasCustomAttributes )
			{
				NodeAttribute isUnsupportedAttribute = node.CustomAttributes.FirstOrDefault( a => a.Name == "IG_IsUnsupported" );
				if ( isUnsupportedAttribute != null )
				{
					partManager.ExitUnsupportedContentRegion();
					node.CustomAttributes.Remove( isUnsupportedAttribute );
					return true;
				}
			}

			return false;
		}

		#endregion //TryExitUnsupportedContentRegion

		#endregion // Static F/Ms

		#region Base class overrides

		#region Constructor

		/// <summary>
		/// The constructor is private. Instance is the only instance, so the field state below is
		/// reused for each document this manager loads.
		/// </summary>
		private RichTextDocumentPartManager()
		{
			this._fieldInfos = new Stack<FieldInfo>();

			// Handle the 'background' child element of the Document element.
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/background", LoadBackgroundElement );

			// Profile all of the element paths that we care about.
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/document", LoadDocumentElement );

			// Handle the drawing closing element
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/drawing", LoadDrawingElement );
			// Elements whose end matters are registered twice: once when the element opens and
			// once when its children are done.
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/drawing", LoadDrawingEndElement );

			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/body", LoadBodyElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/br", LoadBrElement );
            base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/fldChar", LoadFldCharElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/gridCol", LoadGridColElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/hyperlink", LoadHyperlinkElement );
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/hyperlink", LoadHyperlinkEndElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/ins", LoadInsElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/instrText", LoadInstrTextElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/object", LoadObjectElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/p", LoadPElement );
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/p", LoadPEndElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pict", LoadPictElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pStyle", LoadPStyleElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/r", LoadRElement );
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/r", LoadREndElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rStyle", LoadRStyleElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/sdt", LoadSdtElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/sdtContent", LoadSdtContentElement );
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/sdtContent", LoadSdtContentEndElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/t", LoadTElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tbl", LoadTblElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tblGrid", LoadTblGridElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tblPrEx", LoadTblPrExElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyle", LoadTblStyleElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tc", LoadTcElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tr", LoadTrElement );

			// The shared helpers register callbacks for paragraph, run and table property
			// elements. The tab callback is registered after the pPr callbacks, and this class's
			// own LoadTabElement handles tabs.
			RichTextCommonPartHelpers.RegisterPPrLoadCallbacks( this );
			RichTextCommonPartHelpers.RegisterRPrLoadCallbacks( this );
			RichTextCommonPartHelpers.RegisterTblPrLoadCallbacks( this );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tab", LoadTabElement );

			// The DrawingML callbacks use the wordprocessingDrawing and main drawing namespaces
			// rather than the WordprocessingML one.
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/anchor", LoadAnchorElement );
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/anchor", LoadAnchorEndElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/cNvGraphicFramePr", LoadCNvGraphicFramePrElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/docPr", LoadDocPrElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/effectExtent", LoadEffectExtentElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/extent", LoadExtentElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/inline", LoadInlineElement );
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/inline", LoadInlineEndElement );
			base.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/main/graphic", LoadGraphicEndElement );
			base.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/drawingml/main/hlinkClick", LoadHlinkClickElement );
		}

		#endregion //Constructor

		#region CreateTargetLoadPriorityDictionary

		/// <summary>
		/// Lists the parts this part depends on, with their priorities 0, 1 and 2.
		/// </summary>
		public override Dictionary<PartManagerBase, int> CreateTargetLoadPriorityDictionary()
		{
			// We specifically need the theme to load before we start loading document elements, and the
			// numbering to load before the document body. We also need the styles to load before the body.
			return new Dictionary<PartManagerBase, int>()
			{
				{ RichTextThemePartManager.DocumentInstance,    0 },
				{ RichTextNumberingPartManager.Instance,        1 },
				{ RichTextStylesPartManager.Instance,           2 }
			};
		}

		#endregion //CreateTargetLoadPriorityDictionary

		#region InitializeForSerialization

		protected override void InitializeForSerialization()
		{
			// Adds the drawing part callbacks and creates fresh settings maps for this load or
			// save pass.
			base.InitializeForSerialization();
			// need to register handlers for DrawingPart Mangers

			DrawingPartManagerHelpers.RegisterLoadCallbacks( this );

			// Initialize character and paragraph shared setting lookups.
			this._sharedCharacterSettingsMap = new Dictionary<CharacterSettings, CharacterSettings>( RichTextObjectEqualityComparer<CharacterSettings>.Instance );
			this._sharedParagraphSettingsMap = new Dictionary<ParagraphSettings, ParagraphSettings>( RichTextObjectEqualityComparer<ParagraphSettings>.Instance );
			this._sharedTableAreaCellSettingsMap = new Dictionary<TableAreaCellSettings, TableAreaCellSettings>( RichTextObjectEqualityComparer<TableAreaCellSettings>.Instance );
			this._sharedTableCellSettingsMap = new Dictionary<TableCellSettings, TableCellSettings>( RichTextObjectEqualityComparer<TableCellSettings>.Instance );
			this._sharedTableAreaRowSettingsMap = new Dictionary<TableAreaRowSettings, TableAreaRowSettings>( RichTextObjectEqualityComparer<TableAreaRowSettings>.Instance );
			this._sharedTableRowSettingsMap = new Dictionary<TableRowSettings, TableRowSettings>( RichTextObjectEqualityComparer<TableRowSettings>.Instance );
		}

		#endregion //InitializeForSerialization

		#region SaveCore

		/// <summary>
		/// A context that is not a DocumentRootNode produces no work.
		/// </summary>
		protected override Synetors.Documents.Core.WorkItem SaveCore( object context )
		{
			DocumentRootNode rootNode = context as DocumentRootNode;
			if ( rootNode == null )
				return null;

			// The whole document XML is written by the visitor before any dependent part is
			// created. Creating the hyperlink and image relationships during the walk adds them to
			// this part.
			var visitor = new SaveVisitor( this );
			rootNode.Accept( visitor );

			var documentManager = this.WordDocumentManager;
			bool shouldWriteSettingsPart = false;
			// The steps run in order. Numbering is created if there are list wrappers or list
			// templates. Styles are created if root settings carry default character or paragraph
			// settings, or if any style exists. Settings are created if root settings are
			// non-null. Theme is always created.
			return Async
				.If( documentManager.ListWrappers.Any() || documentManager.ListTemplateWrappers.Any(), () =>
					documentManager.CreatePart( RichTextNumberingPartManager.Instance ) )
				.Then( () =>
				{
					// Example: settings that are present but have no defaults, together with zero
					// styles, give no styles part. shouldWriteSettingsPart is still set to true,
					// so the settings part is written.
					bool serializeDefaultProperties = false;
					if ( rootNode.Settings != null )
					{
						shouldWriteSettingsPart = true;
						if ( rootNode.Settings.DefaultCharacterSettings != null || rootNode.Settings.DefaultParagraphSettings != null )
						{
							serializeDefaultProperties = true;
						}
					}

					// The style count is checked only when the defaults did not already require
					// the styles part.
					if ( !serializeDefaultProperties )
					{
						serializeDefaultProperties = rootNode.Styles.Count != 0;
					}

					return Async.If(
						serializeDefaultProperties,
						() => documentManager.CreatePart( RichTextStylesPartManager.Instance ) );
				} )
				.Then( () => Async.If(
					shouldWriteSettingsPart,
					() => documentManager.CreatePart( RichTextSettingsPartManager.Instance, rootNode.Settings ) ) )
				.Then( () =>
					documentManager.CreatePart( RichTextThemePartManager.DocumentInstance ) );
		}
		#endregion //SaveCore

		#endregion //Base class overrides

		#region Properties

		/// <summary>
		/// The shared instance. Its constructor registers all the load callbacks.
		/// </summary>
		public readonly static RichTextDocumentPartManager Instance = new RichTextDocumentPartManager();

		/// <summary>
		/// These accessors return the maps created by InitializeForSerialization, or null before
		/// that has run.
		/// </summary>
		public Dictionary<CharacterSettings, CharacterSettings> SharedCharacterSettingsMap
		{
			get { return this._sharedCharacterSettingsMap; }
		}

		public Dictionary<ParagraphSettings, ParagraphSettings> SharedParagraphSettingsMap
		{
			get { return this._sharedParagraphSettingsMap; }
		}

		public Dictionary<TableAreaCellSettings, TableAreaCellSettings> SharedTableAreaCellSettingsMap
		{
			get { return this._sharedTableAreaCellSettingsMap; }
		}

		public Dictionary<TableCellSettings, TableCellSettings> SharedTableCellSettingsMap
		{
			get { return this._sharedTableCellSettingsMap; }
		}

		public Dictionary<TableAreaRowSettings, TableAreaRowSettings> SharedTableAreaRowSettingsMap
		{
			get { return this._sharedTableAreaRowSettingsMap; }
		}

		public Dictionary<TableRowSettings, TableRowSettings> SharedTableRowSettingsMap
		{
			get { return this._sharedTableRowSettingsMap; }
		}

		/// <summary>
		/// The document manager is cast on every access.
		/// </summary>
		public RichTextWordDocumentManager WordDocumentManager
		{
			get { return GetWordDocumentManager( this ); }
		}

		#endregion //Properties

		#region Methods

		#region GetWordDocumentManager/CreateRunNodeHelper/GetImageRenderSize

		/// <summary>
		/// Casts without checking, so it assumes the part is managed by a
		/// RichTextWordDocumentManager.
		/// </summary>
		private static RichTextWordDocumentManager GetWordDocumentManager( XmlPartManagerBase partManager )
		{
			return ( RichTextWordDocumentManager )partManager.DocumentManager;
		}

		/// <summary>
		/// Outside an unsupported region, a plain run is appended to the parent. Inside one, run
		/// creation is handed to a helper along with whether an earlier run was already created in
		/// this region. The flag is set to true before the call, so only the first call sees false.
		/// </summary>
		private static RunNode CreateRunNodeHelper( XmlPartManagerBase partManager, NodeBase parentNode )
		{
			if ( partManager.IsInUnsupportedContentRegion )
			{
				bool didCreateRunInUnsupportedContentRegion = partManager.HaveCreatedRunInUnsupportedContentRegion;
				partManager.HaveCreatedRunInUnsupportedContentRegion = true;
				return RichTextObjectHelpers.CreateRunNodeForUnsupportedContent( GetWordDocumentManager( partManager ).AssociatedDocument, parentNode, didCreateRunInUnsupportedContentRegion );
			}
			else
			{
				RunNode runNode = new RunNode();
				parentNode.ChildNodes.Add( runNode );
				return runNode;
			}
		}

		/// <summary>
		/// Picks the size in order: the node's resolved render size, then the transform's stretch
		/// size, then the image's own dimensions adjusted for cropping and transform. If none of
		/// these is available, it falls back to 100 by 100.
		/// </summary>
		public static RichTextSize GetImageRenderSize( ImageNode node )
		{
			RichTextSize? resolvedNodeRenderSize = RichTextObjectHelpers.GetImageNodeRenderSizeResolved( node );
			if ( resolvedNodeRenderSize != null )
				return resolvedNodeRenderSize.Value;

			if ( node.Transform != null && node.Transform.StretchSize != null )
				return node.Transform.StretchSize.Value;

			// The image data must be readable for its dimensions to be found. If the data is
			// missing or unreadable, the code goes on to the fixed fallback.
			RichTextImage image = Synetors.Documents.RichText.Serialization.SerializationUtilities.GetImageToSerialize( node );
			if ( image != null )
			{
				System.Windows.Size? size = ImageDimensionsHelper.GetDimensions( image.GetData() );
				if ( size != null )
					return ( RichTextSize )RichTextObjectHelpers.CalculateRenderSize( size.Value, node.Cropping, node.Transform );
			}

			return new RichTextSize( new System.Windows.Size( 100, 100 ) );
		}

		#endregion //GetWordDocumentManager/CreateRunNodeHelper/GetImageRenderSize

		#region FieldInfo

		/// <summary>
		/// Sections follow the fldChar sequence: instructions come before separate, the result
		/// comes between separate and end, and end comes last.
		/// </summary>
		private enum FieldInfoSection : byte
		{
			Header,
			Content,
			End
		}

		/// <summary>
		/// Only HYPERLINK fields are turned into nodes. Every other field type stays Unknown.
		/// </summary>
		private enum FieldInfoType : byte
		{
			Unknown,
			Hyperlink
		}

		/// <summary>
		/// State for one open complex field. It collects instruction text during the header
		/// section, decides the field type when the header ends, and remembers whether it opened an
		/// unsupported region so that its end can close that region.
		/// </summary>
		private class FieldInfo
		{
			private FieldInfoType _currentType;
			private FieldInfoSection _currentSection;
			private string _fieldInstructions;
			private bool _hasUnsupportedContent;

			/// <summary>
			/// Instruction text split across several instrText elements is joined. Text that
			/// arrives after separate is ignored.
			/// </summary>
			public void AppendFieldInstructions( string fieldInstructions )
			{
				if ( this._currentSection != FieldInfoSection.Header )
					return;

				this._fieldInstructions += fieldInstructions;
			}

			/// <summary>
			/// Closes the field. The region opened in OnHeaderSectionEnded is exited here. For a
			/// hyperlink field, both the active and the carried-over hyperlink are cleared, so runs
			/// after the field go back to their normal parent.
			/// </summary>
			public void OnContentSectionEnded( RichTextDocumentPartManager partManager, NodeBase currentOwner )
			{
				this._currentSection = FieldInfoSection.End;
				if ( this._hasUnsupportedContent )
					partManager.ExitUnsupportedContentRegion();

				// An Unknown field leaves the hyperlink state untouched, so an outer field
				// hyperlink continues to apply.
				switch ( this._currentType )
				{
					case FieldInfoType.Unknown:
					    return;

					case FieldInfoType.Hyperlink:
					    partManager._currentHyperlink = null;
						partManager._hyperlinkNodeToCloneInNextParagraph = null;
					    break;
				}
			}

			/// <summary>
			/// Ends the instruction section. Missing instructions, text the parser cannot parse,
			/// and any field type other than HYPERLINK all open an unsupported region for the
			/// field's result. A HYPERLINK field instead makes its new node the parent of the
			/// result runs.
			/// </summary>
			public void OnHeaderSectionEnded( RichTextDocumentPartManager partManager, NodeBase currentOwner )
			{
				this._currentSection = FieldInfoSection.Content;

				if ( this._fieldInstructions == null )
				{
					OnUnsupportedContentDetected( partManager );
					return;
				}

                // Example: instructions of HYPERLINK with a URL argument parse to a HyperlinkField
                // whose Uri and ScreenTip fill the node.
                Field field = Synetors.Documents.OfficeOpenXml.Word.FieldParser.Parse( this._fieldInstructions );
				if ( field == null )
				{
					OnUnsupportedContentDetected( partManager );
					return;
				}

				switch ( field.Type )
				{
					// The runs between separate and end then go under this node through
					// _currentHyperlink in LoadRElement.
					case FieldType.Hyperlink:
						partManager._currentHyperlink = ProcessHyperlinkField( ( HyperlinkField )field, currentOwner );
						return;

					default:
						OnUnsupportedContentDetected( partManager );
						return;
				}
			}

			#region OnUnsupportedContentDetected

			/// <summary>
			/// Sets _hasUnsupportedContent so that exactly one exit happens when the field ends.
			/// </summary>
			private void OnUnsupportedContentDetected( RichTextDocumentPartManager partManager )
			{
				partManager.EnterUnsupportedContentRegion();
				partManager.DocumentManager.OnUnsupportedContentDetected();
				this._hasUnsupportedContent = true;
			}

			#endregion //OnUnsupportedContentDetected

			#region ProcessHyperlinkField

			/// <summary>
			/// Sets the type to Hyperlink so that OnContentSectionEnded clears the hyperlink state.
			/// The node receives no id from the document.
			/// </summary>
			private HyperlinkNode ProcessHyperlinkField( HyperlinkField hyperlink, NodeBase currentOwner )
			{
				this._currentType = FieldInfoType.Hyperlink;
				HyperlinkNode node = new HyperlinkNode()
				{
					Tooltip = hyperlink.ScreenTip,
					Uri = hyperlink.Uri
				};

				// The node is added to the paragraph that contains the separate character. If
				// there is no such paragraph, the node is returned without a parent and runs are
				// still added to it.
				ParagraphNode paragraph = currentOwner.GetAncestorNode<ParagraphNode>();
				if ( paragraph != null )
					paragraph.ChildNodes.Add( node );

				return node;
			}

			#endregion //ProcessHyperlinkField
		} 
		#endregion //FieldInfo

		#region GraphicsContainer

		private enum GraphicsContainerType : byte
		{
			Inline,
			Anchor
		}

		/// <summary>
		/// Collects what the inline or anchor children report: node id, graphical object, effect
		/// margin and size. The container's end callback applies these to the unpacked images.
		/// </summary>
		private class GraphicsContainer
		{
			public GraphicsContainer( GraphicsContainerType type )
			{
				this.Type = type;
			}

			public CT_GraphicalObject GraphicalObject
			{
				get;
				set;
			}

			public string NodeId
			{
				get;
				set;
			}

			public RichTextMargin? RenderEffectsMargin
			{
				get;
				set;
			}

			public RichTextSize? RenderSize
			{
				get;
				set;
			}

			public GraphicsContainerType Type
			{
				get;
				private set;
			}
		} 
		#endregion //GraphicsContainer

		#region SaveVisitor

		/// <summary>
		/// Writes the node tree as WordprocessingML. Each visit writes its element and the
		/// extension nodeId attribute, visits the children, and closes the element. Because every
		/// start is matched by one WriteEndElement, the order of writes inside a method must not
		/// change.
		/// </summary>
		private class SaveVisitor : NodeTreeWalker
		{
			#region Private members

			private readonly RichTextWordDocumentManager _documentManager;
			/// <summary>
			/// Starts at 1 and goes up after each docPr, so the ids are 1, 2, 3 within one save.
			/// </summary>
			private uint _nextDrawingId;
			/// <summary>
			/// Starts at 0 and is incremented before use, so the first picture id is 1.
			/// </summary>
			private uint _nextPictureId;
			private readonly RichTextDocumentPartManager _partManager;
			/// <summary>
			/// Images already written keep the relationship ids they were given, so the same image
			/// object or URI is stored only once per save.
			/// </summary>
			private readonly Dictionary<RichTextImage, string> _savedImagesToRelationshipId;
			private readonly Dictionary<string, string> _savedImageUrisToRelationshipId;
			/// <summary>
			/// Holds the text between tabs for VisitTextNode. It is empty again after each text
			/// node is written.
			/// </summary>
			private readonly StringBuilder _textNodeBuffer;
			#endregion //Private members

			#region Constructor

			public SaveVisitor( RichTextDocumentPartManager partManager )
			{
				this._documentManager = partManager.WordDocumentManager;

				// Drawing element IDs are in the range [1, 4025769932] and need to be unique only within the document
				// part. Image element IDs are unique from drawing element IDs but unique within each docx part. For simplicity, just use the same counter.
				// See http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.wordprocessing.readonlypicture_members(v=office.14).aspx.
				this._nextDrawingId = 1;

				this._partManager = partManager;
				// Create dictionaries that track image objects and their resource containers.
				this._savedImagesToRelationshipId = new Dictionary<RichTextImage, string>();
				this._savedImageUrisToRelationshipId = new Dictionary<string, string>();
				this._textNodeBuffer = new StringBuilder();
			}

			#endregion //Constructor

			#region Base Class Overrides

			#region VisitBodyNode

			/// <summary>
			/// Writes body, its id and its children.
			/// </summary>
			public override void VisitBodyNode( DocumentBodyNode node )
			{
				WordProcessingMLMain.WriteBodyElement( _partManager );
				_partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );

				this.VisitChildren( node );
				_partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitBodyNode

			#region VisitBreakNode

			/// <summary>
			/// The break type and clear mode are converted back to the ST_ enums that LoadBrElement
			/// read.
			/// </summary>
			public override void VisitBreakNode( BreakNode node )
			{
				WordProcessingMLMain.WriteBrElement( this._partManager, DocXUtilities.ToST_BrType( node.BreakType ), DocXUtilities.ToST_BrClear( node.BreakClearMode ) );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
				this.VisitChildren( node );
				this._partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitBreakNode

			#region VisitCellNode

			/// <summary>
			/// The cell's Id is written both as the tc element's own id and as the nodeId
			/// extension. The cell properties are written before the content.
			/// </summary>
			public override void VisitCellNode( TableCellNode node )
			{
				WordProcessingMLMain.WriteTcElement( this._partManager, node.Id );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
				// Handle setting up the cell, such as the TableCellProperties.
				RichTextCommonPartHelpers.SaveTableCellSettings( this._partManager, node.Settings, true );

				// Visit the child nodes of the node.
				this.VisitChildren( node );

				// An ST_Cell must end with a paragraph element.
				if ( node.ChildNodes.Count == 0 || !( node.ChildNodes[ node.ChildNodes.Count - 1 ] is ParagraphNode ) )
				{
					// An empty paragraph is added when the cell is empty or does not end with a
					// paragraph, so the cell still closes with one.
					WordProcessingMLMain.WritePElement( _partManager, default( ST_LongHexNumber? ), default( ST_LongHexNumber? ), default( ST_LongHexNumber? ), default( ST_LongHexNumber? ), default( ST_LongHexNumber? ) );
					_partManager.XmlWriteManager.WriteEndElement();
				}

				_partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitCellNode
			#region VisitHyperlinkNode

			/// <summary>
			/// A hyperlink whose only content is a single run holding a single image is not written
			/// as w:hyperlink. VisitImageNode puts the link into that image's docPr as hlinkClick
			/// instead, which LoadHlinkClickElement reads back.
			/// </summary>
			public override void VisitHyperlinkNode( HyperlinkNode node )
			{
				if ( ShouldUseHlinkClickInImageDocPr( node ) )
				{
					VisitChildren( node );
					return;
				}

				WriteHyperlinkNodeStartElement( node );
				VisitChildren( node );
				_partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitHyperlinkNode

			#region VisitImageNode

			/// <summary>
			/// Writes drawing, then inline with zero wrap distances. Inside inline come extent, an
			/// optional effectExtent, docPr with an optional hlinkClick, cNvGraphicFramePr with
			/// graphicFrameLocks, and graphic. Each child is closed before the next one starts.
			/// </summary>
			public override void VisitImageNode( ImageNode node )
			{
				// Drawing tag gets opening tag here
				WordProcessingMLMain.WriteDrawingElement( this._partManager );
				DrawingMLWordProcessingDrawing.WriteInlineElement(
					this._partManager,
					0,
					0,
					0,
					0 );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );

				// The size comes from GetImageRenderSize and is used both for extent and as the
				// default transform in the graphic.
				RichTextSize renderSize = RichTextDocumentPartManager.GetImageRenderSize( node );
				// EMU values are rounded half away from zero before the cast, so 12.5 becomes 13
				// and -12.5 becomes -13.
				DrawingMLWordProcessingDrawing.WriteExtentElement(
					this._partManager,
					( long )Utilities.MidpointRoundingAwayFromZero( renderSize.Width.Emus ),
					( long )Utilities.MidpointRoundingAwayFromZero( renderSize.Height.Emus ) );
				this._partManager.XmlWriteManager.WriteEndElement();

				// Write out the margin prior to the effects (if any).
				RichTextMargin? renderEffectsMargin = node.RenderEffectsMargin;
				if ( renderEffectsMargin != null )
				{
					RichTextMargin margin = node.RenderEffectsMargin.Value;
					DrawingMLWordProcessingDrawing.WriteEffectExtentElement(
						this._partManager,
						( long )Utilities.MidpointRoundingAwayFromZero( margin.Left.Emus ),
						( long )Utilities.MidpointRoundingAwayFromZero( margin.Top.Emus ),
						( long )Utilities.MidpointRoundingAwayFromZero( margin.Right.Emus ),
						( long )Utilities.MidpointRoundingAwayFromZero( margin.Bottom.Emus ) );
					this._partManager.XmlWriteManager.WriteEndElement();
				}

				// Write out the name for the drawingml which is required by Word to find the image
				string inlineDrawingName = "Picture " + this._nextDrawingId;
				// The post-increment gives this docPr the current id and moves the counter on for
				// the next image.
				DrawingMLWordProcessingDrawing.WriteDocPrElement(
					this._partManager,
					this._nextDrawingId++,
					inlineDrawingName,
					null,
					false,
					null );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/isSupported", ST_OnOff.True.ToString() );

				// node.Parent.Parent reaches the hyperlink when the image sits in a run inside
				// one. It must fit the same single-run, single-image shape that made
				// VisitHyperlinkNode skip its own element.
				HyperlinkNode hyperlink = node.Parent.Parent as HyperlinkNode;
				if ( hyperlink != null && ShouldUseHlinkClickInImageDocPr( hyperlink ) )
				{
					string tooltip = hyperlink.Tooltip ?? "";
					bool trackHistory = hyperlink.TrackHistory;
					// A null Uri gives a null relationship id. Otherwise a hyperlink relationship
					// is created for this image's link.
					string uri = hyperlink.Uri == null ? null : _documentManager.CreateHyperlinkRelationship( new Uri( hyperlink.Uri, UriKind.RelativeOrAbsolute ) );
					DrawingMLMain.WriteHlinkClickElement(
						this._partManager,
						uri,
						"", "", "", tooltip, trackHistory, false, false );
					this._partManager.XmlWriteManager.WriteEndElement();
				}

				// Closes docPr after the optional hlinkClick has been written inside it.
				this._partManager.XmlWriteManager.WriteEndElement();

				// Drawing element
				DrawingMLWordProcessingDrawing.WriteCNvGraphicFramePrElement( _partManager );
				_partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/isSupported", ST_OnOff.True.ToString() );
				// The isSupported markers written here are what LoadCNvGraphicFramePrElement and
				// LoadDocPrElement check when the file is read back.
				DrawingMLMain.WriteGraphicFrameLocksElement( this._partManager, false, false, false, true, false, false );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/isSupported", ST_OnOff.True.ToString() );
				this._partManager.XmlWriteManager.WriteEndElement();
				this._partManager.XmlWriteManager.WriteEndElement();

				// The element closed after the graphic is inline. The last WriteEndElement then
				// closes drawing.
				DrawingPartManagerHelpers.SaveGraphicElement( this._partManager, this.CreateCT_GraphicalObjectFromImage( node, renderSize ) );
				this._partManager.XmlWriteManager.WriteEndElement();

				// End drawing tag
				this._partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitImageNode
			#region VisitParagraphNode

			/// <summary>
			/// Opens p with its settings and closes it after the children.
			/// </summary>
			public override void VisitParagraphNode( ParagraphNode node )
			{
				// Write the opening paragraph tag (with the property settings).
				this.WriteParagraphNodeStartElement( node );

				// Visit the child nodes of the ParagraphNode, then close the paragraph tag.
				VisitChildren( node );
				_partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitParagraphNode

			#region VisitRootNode

			/// <summary>
			/// Declares the extension namespace on the root before any nodeId attribute is written.
			/// The background, if any, is written as the first child of document.
			/// </summary>
			public override void VisitRootNode( DocumentRootNode node )
			{
				// Write the opening document tag.
				WordProcessingMLMain.WriteDocumentElement( _partManager, this._partManager.DocumentManager.Conformance );
				this._partManager.XmlWriteManager.WriteNamespaceDeclaration( IGOfficeExtensions.Instance, true );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
				// A background exists only when both Settings and its Background are set. This
				// matches what LoadBackgroundElement stores.
				if ( node.Settings != null && node.Settings.Background != null )
				{
					ST_HexColor? color;
					ST_ThemeColor? themeColor;
					ST_UcharHexNumber? themeTint, themeShade;
					RichTextCommonPartHelpers.GetColorInfoValues(
						this._partManager,
						node.Settings.Background,
						out color, out themeColor, out themeTint, out themeShade );

					WordProcessingMLMain.WriteBackgroundElement( this._partManager, color, themeColor, themeTint, themeShade );
					this._partManager.XmlWriteManager.WriteEndElement();
				}

				// Visit children to write the ParagraphNodes.
				VisitChildren( node );

				// Close the document tag.
				_partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitRootNode

			#region VisitRowNode

			/// <summary>
			/// Row-level table exceptions are written as tblPrEx before trPr, and the cells follow.
			/// </summary>
			public override void VisitRowNode( TableRowNode node )
			{
				WordProcessingMLMain.WriteTrElement( this._partManager );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
				// Passing WriteTblPrExElement makes the shared table-settings writer use tblPrEx
				// as the wrapping element.
				RichTextCommonPartHelpers.SaveTableSettings( this._partManager, node.TableSettingsExceptions, null, WordProcessingMLMain.WriteTblPrExElement );

				// Add the row settings.
				RichTextCommonPartHelpers.SaveTableRowSettings( this._partManager, node.Settings );

				// Visit the child nodes of the node.
				VisitChildren( node );

				this._partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitRowNode
			#region VisitRunNode

			/// <summary>
			/// Opens r with its character settings and style before the children are written.
			/// </summary>
			public override void VisitRunNode( RunNode node )
			{
				this.WriteRunNodeStartElement( node );

				VisitChildren( node );
				this._partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitRunNode
			#region VisitTableNode

			/// <summary>
			/// Table properties, including the style, and the grid are written before the rows.
			/// </summary>
			public override void VisitTableNode( TableNode node )
			{
				WordProcessingMLMain.WriteTblElement( this._partManager );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
				RichTextCommonPartHelpers.SaveTableSettings( this._partManager, node.Settings, node.StyleId );
				RichTextCommonPartHelpers.SaveTableGrid( this._partManager, node.Grid );
				VisitChildren( node );
				this._partManager.XmlWriteManager.WriteEndElement();
			}

			#endregion //VisitTableNode
			#region VisitTextNode

			/// <summary>
			/// Splits the text at tab characters into t and tab elements. Example: "a\tb" gives t
			/// "a", tab, t "b". Only t elements made from the buffer carry the nodeId.
			/// </summary>
			public override void VisitTextNode( TextNode node )
			{
				bool elementWritten = false;
				string text = node.Text;
				if ( text != null )
				{
					for ( int i = 0, length = text.Length; i < length; i++ )
					{
						char ch = text[ i ];
						switch ( ch )
						{
							// The pending text is flushed first, so the tab appears in the correct
							// position.
							case '\t':
								this.WriteTElementFromBuffer( node, ref elementWritten );
								WordProcessingMLMain.WriteTabElement( _partManager );
								this._partManager.XmlWriteManager.WriteEndElement();
								break;
							default:
								this._textNodeBuffer.Append( ch );
								break;
						}
					}
					// Flushes any text after the last tab. This also leaves the shared buffer
					// empty for the next node.
					this.WriteTElementFromBuffer( node, ref elementWritten );
				}

				// Null text, empty text, or text made only of tabs writes no t from the buffer. An
				// empty t without a nodeId is written so the run still contains text.
				if ( !elementWritten )
				{
					WordProcessingMLMain.WriteTElement( _partManager, String.Empty );
					this._partManager.XmlWriteManager.WriteEndElement();
				}
			}
			#endregion //VisitTextNode
			#endregion //Base Class Overrides

			#region CreateCT_GraphicalObjectFromImage

			/// <summary>
			/// Builds the a:graphic for one picture: a rect geometry, a stretch fill, cropping as
			/// the source rectangle, and the node's transform, or the render size if there is no
			/// transform. The image is both embedded and linked through the two save helpers.
			/// Either relationship is null when the node has nothing for it.
			/// </summary>
			public CT_GraphicalObject CreateCT_GraphicalObjectFromImage( ImageNode node, RichTextSize renderSize )
			{
				// Transform being null equates to the image being inside the text.

				// If a Transform is supplied, use it. Otherwise, default to the renderSize.
				CT_Transform2D transform = DocXUtilities.ToCT_Transform2D( node.Transform ) ?? new CT_Transform2D()
				{
					Extents = DocXUtilities.ToCT_PositiveSize2D( renderSize )
				};

				// a_graphic
				CT_GraphicalObject result = new CT_GraphicalObject()
				{
					GraphicData = new CT_GraphicalObjectData()
					{
						// http://schemas.openxmlformats.org/drawingml/2006/picture
						Uri = DrawingMLPicture.Instance.GetNamespaceUri( this._partManager.DocumentManager.Conformance ),
						ContentByStrictElementName = new List<Tuple<string, object>>()
						{
							// a_pic
							Tuple.Create<string, object>( DrawingMLPicture.Instance.pic, new CT_Picture()
							{
								// a_nvPicPr
								NvPicPr = new CT_PictureNonVisual()
								{
									// a_cNvPr
									CNvPr = new CT_NonVisualDrawingProps()
									{
										Id = ++this._nextPictureId, Name = "Image"
									},
									CNvPicPr = new CT_NonVisualPictureProperties()
								},

								// a_blipFill
								BlipFill = new CT_BlipFillProperties()
								{
									Blip = new CT_Blip()
									{
										// r_embed -> part which the embedded data should pull data from
										// r_link -> URI which the data should pull the image data from
										Embed = this.SaveImage( Synetors.Documents.RichText.Serialization.SerializationUtilities.GetImageToSerialize( node ) )?.GetResult(),
										Link = this.SaveImageUri( Synetors.Documents.RichText.Serialization.SerializationUtilities.GetImageUriToSerialize( node ) )
									},
									SrcRect = DocXUtilities.ToCT_RelativeRect( node.Cropping ),
									FillMode = new CT_StretchInfoProperties()
									{
										FillRect = new CT_RelativeRect()
									}
								},

								// a_spPr
								SpPr = new CT_ShapeProperties()
								{
									Xfrm = transform,

									Geom = new CT_PresetGeometry2D()
									{
										Prst = ST_ShapeType.rect,

										AvLst = new CT_GeomGuideList()
									}
								}
							} )
						}
					}
				};

				// The picture id was taken from _nextPictureId while the object was built, so each
				// call uses a new id.
				return result;
			}

			#endregion //CreateCT_GraphicalObjectFromImage

			#region Save methods

			#region SaveImage

			/// <summary>
			/// Returns the relationship id of the stored image part. A null image or an unhandled
			/// format returns null, and a repeated image returns its cached id as an already
			/// completed work item.
			/// </summary>
			private Synetors.Documents.Core.WorkItem<string> SaveImage( RichTextImage image )
			{
				if ( image == null )
					return null;

				string relationshipId;
				// The cache key is the image object itself, so the cache follows the dictionary's
				// default equality for RichTextImage.
				if ( this._savedImagesToRelationshipId.TryGetValue( image, out relationshipId ) )
					return Synetors.Documents.Core.WorkItem.FromResult( relationshipId );

				ImagePartManagerBase imagePartManager;
				switch ( image.Format )
				{
					case RichTextImageFormat.Bmp:
						imagePartManager = BmpPartManager.BmpInstance;
						break;
					case RichTextImageFormat.Dib:
						imagePartManager = BmpPartManager.DibInstance;
						break;
					case RichTextImageFormat.Emf:
						imagePartManager = EmfPartManager.Instance;
						break;
					case RichTextImageFormat.Gif:
						imagePartManager = GifPartManager.Instance;
						break;
					case RichTextImageFormat.Jpeg:
						imagePartManager = JpegPartManager.Instance;
						break;
					case RichTextImageFormat.Png:
						imagePartManager = PngPartManager.Instance;
						break;
					case RichTextImageFormat.Tiff:
						imagePartManager = TiffPartManager.Instance;
						break;
					case RichTextImageFormat.Wmf:
						imagePartManager = WmfPartManager.Instance;
						break;
					default:
						return null;
				}

				// The part manager's base part name is used to look up the image format for the
				// data.
				string ext = imagePartManager.BaseWordPartName;
				Synetors.Imaging.ImageFormat imageFormat = imagePartManager.GetFormat( ext );

				// The data is copied into an array and tagged with the source image.
				ImageData imageData = new ImageData( imageFormat, image.GetData().ToArray() );
				imageData.Tag = image;
				// The cache entry is written only after the part has been created. Item2 of the
				// result is the relationship id.
				return this._partManager.DocumentManager.CreatePart( imagePartManager, imageData )
					.Then( t =>
					{
					    string result = t.GetResult().Item2;
						this._savedImagesToRelationshipId[ image ] = result;
					    return result;
					} );
			}

			#endregion //SaveImage

			#region SaveImageUri

			private string SaveImageUri( string imageUri )
			{
				if ( imageUri == null )
					return null;

				// Handle relative URIs to determine the absolute URI.
				Uri finalUri;
				Uri webRootUri;
				// If the URI cannot be resolved either way, null is returned and no link is
				// written.
				if ( Uri.TryCreate( this._documentManager.GetLocalPath(), UriKind.Absolute, out webRootUri ) )
				{
					if ( !Uri.TryCreate( webRootUri, imageUri, out finalUri ) )
						return null;
				}
				else
				{
					if ( !Uri.TryCreate( imageUri, UriKind.Absolute, out finalUri ) )
						return null;
				}

				string relationshipId;
				// External relationships are cached by the original string, so the same text
				// reuses one relationship even if it appears on many images.
				if ( !this._savedImageUrisToRelationshipId.TryGetValue( imageUri, out relationshipId ) )
				{
					relationshipId = this._partManager.DocumentManager.CreateExternalRelationship( finalUri, ImagePartManagerBase.GetImageRelationshipType( this._documentManager.Conformance ) );
					this._savedImageUrisToRelationshipId[ imageUri ] = relationshipId;
				}
				return relationshipId;
			}

			#endregion //SaveImageUri

			#region ShouldUseHlinkClickInImageDocPr

			/// <summary>
			/// Returns true only for exactly one child run that holds exactly one ImageNode. Any
			/// other shape is written as w:hyperlink.
			/// </summary>
			private static bool ShouldUseHlinkClickInImageDocPr( HyperlinkNode hyperlinkNode )
			{
				if ( hyperlinkNode.ChildNodes.Count != 1 )
					return false;

				RunNode run = hyperlinkNode.ChildNodes[ 0 ] as RunNode;
				if ( run == null || run.ChildNodes.Count != 1 )
					return false;

				return run.ChildNodes[ 0 ] is ImageNode;
			}

			#endregion //ShouldUseHlinkClickInImageDocPr

			#region WriteHyperlinkNodeStartElement

			/// <summary>
			/// Only the tooltip, history and URI are written. Because anchor, target frame and doc
			/// location are always null, a saved link never takes the docLocation or anchor path
			/// when it is loaded again.
			/// </summary>
			private void WriteHyperlinkNodeStartElement( HyperlinkNode node )
			{
				string anchor = null;
				string tooltip = node.Tooltip;
				string tgtFrame = null;
				bool history = node.TrackHistory;
				string docLocation = null;
				// Each written hyperlink creates its own relationship from the stored URI, which
				// may be relative or absolute.
				string relationshipId = node.Uri == null ? null : this._documentManager.CreateHyperlinkRelationship( new Uri( node.Uri, UriKind.RelativeOrAbsolute ) );

				WordProcessingMLMain.WriteHyperlinkElement( this._partManager, anchor, tooltip, tgtFrame, history, docLocation, relationshipId );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
			}

			#endregion

			#region WriteParagraphNodeStartElement

			/// <summary>
			/// The p element is written without revision ids.
			/// </summary>
			private void WriteParagraphNodeStartElement( ParagraphNode node )
			{
				WordProcessingMLMain.WritePElement( this._partManager, default( ST_LongHexNumber? ), default( ST_LongHexNumber? ), default( ST_LongHexNumber? ), default( ST_LongHexNumber? ), default( ST_LongHexNumber? ) );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
				// The unclosedParagraph marker is written only when the paragraph mark is not
				// selected. LoadPElement reads it back into IsLastParagraphMissingParagraphMark.
				bool isParagraphMarkSelected = Synetors.Documents.RichText.Serialization.SerializationUtilities.IsParagraphMarkSelected( node );
				if ( !isParagraphMarkSelected )
				{
					this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/unclosedParagraph", ST_OnOff.True.ToString() );
				}
				// Add the property settings of the document.
				RichTextCommonPartHelpers.SaveParagraphSettings( this._partManager, node.Settings, node.StyleId, node.MarkSettings, isParagraphMarkSelected );
			}

			#endregion //WriteParagraphNodeStartElement
			#region WriteRunNodeStartElement

			/// <summary>
			/// The r element is written without revision ids, followed by rPr from the run's
			/// settings and style.
			/// </summary>
			private void WriteRunNodeStartElement( RunNode node )
			{
				WordProcessingMLMain.WriteRElement( this._partManager, default( ST_LongHexNumber? ), default( ST_LongHexNumber? ), default( ST_LongHexNumber? ) );
				this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id );
				RichTextCommonPartHelpers.SaveCharacterSettings( this._partManager, node.Settings, node.StyleId );
			}

			#endregion //WriteRunNodeStartElement
			#region WriteTElementFromBuffer

			/// <summary>
			/// Writes the buffered text as one t element, with the nodeId added through the
			/// attribute callback, and clears the buffer. elementWritten tells VisitTextNode
			/// whether a fallback empty t is needed.
			/// </summary>
			private void WriteTElementFromBuffer( TextNode node, ref bool elementWritten )
			{
				// An empty buffer writes nothing. This happens with two tabs in a row or a tab at
				// the start of the text.
				if ( this._textNodeBuffer.Length == 0 )
					return;

				elementWritten = true;
				WordProcessingMLMain.WriteTElement( this._partManager, this._textNodeBuffer.ToString(), () => this._partManager.XmlWriteManager.WriteAttribute( "http://schemas.synetors.com/officeExtensions/nodeId", node.Id ) );
				this._partManager.XmlWriteManager.WriteEndElement();
				this._textNodeBuffer.Clear();
			}

			#endregion //WriteTElementFromBuffer

			#endregion //Save methods
		}
		#endregion //SaveVisitor

		#endregion //Methods
	}
}
