/*
 * Holds the state of one XLSX load: lookup tables that part managers fill and read while parsing,
 * such as formats, fonts, fills, borders, styles, sheets by part path, shape anchors and
 * transforms, pending named references and external workbook references. The constructor gives
 * each instance its own document manager over the stream, so separate loads do not share parse
 * state. LoadCore runs that manager, then copies round-trip parts and theme font names onto the
 * workbook. After global settings load, pending names are added and their formulas initialized,
 * and numeric workbook indices in all formulas are connected to the loaded references. Shape
 * anchors and transforms are recorded during the parse and applied when a root-level shape is
 * attached, with group children positioned recursively from their transforms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Synetors.Documents.Core.Packaging;
using Synetors.Documents.Excel.FormulaUtilities;
using Synetors.Documents.Excel.FormulaUtilities.Tokens;
using Synetors.Documents.Excel.Serialization.Excel2007;
using Synetors.Documents.Excel.Serialization.Excel2007.XLSX;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Excel;
using RoundTripControlData = Synetors.Documents.Core.RoundTripControlData;

namespace Synetors.Documents.Excel.Serialization
{
	partial class WorkbookLoadManagerExcel2007 : WorkbookLoadManager
	{
		#region Member Variables

		private WorkbookSerializationDataExcel2007 _commonData;
		private readonly List<ColorInfo> _fontColorInfos = new List<ColorInfo>( );
		/// <summary>
		/// Keyed by string with raw bytes, exposed through LegacyDrawingDocuments.
		/// </summary>
		private readonly Dictionary<string, byte[]> _legacyDrawingDocuments = new Dictionary<string, byte[]>( );
		private readonly Dictionary<uint, UnknownShape> _loadedLegacyShapesByShapeId = new Dictionary<uint, UnknownShape>( );
		private readonly FontCollection _majorFonts = new FontCollection( );
		private readonly FontCollection _minorFonts = new FontCollection( );
		private readonly List<NamedReferenceInfo> _namedReferenceInfos = new List<NamedReferenceInfo>( );
		/// <summary>
		/// Starts with the current workbook reference at position zero. ParseLoadedNameFormula
		/// passes this list to Formula.Parse.
		/// </summary>
		private readonly List<WorkbookReferenceBase> _orderedExternalReferences;
		private readonly Dictionary<string, List<WorksheetShape>> _rootLevelShapesByDrawingPartName = new Dictionary<string, List<WorksheetShape>>( );
		private readonly Dictionary<WorksheetShape, EG_Anchor> _shapeAnchors = new Dictionary<WorksheetShape, EG_Anchor>( );
		/// <summary>
		/// Filled through SetShapeTransform and read when child shapes in groups are positioned.
		/// </summary>
		public readonly Dictionary<WorksheetShape, CT_Transform2D> _shapeTransforms = new Dictionary<WorksheetShape, CT_Transform2D>( );
		/// <summary>
		/// Exposed through StylesByCellStyleXfId, which maps a cell style format index to its
		/// WorkbookStyle.
		/// </summary>
		private readonly Dictionary<int, WorkbookStyle> _stylesByCellStyleXfId = new Dictionary<int, WorkbookStyle>( );
		private readonly Dictionary<string, Sheet> _sheetsByPartName = new Dictionary<string, Sheet>( );
		internal readonly bool IsDuplicateFormulaParsingOptimized;
		/// <summary>
		/// These three metadata lists are created on first access through their properties.
		/// </summary>
		private List<WorkbookMetadataItem> _cellMetadata;
		private List<WorkbookMetadataType> _metadataTypes;
		private List<WorkbookMetadataItem> _valueMetadata;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// The base receives a file name taken from the stream. When a conformance class is given,
		/// it is forwarded to the document manager.
		/// </summary>
		public WorkbookLoadManagerExcel2007( Workbook workbook, System.IO.Stream stream, WorkbookLoadOptions loadOptions, ST_ConformanceClass? conformance = null, IPackageFactory packageFactoryOverride = null )
			: base( workbook, Utilities.GetFileName( stream ) )
		{
			// The current workbook is placed first, so external references added later follow it
			// in parse order.
			_orderedExternalReferences = new List<WorkbookReferenceBase> { this.Workbook.CurrentWorkbookReference };

			// A null options object counts as optimized, and the default package factory is used
			// when no override factory is given.
			this.IsDuplicateFormulaParsingOptimized = null == loadOptions || loadOptions.IsDuplicateFormulaParsingOptimized;

			// We need a private manager instance per load manager so the load managers can be loading
			// workbooks simultaneously.
			_commonData = new WorkbookSerializationDataExcel2007( new ObjectModelExcelDocumentManager( this, packageFactoryOverride ?? ( null == loadOptions ? new PackageFactory( ) : loadOptions.PackageFactoryResolved ), stream, conformance ) );
		}

		#endregion // Constructor

		#region Dispose

		/// <summary>
		/// Called to dispose the object.
		/// </summary>
		/// <param name="disposing">Indicates whether called from <see cref="IDisposable.Dispose"/> method.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// The document manager created in the constructor is disposed only on an explicit
				// dispose, not from a finalizer.
				this.DocumentManager.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region GetLoadedDefaultCellFormat

		/// <summary>
		/// Returns the default cell format that was loaded.
		/// </summary>
		/// <returns></returns>
		public override WorksheetCellFormatData GetLoadedDefaultCellFormat()
		{
			// The first cell format entry is the default. Null means no cell formats were loaded.
			if ( this.CellXfs.Count == 0 )
				return null;

			return this.CellXfs[0].FormatDataObject;
		}

		#endregion // GetLoadedDefaultCellFormat

		#region LoadCore

		/// <summary>
		/// Called by the Load method once all the wiring up has been completed. If the derived implementation of 
		/// the <see cref="LoadCore"/> method need to return a <see cref="WorkItem"/> for the purpose of 
		/// asynchronous load, it can return a <see cref="WorkItem"/> In all other cases it 
		/// should return null.
		/// </summary>
		/// <returns>A WorkItem that represents the asynchronous operation or null if the derived class 
		/// synchronously completed the operation.</returns>
		protected override Core.WorkItem LoadCore( )
		{
			// Added before the document manager loads, so the workbook reference list already
			// holds the current workbook while parts are parsed.
			this.WorkbookReferences.Add( this.Workbook.CurrentWorkbookReference );

			// The continuation runs only after the whole document load has finished, when every
			// part's data is available.
			return Core.WorkItemExtensions.Then( this.DocumentManager.Load( ), ( ) =>
				{
					// used when saving but we need to store it on each workbook as well
					this.Workbook.Office2007ExtensibilityCache = this.DocumentManager.Office2007Extensibility;
					this.Workbook.Office2010ExtensibilityCache = this.DocumentManager.Office2010Extensibility;

					// The metadata part and the nine rich data parts are kept on the workbook as
					// round-trip data.
					this.Workbook.MetadataCache = (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/metadata.xml" );

					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/rdarray.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/rdrichvalue.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/rdrichvaluestructure.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/RdRichValueTypes.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/rdRichValueWebImage.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/rdsupportingpropertybag.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/rdsupportingpropertybagstructure.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/richStyles.xml" ) );
					this.Workbook.AddRichTextPart( (RoundTripControlData)this.DocumentManager.GetPartData( "/xl/richData/richValueRel.xml" ) );

					// The theme's font names are kept on the workbook so the default font reference used
					// when creating a new font can follow them.
					this.Workbook.MajorFontName = this.MajorFonts.DefaultFontName;
					this.Workbook.MinorFontName = this.MinorFonts.DefaultFontName;
				} );
		}

		#endregion // LoadCore

		#region OnAfterLoadGlobalSettings

		/// <summary>
		/// Invoked after the global settings (e.g. styles, named references) are loaded.
		/// </summary>
		public override void OnAfterLoadGlobalSettings()
		{
			// Names collected during parsing are added now, each with its hidden flag.
			foreach ( var nameInfo in this.NamedReferenceInfos )
			{
				this.AddInternalNamedReference( nameInfo.Reference, nameInfo.Hidden );
			}

			// Formulas are initialized only after every pending name has been added.
			foreach ( var namedRef in this.Workbook.NamedReferences )
			{
				if ( namedRef.FormulaInternal != null )
					namedRef.FormulaInternal.InitializeLoadedFormula( this.Workbook );
			}

			// The base handler runs before the formula pass, and the formula pass comes last.
			base.OnAfterLoadGlobalSettings( );
			// Visits every formula in the named references and sheets. One per-thread visitor is
			// re-initialized for each formula, and it replaces numeric workbook indices with
			// connected references.
			this.Workbook.IterateFormulas( ( ws, f ) =>
				{
					FormulaUtilities.FormulaContext formulaContext = new FormulaUtilities.FormulaContext( this.Workbook, f );
					var visitor = UpdateIndexedWorkbookReferencesVisitor.Initialize(formulaContext, this);
					visitor.VisitAll( );
				},
			this.Workbook.NamedReferences,
			this.Workbook.Sheets,
			true );
		}

		#endregion // OnAfterLoadGlobalSettings

		#region AddSheet

		/// <summary>
		/// A later call for the same part path replaces the earlier sheet.
		/// </summary>
		public void AddSheet( Sheet sheet, string partPath )
		{
			_sheetsByPartName[partPath] = sheet;
		}

		#endregion // AddSheet

		#region AttachRootLevelShapeToWorksheet

		/// <summary>
		/// Expects an anchor recorded by SetShapeAnchor. The anchor sets the shape's own bounds
		/// first, because child shapes in a group are positioned relative to those bounds before
		/// the shape joins the sheet.
		/// </summary>
		public void AttachRootLevelShapeToWorksheet( Sheet sheet, WorksheetShape shape )
		{
			var anchor = this.GetShapeAnchor( shape );
			anchor.Accept( ShapeAnchorApplicator.Instance, Tuple.Create( sheet, shape ) );

			this.PrepareShapeToBeAttached( sheet, shape );

			sheet.ShapesInternal.Add( shape );
		}

		#endregion // AttachRootLevelShapeToWorksheet

		#region GetShapeAnchor

		/// <summary>
		/// Returns null when no anchor was recorded for the shape.
		/// </summary>
		public EG_Anchor GetShapeAnchor( WorksheetShape shape )
		{
			EG_Anchor result;
			_shapeAnchors.TryGetValue( shape, out result );

			return result;
		}

		#endregion // GetShapeAnchor

		#region GetShapeTransform

		/// <summary>
		/// Returns null when no transform was recorded. Debug builds also assert in that case.
		/// </summary>
		public CT_Transform2D GetShapeTransform( WorksheetShape shape )
		{
			CT_Transform2D result;
			_shapeTransforms.TryGetValue( shape, out result );

			Debug.Assert( _shapeTransforms.ContainsKey( shape ), "Why dont we have the transform info in the dictionary?" );

			return result;
		}

		#endregion // GetShapeTransform

		#region GetSheet

		/// <summary>
		/// Returns null for an unknown part path.
		/// </summary>
		public Sheet GetSheet( string partPath )
		{
			Sheet sheet;
			_sheetsByPartName.TryGetValue( partPath, out sheet );

			return sheet;
		}

		#endregion // GetSheet

		#region GetWorksheet

		/// <summary>
		/// A null sheet passes through as null. A sheet that is not a Worksheet causes an
		/// InvalidCastException.
		/// </summary>
		public Worksheet GetWorksheet( string partPath )
		{
			var result = this.GetSheet( partPath );
			return (Worksheet)result;
		}

		#endregion // GetWorksheet

		#region ParseLoadedNameFormula

		/// <summary>
		/// Parses a defined-name value as a definition formula. It uses invariant culture, A1
		/// references, the worksheet on the context stack (or null), no row, column -1 and the
		/// ordered external references. Any exception yields null. For example, "Sheet1!$A$1" is
		/// parsed as "=Sheet1!$A$1".
		/// </summary>
		public static Formula ParseLoadedNameFormula( XmlPartManagerBase partManager, string value )
		{
			try
			{
				var manager = (ObjectModelExcelDocumentManager)partManager.DocumentManager;
				var wb = manager.Workbook;

				var context = FormulaParser.CreateFormulaContext(
					wb
					, partManager.ContextStack.Get<Worksheet>()

					// just pass null instead
					, (WorksheetRow)null
					, (short)(-1)

					// just pass in invariant
					, CultureInfo.InvariantCulture
					, CellReferenceMode.A1
					, FormulaType.Definition
				);

				// The parser expects a leading "=", so one is added before parsing.
				PreprocessLoadedFormula(ref value);

				var formula = Formula.Parse(value, FormulaType.Definition, context, manager.LoadManager.OrderedExternalReferences);
				return formula;
			}
			catch (Exception e)
			{
				Debug.Assert(e is NotSupportedException || e is NotImplementedException || e is ArgumentException,
					"Why are we having an exception in GetFormula of NamedReference?");

				// We will just ignore the problem for now.
			}

			return null;
		}

		/// <summary>
		/// Null or empty values, and values already starting with "=", are left unchanged. For
		/// example, "A1" becomes "=A1".
		/// </summary>
		public static void PreprocessLoadedFormula(ref string value)
		{
			// If this is not even a formula then we shouldn't parse it.
			// Checking for leading character of '=' should be fast.
			if (!string.IsNullOrEmpty(value) && !value.StartsWith("="))
				value = value.Insert(0, "=");
		}

		#endregion // ParseLoadedNameFormula

		#region SetShapeAnchor

		public void SetShapeAnchor( WorksheetShape shape, EG_Anchor anchor )
		{
			_shapeAnchors[shape] = anchor;
		}

		#endregion // SetShapeAnchor

		#region SetShapeTransform

		public void SetShapeTransform( WorksheetShape shape,  CT_Transform2D transform )
		{
			_shapeTransforms[shape] = transform;
		}

		#endregion // SetShapeTransform

		#region TryGetDxf

		/// <summary>
		/// Resolves the dxfId attribute into the loaded differential format list. A missing,
		/// non-integer or out-of-range id returns false with dxf null. For example, dxfId "3" with
		/// two loaded dxfs returns false.
		/// </summary>
		public static bool TryGetDxf( UnknownElementCache formatElement, Excel.Serialization.Excel2007.XLSX.ObjectModelExcelDocumentManager manager, out WorksheetCellFormatData dxf )
		{
			dxf = null;

			var dxfId = formatElement.GetAttribute( "dxfId", manager );

			if ( !dxfId.HasValue )
				return false;

			int index;
			if ( !int.TryParse( dxfId.Value.Value, out index ) )
				return false;

			if ( index < 0 || manager.LoadManager.Dxfs.Count <= index )
				return false;

			dxf = manager.LoadManager.Dxfs[index];
			return true;
		} 

		#endregion // TryGetDxf

		#region PrepareShapeToBeAttached

		/// <summary>
		/// Depth first: each child gets its bounds from its transform before its own children are
		/// visited. The group's OnLoadComplete runs only after all of its children are placed.
		/// Shapes that are not groups need nothing here.
		/// </summary>
		private void PrepareShapeToBeAttached( Sheet sheet, WorksheetShape shape )
		{
			WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
			if ( group == null )
				return;

			foreach ( WorksheetShape childShape in group.Shapes )
			{
				this.SetChildShapeBoundsFromTransform( sheet, childShape, group );
				this.PrepareShapeToBeAttached( sheet, childShape );
			}

			group.OnLoadComplete( );
		}

		#endregion // PrepareShapeToBeAttached

		#region SetChildShapeBoundsFromTransform

		/// <summary>
		/// The owning group's transform is cast to CT_GroupTransform2D. The child's absolute bounds
		/// come from its own transform and rotation, the group transform and the group's current
		/// bounds, so the group must be positioned before its children.
		/// </summary>
		private void SetChildShapeBoundsFromTransform( Sheet sheet, WorksheetShape shape, WorksheetShapeGroupBase owningGroup )
		{
			CT_Transform2D transform = this.GetShapeTransform( shape );
			CT_GroupTransform2D groupTransform = (CT_GroupTransform2D)this.GetShapeTransform( owningGroup );

			System.Windows.Rect bounds = GetAbsoluteShapeBoundsInTwips( transform, shape.Rotation, groupTransform, owningGroup.GetBoundsInTwips( ) );
			shape.SetBoundsInTwips( sheet, bounds );
		}

		#endregion // SetChildShapeBoundsFromTransform

		#region Properties

		public List<BorderInfo> Borders
		{
			get { return _commonData.Borders; }
		}

		/// <summary>
		/// Created empty on first access, like MetadataTypes and ValueMetadata.
		/// </summary>
		internal List<WorkbookMetadataItem> CellMetadata
		{
			get
			{
				if ( _cellMetadata == null )
					_cellMetadata = new List<WorkbookMetadataItem>( );

				return _cellMetadata;
			}
		}

		/// <summary>
		/// This and the other format, style, border and fill lists belong to the shared
		/// serialization data created in the constructor.
		/// </summary>
		public List<StyleInfo> CellStyles
		{
			get { return _commonData.CellStyles; }
		}

		public List<FormatInfo> CellStyleXfs
		{
			get { return _commonData.CellStyleXfs; }
		}

		public List<FormatInfo> CellXfs
		{
			get { return _commonData.CellXfs; }
		}

		public ObjectModelExcelDocumentManager DocumentManager
		{
			get { return _commonData.DocumentManager; }
		}

		public List<FillInfo> Fills
		{
			get { return _commonData.Fills; }
		}

		/// <summary>
		/// Cleared for each preset table style together with the dxf, fill and font lists.
		/// </summary>
		public List<ColorInfo> FontColorInfos
		{
			get { return _fontColorInfos; }
		}

		/// <summary>
		/// Set to true only by InitializeStandardTableStyles, on its temporary load manager.
		/// </summary>
		public bool IsLoadingPresetTableStyles { get; set; }

		internal Dictionary<string, byte[]> LegacyDrawingDocuments
		{
			get { return _legacyDrawingDocuments; }
		}

		public Dictionary<uint, UnknownShape> LoadedLegacyShapesByShapeId
		{
			get { return _loadedLegacyShapesByShapeId; }
		}

		public FontCollection MajorFonts
		{
			get { return _majorFonts; }
		}

		internal List<WorkbookMetadataType> MetadataTypes
		{
			get
			{
				if ( _metadataTypes == null )
					_metadataTypes = new List<WorkbookMetadataType>( );

				return _metadataTypes;
			}
		}

		public FontCollection MinorFonts
		{
			get { return _minorFonts; }
		}

		public List<NamedReferenceInfo> NamedReferenceInfos
		{
			get { return _namedReferenceInfos; }
		}

		/// <summary>
		/// The current workbook stays at position zero, followed by external references in the
		/// order they are added.
		/// </summary>
		public List<WorkbookReferenceBase> OrderedExternalReferences
		{
			get { return _orderedExternalReferences; }
		}

		public Dictionary<string, List<WorksheetShape>> RootLevelShapesByDrawingPartName
		{
			get { return _rootLevelShapesByDrawingPartName; }
		}

		public Dictionary<int, WorkbookStyle> StylesByCellStyleXfId
		{
			get { return _stylesByCellStyleXfId; }
		}

		internal List<WorkbookMetadataItem> ValueMetadata
		{
			get
			{
				if ( _valueMetadata == null )
					_valueMetadata = new List<WorkbookMetadataItem>( );

				return _valueMetadata;
			}
		}

		#endregion // Properties

		#region FontCollection class

		/// <summary>
		/// Maps font scripts to typefaces, ignoring case under the current culture, and numbers
		/// scripts in the order they are added. Adding "Jpan" and then "Hang" gives index 0 for
		/// Jpan and index 1 for Hang. Adding "jpan" again overwrites that typeface and also adds
		/// index 2.
		/// </summary>
		public class FontCollection
		{
			private readonly Dictionary<string, string> _fontScripts = new Dictionary<string, string>( StringComparer.CurrentCultureIgnoreCase );
			private readonly Dictionary<int, string> _indexes = new Dictionary<int, string>( );

			public void AddFontScript( string script, string typeface )
			{
				_fontScripts[script] = typeface;
				_indexes.Add( _indexes.Count, script );
			}

			/// <summary>
			/// Under a Japanese current culture, the "jpan" script's typeface is preferred.
			/// Otherwise, or when that script is absent, DefaultFontName is returned.
			/// </summary>
			public string GetCurrentFont( )
			{
				string font = null;

				if ( Utilities.IsCurrentCultureJapanese )
					_fontScripts.TryGetValue( "jpan", out font );

				if ( font != null )
					return font;

				return this.DefaultFontName;
			}

			public string DefaultFontName { get; set; }

			/// <summary>
			/// Returns false when the index is unknown or its typeface is null or empty.
			/// </summary>
			public bool TryGetFont( int index, out string script, out string typeface )
			{
				script = null;
				typeface = null;

				if ( _indexes.TryGetValue( index, out script ) )
					typeface = _fontScripts[script];

				return !string.IsNullOrEmpty( typeface );
			}
		}

		#endregion // FontCollection class

		#region ShapeAnchorApplicator class

		/// <summary>
		/// Applies a recorded anchor to a shape. Each visit sets the positioning mode before the
		/// bounds. When required anchor data is missing, or the sheet is not a worksheet for
		/// cell-based anchors, a 1-by-1 twip rectangle at the origin is applied and false is
		/// returned.
		/// </summary>
		private class ShapeAnchorApplicator : IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>
		{
			public static readonly ShapeAnchorApplicator Instance = new ShapeAnchorApplicator( );

			/// <summary>
			/// Position and extent are converted to twips and rounded, so the bounds do not depend
			/// on any cells.
			/// </summary>
			bool IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>.VisitCT_AbsoluteAnchor( CT_AbsoluteAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet sheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;

				if ( value.Pos == null || value.Ext == null )
					return ApplyDefaultBounds( sheet, shape );

				var bounds = Utilities.CreateRectangle(
					RoundToInt( value.Pos.X.GetTwips( ) ),
					RoundToInt( value.Pos.Y.GetTwips( ) ),
					RoundToInt( value.Ext.CX.GetTwips( ) ),
					RoundToInt( value.Ext.CY.GetTwips( ) ) );

				shape.SetBoundsInTwips( sheet, bounds );
				return true;
			}

			/// <summary>
			/// Only the top-left corner comes from a cell. The width and height come from the
			/// anchor's extent.
			/// </summary>
			bool IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>.VisitCT_OneCellAnchor( CT_OneCellAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet sheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				shape.PositioningMode = ShapePositioningMode.MoveWithCells;

				if ( value.From == null || value.Ext == null || sheet.Type != SheetType.Worksheet )
					return ApplyDefaultBounds( sheet, shape );

				Worksheet worksheet = (Worksheet)sheet;
				var from = XlsxUtilities.ToWorksheetCellAndPosition( value.From, worksheet );
				// Passing the same cell and position for both corners gives a zero-size rectangle
				// whose left and top are the start point.
				var cellBounds = WorksheetShape.GetBoundsInTwips( worksheet, from.Item1, from.Item2, from.Item1, from.Item2 );

				var bounds = Utilities.CreateRectangle(
					RoundToInt( cellBounds.Left ),
					RoundToInt( cellBounds.Top ),
					RoundToInt( value.Ext.CX.GetTwips( ) ),
					RoundToInt( value.Ext.CY.GetTwips( ) ) );

				shape.SetBoundsInTwips( worksheet, bounds );
				return true;
			}

			/// <summary>
			/// The positioning mode comes from the editAs value, and both corners are set as cell
			/// anchors.
			/// </summary>
			bool IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>.VisitCT_TwoCellAnchor( CT_TwoCellAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet sheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				shape.PositioningMode = XlsxUtilities.ToShapePositioningMode( value.EditAs );

				if ( value.From == null || value.To == null || sheet.Type != SheetType.Worksheet )
					return ApplyDefaultBounds( sheet, shape );

				Worksheet worksheet = (Worksheet)sheet;
				var from = XlsxUtilities.ToWorksheetCellAndPosition( value.From, worksheet );
				var to = XlsxUtilities.ToWorksheetCellAndPosition( value.To, worksheet );

				shape.SetAnchors( worksheet, from.Item1, from.Item2, to.Item1, to.Item2, false );
				return true;
			}

			private static bool ApplyDefaultBounds( Sheet sheet, WorksheetShape shape )
			{
				shape.SetBoundsInTwips( sheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
				return false;
			}

			/// <summary>
			/// Rounds midpoints away from zero, so 2.5 becomes 3 and -2.5 becomes -3, before
			/// truncating to int.
			/// </summary>
			private static int RoundToInt( double value )
			{
				return (int)MathUtilities.MidpointRoundingAwayFromZero( value );
			}
		}

		#endregion // ShapeAnchorApplicator class

		#region UpdateIndexedWorkbookReferencesVisitor class

		/// <summary>
		/// A formula token visitor that connects worksheet references whose workbook file name is a
		/// numeric index. One instance is kept per thread, and Initialize sets its load manager and
		/// context before each formula.
		/// </summary>
		internal class UpdateIndexedWorkbookReferencesVisitor : FormulaTokenVisitor
		{
			[ThreadStatic]
			private static UpdateIndexedWorkbookReferencesVisitor _instance;

			private WorkbookLoadManager _loadManager;

			private UpdateIndexedWorkbookReferencesVisitor( )
			{
			}

			/// <summary>
			/// Clears the load manager before the base reset runs.
			/// </summary>
			public override void Reset( )
			{
				_loadManager = null;
				base.Reset( );
			}

			public override void VisitCellReferenceToken( CellReferenceToken token )
			{
				WorksheetReference worksheet = token.WorksheetReference;

				// The token is changed only when a new connected reference was produced.
				if ( this.UpdateIndexedWorkbookReference( ref worksheet ) )
					token.WorksheetReference = worksheet;
			}

			public static UpdateIndexedWorkbookReferencesVisitor Initialize( FormulaContext context, WorkbookLoadManager loadManager )
			{
				if ( _instance == null )
					_instance = new UpdateIndexedWorkbookReferencesVisitor( );

				_instance._loadManager = loadManager;
				_instance.Context = context;
				return _instance;
			}

			/// <summary>
			/// The file name is read as an index into the load manager's WorkbookReferences. For
			/// example, "1" with three references connects to entry 1. References that are null,
			/// already connected, unnamed, non-numeric or out of range are left unchanged.
			/// </summary>
			private bool UpdateIndexedWorkbookReference( ref WorksheetReference worksheet )
			{
				if ( worksheet == null ||
					worksheet.IsConnected ||
					worksheet.WorkbookReference == null ||
					string.IsNullOrEmpty( worksheet.WorkbookReference.FileName ) )
					return false;

				int index;
				if ( !int.TryParse( worksheet.WorkbookReference.FileName, out index ) )
					return false;

				if ( index < 0 || _loadManager.WorkbookReferences.Count <= index )
					return false;

				WorkbookReferenceBase workbookReference = _loadManager.WorkbookReferences[index];
				worksheet = worksheet.Connect( workbookReference );
				return true;
			}
		}

		#endregion // UpdateIndexedWorkbookReferencesVisitor class

		#region NamedReferenceInfo struct

		/// <summary>
		/// A named reference waiting to be added, with its hidden flag, in
		/// OnAfterLoadGlobalSettings.
		/// </summary>
		public struct NamedReferenceInfo
		{
			public bool Hidden;
			public NamedReference Reference;
		}

		#endregion // NamedReferenceInfo struct
	}
}
