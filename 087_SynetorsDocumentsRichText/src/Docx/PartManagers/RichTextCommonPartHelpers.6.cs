/*
 * Registers handlers for table, row and cell property elements of WordprocessingML so they are
 * handled during loading, and writes table borders and cell margins when saving. On load,
 * RegisterTblPrLoadCallbacks maps each element name to a handler on the part manager. For tblPr,
 * tcPr and trPr it also adds a second handler that runs once their children are read, so values
 * gathered from nested elements can be applied together. It then adds the paragraph and run
 * property handlers to the same manager. On save, SaveBorder and SaveCellMargins each let a
 * caller-supplied callback write the opening element, then close it through the shared
 * XmlWriteManager.
 */
#region Using Directives

using System;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;

#endregion Using Directives

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal static partial class RichTextCommonPartHelpers
    {
        #region Methods


        #region Load/Save

        #region Load

        #region RegisterTblPrLoadCallbacks

		/// <summary>
		/// Handlers are registered by element name alone, with no parent element given. Side names
		/// such as top, bottom, start, end, insideH and insideV can therefore appear under several
		/// parents, yet each is registered only once here.
		/// </summary>
		public static void RegisterTblPrLoadCallbacks( XmlPartManagerBase partManager )
		{
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.bidiVisual, LoadBidiVisualElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.bottom, LoadBottomElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.cantSplit, LoadCantSplitElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.end, LoadEndElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.gridAfter, LoadGridAfterElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.gridBefore, LoadGridBeforeElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.gridSpan, LoadGridSpanElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.header, LoadHeaderElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.headers, LoadHeadersElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.hidden, LoadHiddenElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.hideMark, LoadHideMarkElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.insideH, LoadInsideHElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.insideV, LoadInsideVElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.jc, LoadJcElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.noWrap, LoadNoWrapElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.start, LoadStartElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblBorders, LoadTblBordersElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblCellMar, LoadTblCellMarElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblCellSpacing, LoadTblCellSpacingElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblInd, LoadTblIndElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblLayout, LoadTblLayoutElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblLook, LoadTblLookElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblOverlap, LoadTblOverlapElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblpPr, LoadTblpPrElement );
			// tblPr gets two handlers: LoadTblPrElement runs when the element itself is reached,
			// and LoadTblPrEndElement runs after its child elements, such as tblW, tblBorders or
			// tblLook, have been loaded.
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblPr, LoadTblPrElement );
            partManager.RegisterOnChildrenLoadedCallback(
                Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblPr, LoadTblPrEndElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblStyleColBandSize, LoadTblStyleColBandSizeElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblStyleRowBandSize, LoadTblStyleRowBandSizeElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tblW, LoadTblWElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tcBorders, LoadTcBordersElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tcFitText, LoadTcFitTextElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tcMar, LoadTcMarElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tcPr, LoadTcPrElement );
            // As with tblPr, tcPr has an end handler that runs after its children (tcW, tcBorders,
            // vMerge and the rest) have been processed.
            partManager.RegisterOnChildrenLoadedCallback(
                Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tcPr, LoadTcPrEndElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.tcW, LoadTcWElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.textDirection, LoadTextDirectionElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.top, LoadTopElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.trHeight, LoadTrHeightElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.trPr, LoadTrPrElement );
            // trPr follows the same two-step pattern, closing out after row-level children such as
            // trHeight, cantSplit or gridBefore are read.
            partManager.RegisterOnChildrenLoadedCallback(
                Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.trPr, LoadTrPrEndElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.vAlign, LoadVAlignElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.vMerge, LoadVMergeElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.wAfter, LoadWAfterElement );
			partManager.RegisterOnElementLoadedCallback(
				Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.wBefore, LoadWBeforeElement );

			// Paragraph and run property handlers are added to the same part manager, so pPr and
			// rPr content reached while loading through it is handled as well.
			RegisterPPrLoadCallbacks( partManager );

			RegisterRPrLoadCallbacks( partManager );
		}
        #endregion RegisterTblPrLoadCallbacks

        #endregion Load

        #region Save

        #region SaveBorder

        /// <summary>
        /// Writes one border element only when GetBorderValues reports there is something to write;
        /// otherwise nothing at all is emitted. The callback receives the values GetBorderValues
        /// produced, in the same order as its out parameters.
        /// </summary>
        public static void SaveBorder( this XmlPartManagerBase partManager, RichTextBorder border,
            BorderInfo borderInfo, Action<XmlPartManagerBase,
            ST_Border, ST_HexColor?, ST_ThemeColor?, ST_UcharHexNumber?, ST_UcharHexNumber?, ST_EighthPointMeasure?, ST_PointMeasure?, bool?, bool?> writeElementCallback )
        {
            // Out targets for GetBorderValues. osf and ol stay ST_OnOff? here and are converted
            // only when the callback is invoked.
            ST_Border bw;
            ST_HexColor? bc;
            ST_ThemeColor? bt;
            ST_UcharHexNumber? sd;
            ST_UcharHexNumber? si;
            ST_EighthPointMeasure? sz;
            ST_PointMeasure? sp;
            ST_OnOff? osf;
            ST_OnOff? ol;

            // All nine values are filled from border and borderInfo. A false result skips both the
            // callback and the WriteEndElement below, so no element is opened or closed for this
            // border.
            if ( GetBorderValues( partManager, border, borderInfo, out bw,
				out bc, out bt, out sd, out si, out sz, out sp, out osf, out ol ) )
            {
                // The two ST_OnOff values become bool? for the callback: a present value is cast
                // to bool and an absent one stays null. The callback is expected to open the
                // border element and leave it open.
                writeElementCallback( partManager, bw, bc, bt, sd, si, sz, sp,
                    osf.HasValue ? (bool)osf.Value : (bool?)null,
                    ol.HasValue ? (bool)ol.Value : (bool?)null );

                // Closes the element the callback opened. If the callback ended its own element,
                // this call would close the enclosing element instead.
                partManager.XmlWriteManager.WriteEndElement();
            }
        }
        #endregion SaveBorder

        #region SaveCellMargins

        /// <summary>
        /// Writes a margin container with one child per side that is set. A null cellMargins writes
        /// nothing, not even the container.
        /// </summary>
        public static void SaveCellMargins( this XmlPartManagerBase partManager, TableCellMargins cellMargins, Action<XmlPartManagerBase> writeCellMarElementCallback )
        {
            if ( cellMargins == null )
                return;

			// The caller decides which container element this is; it is opened before any side
			// elements are written into it.
			writeCellMarElementCallback( partManager );

			// Each side is optional and an unset side is skipped. For example, margins with only
			// Top set produce the container holding just a top element.
			if ( cellMargins.Top != null )
			    SaveExtentAsTableExtent( partManager, cellMargins.Top.Value,
                    NamespaceDefinitions.WordProcessingMLMain.WriteTopElement );

			// Start is written as a left element and End as a right element, so the start/end
			// properties map to the left/right element names in the output.
			if ( cellMargins.Start != null )
				SaveExtentAsTableExtent( partManager, cellMargins.Start.Value,
                    NamespaceDefinitions.WordProcessingMLMain.WriteLeftElement );

			if ( cellMargins.Bottom != null )
				SaveExtentAsTableExtent( partManager, cellMargins.Bottom.Value,
                    NamespaceDefinitions.WordProcessingMLMain.WriteBottomElement );

			if ( cellMargins.End != null )
				SaveExtentAsTableExtent( partManager, cellMargins.End.Value,
                    NamespaceDefinitions.WordProcessingMLMain.WriteRightElement );

			// Closes the container opened by writeCellMarElementCallback. This runs whenever
			// cellMargins is non-null, even when no side was set, which leaves an empty container.
			partManager.XmlWriteManager.WriteEndElement();
		}
        #endregion SaveCellMargins

        #endregion Save

        #endregion Load/Save


        #endregion Methods
    }
}
