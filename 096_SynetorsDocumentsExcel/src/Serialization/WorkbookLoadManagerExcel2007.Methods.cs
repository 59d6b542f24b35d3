/*
 * Registers this class's static loaders as delegates on the workbook, style, utility and options
 * types, so those types can load XLSX files, custom themes and preset styles through it. The
 * workbook format is detected from the package's office-document relationship and the content type
 * of its target part. Preset cell and table styles come from gzip-compressed embedded resources.
 * Each resource is decompressed into memory, handed to a styles part manager cloned for a
 * temporary workbook's document manager, and loaded either synchronously or as a returned work
 * item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using Synetors.Documents.Core.Packaging;
using Synetors.Documents.Excel.FormulaUtilities;
using Synetors.Documents.Excel.Serialization;
using Synetors.Documents.Excel.Serialization.Excel2007.XLSX;
using Synetors.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.Excel.Serialization
{
	partial class WorkbookLoadManagerExcel2007
	{
		#region Static Constructor

		/// <summary>
		/// Runs once before the class is first used and wires every hook in one place.
		/// </summary>
		static WorkbookLoadManagerExcel2007()
		{
			WorkbookStyleCollection._InitializePresetCellStyles = InitializePresetCellStyles;
			StandardTableStyleCollection._InitializeStandardTableStyles = InitializeStandardTableStyles;
			Utilities._GetXlsxWorkbookFormatFunc = GetXlsxWorkbookFormat;
			Synetors.Documents.Excel.Workbook._LoadXLSXFunc = LoadXLSXFile;
			Synetors.Documents.Excel.Workbook._LoadCustomThemeAction = LoadCustomTheme;
			// The package factory hook is only filled when nothing was assigned before, so a
			// factory function set earlier is kept.
			WorkbookOptionsBase._CreatePackageFactoryFunc = WorkbookOptionsBase._CreatePackageFactoryFunc
				?? new Func<IPackageFactory>( ( ) => new PackageFactory( ) );
		}

		#endregion // Static Constructor

		#region GetXlsxWorkbookFormat

		/// <summary>
		/// Returns null when no relationship leads to a known workbook part. Only transitional or
		/// strict officeDocument relationships are examined, and the first matching part content
		/// type decides the result.
		/// </summary>
		internal static WorkbookFormat? GetXlsxWorkbookFormat( IPackage package )
		{
			const string TransitionalOfficeDocumentRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
			const string StrictOfficeDocumentRelationship = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

			foreach ( IPackageRelationship relationship in package.GetRelationships( ) )
			{
				if ( relationship.RelationshipType != TransitionalOfficeDocumentRelationship &&
					relationship.RelationshipType != StrictOfficeDocumentRelationship )
					continue;

				Uri partPath = PackageUtilities.GetTargetPartPath( relationship );
				IPackagePart part = package.GetPart( partPath );

				// A part with any other content type is skipped, and the loop tries the next
				// relationship.
				switch ( part.ContentType )
				{
					// The relationship type only matters for the plain sheet type. A strict
					// relationship with this content type gives StrictOpenXml, and a transitional
					// one gives Excel2007.
					case "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml":
						if ( relationship.RelationshipType == StrictOfficeDocumentRelationship )
							return WorkbookFormat.StrictOpenXml;

						return WorkbookFormat.Excel2007;

					case "application/vnd.ms-excel.sheet.macroEnabled.main+xml":
						return WorkbookFormat.Excel2007MacroEnabled;

					case "application/vnd.ms-excel.template.macroEnabled.main+xml":
						return WorkbookFormat.Excel2007MacroEnabledTemplate;

					case "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml":
						return WorkbookFormat.Excel2007Template;
				}
			}

			return null;
		}

		#endregion // GetXlsxWorkbookFormat

		#region InitializePresetCellStyles

		/// <summary>
		/// After the preset part loads, every WorkbookBuiltInStyle on the temporary workbook is
		/// appended to the list. If the resource is missing, the list is left unchanged.
		/// </summary>
		internal static void InitializePresetCellStyles( List<WorkbookBuiltInStyle> list )
		{
			// A temporary workbook is used to parse and load the preset cell styles part.
			Workbook dummyWorkbook = new Workbook( WorkbookFormat.Excel2007 );

			using ( WorkbookLoadManagerExcel2007 loadManager = new WorkbookLoadManagerExcel2007( dummyWorkbook, null, new WorkbookLoadOptions( (IPackageFactory)null ), ST_ConformanceClass.Strict ) )
			{
				// Initialization and its work item run synchronously before the part load, because
				// the load relies on the initialized document manager.
				loadManager.DocumentManager.Initialize( );
				Core.WorkItemScheduler.Synchronous( ).Execute( loadManager.DocumentManager.InitializationWorkItem );

				XmlPartManagerBase partManager = LoadPresetCellStylesDocument( loadManager.DocumentManager );
				if ( partManager == null )
					return;

				// The load runs synchronously here, unlike InitializeStandardTableStyles, which
				// returns its work item to the caller.
				Core.WorkItemScheduler.Synchronous( ).Execute( (Core.WorkItem<object>)partManager.Load( ) );

				foreach ( WorkbookStyle style in dummyWorkbook.Styles )
				{
					WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;
					if ( builtInStyle != null )
						list.Add( builtInStyle );
				}
			}
		}

		#endregion // InitializePresetCellStyles

		#region InitializeStandardTableStyles

		/// <summary>
		/// Parsed styles are appended to the list by PresetTableStylesPartManager. When the
		/// resource is missing, the lambda yields null instead of a work item.
		/// </summary>
		internal static Core.WorkItem InitializeStandardTableStyles(List<WorksheetTableStyle> list)
		{
			// The call to Load will parse all the parts - this may require that other style collections are loaded like methods
			// such as Workbook.GetCurrentTheme and Workbook.AdvanceCurrentId. We will just use a 
			// temporary workbook that we create for our purposes of parsing and loading this one part.
			Workbook dummyWorkbook = new Workbook(WorkbookFormat.Excel2007);

			return Core.Async.Using<WorkbookLoadManagerExcel2007, object>(new WorkbookLoadManagerExcel2007(dummyWorkbook, null, new WorkbookLoadOptions((IPackageFactory)null), ST_ConformanceClass.Strict), loadManager =>
				{
					// Set before any parsing so that code reading this flag during the load
					// already sees it.
					loadManager.IsLoadingPresetTableStyles = true;

					// The owner may not have initialized the part manager.
					// 
					loadManager.DocumentManager.Initialize();
			
					// Since the current item may not be synchronous, we'll need to run all pending work items
					// because they may have pending once time initialization work items.
					Core.WorkItemScheduler.Synchronous().Execute(loadManager.DocumentManager.InitializationWorkItem);

					var instance = LoadPresetTableStylesDocument(loadManager.DocumentManager, list);
					return null != instance
						? (Core.WorkItem<object>)instance.Load()
						: null;
				});
		}

		#endregion // InitializeStandardTableStyles

		#region LoadXLSXFile

		/// <summary>
		/// Conformance is left null here, and the override factory goes to the constructor, which
		/// prefers it over the options' factory.
		/// </summary>
		internal static Core.WorkItem LoadXLSXFile( Workbook workbook, Stream stream, WorkbookLoadOptions loadOptions, IPackageFactory packageFactoryOverride )
		{
			return Core.Async.Using<WorkbookLoadManagerExcel2007>(
				new WorkbookLoadManagerExcel2007( workbook, stream, loadOptions, null, packageFactoryOverride ),
				loadManager => loadManager.Load( ) );
		}

		#endregion // LoadXLSXFile

		#region LoadCustomTheme

		/// <summary>
		/// The theme is loaded with two fresh font collections that are not kept afterwards. A null
		/// factory is replaced by the default PackageFactory.
		/// </summary>
		private static Core.WorkItem LoadCustomTheme( Workbook workbook, Stream stream, IPackageFactory packageFactory )
		{
			if ( packageFactory == null )
				packageFactory = new PackageFactory( );

			return Core.Async.Using<ExcelThemeDocumentManager>(
				new ExcelThemeDocumentManager( workbook, new FontCollection( ), new FontCollection( ), packageFactory, stream, true, ST_ConformanceClass.Strict ),
				themeManager => themeManager.Load( ) );
		}

		#endregion // LoadCustomTheme

		#region Preset Styles

		private static Stream GetPresetCellStyles( )
		{
			return XlsxUtilities.GetEmbeddedResourceStream( "presetCellStyles.xml.gz" );
		}

		/// <summary>
		/// Returns null only when the embedded resource stream is null.
		/// </summary>
		private static XmlPartManagerBase LoadPresetCellStylesDocument( ObjectModelExcelDocumentManager manager )
		{
			MemoryStream decompressed = DecompressPresetStream( GetPresetCellStyles( ) );
			if ( decompressed == null )
				return null;

			return (XmlPartManagerBase)ObjectModelStylesPartManager.Instance.CloneForSerialization( manager, decompressed );
		}

		private static Stream GetPresetTableStyles( )
		{
			return XlsxUtilities.GetEmbeddedResourceStream( "presetTableStyles.xml.gz" );
		}

		private static XmlPartManagerBase LoadPresetTableStylesDocument( ObjectModelExcelDocumentManager manager, List<WorksheetTableStyle> standardTableStyles )
		{
			MemoryStream decompressed = DecompressPresetStream( GetPresetTableStyles( ) );
			if ( decompressed == null )
				return null;

			// The list is handed to the nested part manager, which fills it during the load.
			return (XmlPartManagerBase)new PresetTableStylesPartManager( standardTableStyles ).CloneForSerialization( manager, decompressed );
		}

		/// <summary>
		/// Copies the gzip data in 4096-byte chunks. A decompression error stops the copy and keeps
		/// whatever bytes were already written. When the resource is null, the method returns null
		/// and the empty buffer is discarded.
		/// </summary>
		private static MemoryStream DecompressPresetStream( Stream resourceStream )
		{
			MemoryStream decompressed = new MemoryStream( );

			using ( resourceStream )
			{
				if ( resourceStream == null )
					return null;

				try
				{
					using ( GZipStream gzip = new GZipStream( resourceStream, CompressionMode.Decompress ) )
					{
						byte[] buffer = new byte[4096];
						int bytesRead;

						while ( ( bytesRead = gzip.Read( buffer, 0, buffer.Length ) ) != 0 )
							decompressed.Write( buffer, 0, bytesRead );
					}
				}
				catch ( Exception )
				{
					// whatever could be decompressed is used
				}
			}

			// Rewound so the part manager reads from the start of the decompressed data.
			decompressed.Position = 0;
			return decompressed;
		}

		#endregion // Preset Styles

		#region PresetTableStylesPartManager class

		/// <summary>
		/// Parses the preset table styles part. Each unknown child element of the root becomes a
		/// WorksheetTableStyle, and the elements inside it load through the base styles part
		/// manager.
		/// </summary>
		private class PresetTableStylesPartManager : ObjectModelStylesPartManager
		{
			private readonly List<WorksheetTableStyle> _standardTableStyles;

			public PresetTableStylesPartManager( List<WorksheetTableStyle> standardTableStyles )
			{
				_standardTableStyles = standardTableStyles;
			}

			/// <summary>
			/// The presetTableStyles root only lets its children load. With a table style already
			/// on the context stack, the element belongs to that style and goes to the base. Any
			/// other element starts a new style named after its last path segment.
			/// </summary>
			public override UnknownElementAction GetUnknownElementAction( string strictElementName )
			{
				if ( strictElementName == "http://purl.oclc.org/ooxml/spreadsheetml/main/presetTableStyles" )
					return UnknownElementAction.LoadChildElements;

				if ( this.ContextStack.Get<WorksheetTableStyle>( ) != null )
					return base.GetUnknownElementAction( strictElementName );

				ObjectModelExcelDocumentManager manager = this.ExcelDocumentManager;
				// The load manager's dxf, fill, font and font-color lists are cleared, so indices
				// inside each style start again at zero.
				manager.LoadManager.Dxfs.Clear( );
				manager.LoadManager.Fills.Clear( );
				manager.LoadManager.Fonts.Clear( );
				manager.LoadManager.FontColorInfos.Clear( );

				WorksheetTableStyle tableStyle = new WorksheetTableStyle( Path.GetFileName( strictElementName ), false );
				tableStyle.IsLoading = true;

				// Only names beginning with "Table" are added to the result list. Other styles are
				// still pushed and loaded.
				if ( tableStyle.Name.StartsWith( "Table" ) )
					_standardTableStyles.Add( tableStyle );

				this.ContextStack.Push( tableStyle );
				return UnknownElementAction.LoadChildElements;
			}

			protected override Core.WorkItem<object> LoadCore( )
			{
				// Once the base load finishes, IsLoading is cleared on every collected style, and
				// the base result is passed on.
				Core.WorkItem<object> result = base.LoadCore( );

				return Core.WorkItemExtensions.Then<object>( result, ( ) =>
					{
						foreach ( WorksheetTableStyle tableStyle in _standardTableStyles )
							tableStyle.IsLoading = false;

						return Core.WorkItemExtensions.GetResult<object>( result );
					} );
			}
		}

		#endregion // PresetTableStylesPartManager class
	}
}
