/*
 * Wires WordprocessingML table, row and cell property element names to their load handlers, and
 * writes borders and cell margins back out. RegisterTblPrLoadCallbacks keys each handler on the
 * strict namespace plus the element's local name, and then adds the paragraph and run property
 * registrations on the same manager. SaveBorder and SaveCellMargins are extension methods that
 * share one pattern. A caller-supplied callback opens the element, and the helper writes any
 * children and then closes it with WriteEndElement. That callback must therefore leave its element
 * open.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;

namespace Synetors.Documents.RichText.Docx.PartManagers {
    internal static partial class RichTextCommonPartHelpers {
        #region Methods
        #region RegisterTblPrLoadCallbacks

        /// <summary>
        /// Registers callbacks for all of the load elements that lead to a table properties.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> to register callbacks on.</param>
        public static void RegisterTblPrLoadCallbacks(XmlPartManagerBase partManager) {
            #region parentElementNamespace("tblPr")

            #region("tblPr")

            #region("bidiVisual")
            // Each key is the strict Office Open XML WordprocessingML namespace URI, a slash, and
            // the element's local name. The parent element is not part of the key, so a handler is
            // found by local name alone. Every registration in this method passes true as the
            // third argument.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/bidiVisual", LoadBidiVisualElement, true);
            #endregion("bidiVisual")

            #region("bottom")
            // Generic side names such as bottom, top, start, end, insideH and insideV get one
            // registration each. Because the key has no parent, the same handler is reached for
            // that name under tblBorders, tcBorders, tblCellMar or tcMar. Any distinction between
            // those parents has to come from the handler or the manager's state, not from this
            // registration.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/bottom", LoadBottomElement, true);
            #endregion("bottom")

            #region("cantSplit")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/cantSplit", LoadCantSplitElement, true);
            #endregion("cantSplit")

            #region("end")
            // The end element is registered only by local name, like start below, so it shares a
            // single handler wherever it appears.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/end", LoadEndElement, true);
            #endregion("end")

            #region("gridAfter")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/gridAfter", LoadGridAfterElement, true);
            #endregion("gridAfter")

            #region("gridBefore")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/gridBefore", LoadGridBeforeElement, true);
            #endregion("gridBefore")

            #region("gridSpan")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/gridSpan", LoadGridSpanElement, true);
            #endregion("gridSpan")

            #region("header")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/header", LoadHeaderElement, true);
            #endregion("header")

            #region("headers")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/headers", LoadHeadersElement, true);
            #endregion("headers")

            #region("hidden")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/hidden", LoadHiddenElement, true);
            #endregion("hidden")

            #region("hideMark")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/hideMark", LoadHideMarkElement, true);
            #endregion("hideMark")

            #region("insideH")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/insideH", LoadInsideHElement, true);
            #endregion("insideH")

            #region("insideV")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/insideV", LoadInsideVElement, true);
            #endregion("insideV")

            #region("jc")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/jc", LoadJcElement, true);
            #endregion("jc")

            #region("noWrap")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/noWrap", LoadNoWrapElement, true);
            #endregion("noWrap")

            #region("start")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/start", LoadStartElement, true);
            #endregion("start")

            #region("tblBorders")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblBorders", LoadTblBordersElement, true);
            #endregion("tblBorders")

            #region("tblCellMar")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblCellMar", LoadTblCellMarElement, true);
            #endregion("tblCellMar")

            #region("tblCellSpacing")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblCellSpacing", LoadTblCellSpacingElement, true);
            #endregion("tblCellSpacing")

            #region("tblInd")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblInd", LoadTblIndElement, true);
            #endregion("tblInd")

            #region("tblLayout")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblLayout", LoadTblLayoutElement, true);
            #endregion("tblLayout")

            #region("tblLook")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblLook", LoadTblLookElement, true);
            #endregion("tblLook")

            #region("tblOverlap")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblOverlap", LoadTblOverlapElement, true);
            #endregion("tblOverlap")

            #region("tblpPr")
            // tblpPr, the floating-table positioning element, is distinct from tblPr despite the
            // similar name, and each has its own handler.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblpPr", LoadTblpPrElement, true);
            #endregion("tblpPr")

            #region("tblPr")
            // tblPr is registered twice: once for when the element itself is loaded, and once for
            // after its children have loaded. The child handlers registered in this method
            // therefore run between LoadTblPrElement and LoadTblPrEndElement for a tblPr block.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblPr", LoadTblPrElement, true);
            // The children-loaded callback is the point where everything gathered from tblPr's
            // child elements is available together.
            partManager.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblPr", LoadTblPrEndElement, true);
            #endregion("tblPr")

            #region("tblStyleColBandSize")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyleColBandSize", LoadTblStyleColBandSizeElement, true);
            #endregion("tblStyleColBandSize")

            #region("tblStyleRowBandSize")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyleRowBandSize", LoadTblStyleRowBandSizeElement, true);
            #endregion("tblStyleRowBandSize")

            #region("tblW")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tblW", LoadTblWElement, true);
            #endregion("tblW")

            #region("tcBorders")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tcBorders", LoadTcBordersElement, true);
            #endregion("tcBorders")

            #region("tcFitText")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tcFitText", LoadTcFitTextElement, true);
            #endregion("tcFitText")

            #region("tcMar")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tcMar", LoadTcMarElement, true);
            #endregion("tcMar")

            #region("tcPr")
            // tcPr follows the same start-and-end pairing as tblPr, bracketing the cell-level
            // child handlers such as tcW, tcBorders, tcMar, vMerge and vAlign.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tcPr", LoadTcPrElement, true);
            partManager.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tcPr", LoadTcPrEndElement, true);
            #endregion("tcPr")

            #region("tcW")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/tcW", LoadTcWElement, true);
            #endregion("tcW")

            #region("textDirection")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/textDirection", LoadTextDirectionElement, true);
            #endregion("textDirection")

            #region("top")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/top", LoadTopElement, true);
            #endregion("top")

            #region("trHeight")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/trHeight", LoadTrHeightElement, true);
            #endregion("trHeight")

            #region("trPr")
            // trPr uses the same pairing for row-level children such as trHeight, cantSplit,
            // gridBefore and gridAfter.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/trPr", LoadTrPrElement, true);
            partManager.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/trPr", LoadTrPrEndElement, true);
            #endregion("trPr")

            #region("vAlign")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/vAlign", LoadVAlignElement, true);
            #endregion("vAlign")

            #region("vMerge")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/vMerge", LoadVMergeElement, true);
            #endregion("vMerge")

            #region("wAfter")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/wAfter", LoadWAfterElement, true);
            #endregion("wAfter")

            #region("wBefore")
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/wordprocessingml/main/wBefore", LoadWBeforeElement, true);
            #endregion("wBefore")
            #endregion("tblPr")
            #endregion parentElementNamespace("tblPr")

            // After the table names, the paragraph and run property registrations are added to the
            // same manager. One call therefore prepares it for all three groups. If a later
            // registration uses an already-used key, the outcome depends on how
            // RegisterOnElementLoadedCallback treats duplicates.
            RegisterPPrLoadCallbacks(partManager);
            RegisterRPrLoadCallbacks(partManager);
        }
        #endregion RegisterTblPrLoadCallbacks

        #region SaveBorder
        /// <summary>
        /// Saves the RTD <see cref="RichTextBorder"/> object as the specific border element.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> to save the border with.</param>
        /// <param name="border">The RTD <see cref="RichTextBorder"/> to save.</param>
        /// <param name="borderInfo">A <see cref="RichTextCommonPartHelpers.BorderInfo"/> that defines properties of the border element.</param>
        /// <param name="writeElementCallback">An <see cref="System.Action"/> to write the border element.</param>
        public static void SaveBorder(this XmlPartManagerBase partManager, RichTextBorder border, BorderInfo borderInfo, System.Action<XmlPartManagerBase, ST_Border, ST_HexColor?, ST_ThemeColor?, ST_UcharHexNumber?, ST_UcharHexNumber?, ST_EighthPointMeasure?, ST_PointMeasure?, bool?, bool?> writeElementCallback) {
            // These locals are filled by GetBorderValues, which turns the RTD border and
            // borderInfo into the schema simple types that the write callback expects.
            ST_Border borderStyle; ST_HexColor? color; ST_ThemeColor? themeColor; ST_UcharHexNumber? themeTint, themeShade; ST_EighthPointMeasure? borderWidth; ST_PointMeasure? borderSpace;
            ST_OnOff? hasBorderShadow, amendOtherFormatting;
            // When GetBorderValues returns false, the method returns before the callback or
            // WriteEndElement. Neither a start tag nor an end tag is written, so the output stays
            // balanced.
            if (!GetBorderValues(partManager, border, borderInfo, out borderStyle, out color, out themeColor, out themeTint, out themeShade, out borderWidth, out borderSpace, out hasBorderShadow, out amendOtherFormatting))
                return;
            // The shadow flag arrives as a nullable ST_OnOff but the callback takes bool?. A null
            // value stays null instead of becoming false, so "not specified" remains distinct from
            // "off".
            bool? hasBorderShadowBool = (hasBorderShadow == null) ? (bool?)null : hasBorderShadow.Value.ToBool();
            // Same null-preserving conversion for the amend-other-formatting flag.
            bool? amendOtherFormattingBool = (amendOtherFormatting == null) ? (bool?)null : amendOtherFormatting.Value.ToBool();
            // The callback receives every converted value and writes the border's start element
            // with its attributes. It must not close the element, because the next line does that.
            writeElementCallback(partManager, borderStyle, color, themeColor, themeTint, themeShade, borderWidth, borderSpace, hasBorderShadowBool, amendOtherFormattingBool);
            // This closes the element opened by writeElementCallback. Together they emit exactly
            // one border element per successful call.
            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion SaveBorder

        #region SaveCellMargins
        /// <summary>
        /// Saves the RTD <see cref="TableCellMargins"/> object as the specific cell margins element.
        /// </summary>
        /// <param name="partManager">The <see cref="XmlPartManagerBase"/> to save the cell margins with.</param>
        /// <param name="cellMargins">The <see cref="TableCellMargins"/> to save.</param>
        /// <param name="writeCellMarElementCallback">An <see cref="System.Action"/> to write the cell margins element.</param>
        public static void SaveCellMargins(this XmlPartManagerBase partManager, TableCellMargins cellMargins, System.Action<XmlPartManagerBase> writeCellMarElementCallback) {
            // Casting to object forces a reference comparison, so any == operator overloaded on
            // TableCellMargins is bypassed. A null margins object writes nothing at all, not even
            // an empty container element.
            if ((object)cellMargins == null)
                return;

            // The callback writes the container start tag chosen by the caller, for example a
            // table or cell margin element. The side elements below are written inside it.
            writeCellMarElementCallback(partManager);

            // "A conformance error is generated if this element does not specify a value for the left attribute."

            if (cellMargins.Top != null)
                partManager.SaveExtentAsTableExtent(cellMargins.Top.Value, NamespaceDefinitions.WordProcessingMLMain.WriteTopElement);

            // The logical Start side is written as a left element. The resulting order is top,
            // left, bottom, right, and each side is written only when its nullable value is set.
            // For example, margins with only Top and End set produce a top child followed by a
            // right child.
            if (cellMargins.Start != null)
                partManager.SaveExtentAsTableExtent(cellMargins.Start.Value, NamespaceDefinitions.WordProcessingMLMain.WriteLeftElement);

            // Bottom is written third through the same table-extent conversion as the other sides.
            if (cellMargins.Bottom != null)
                partManager.SaveExtentAsTableExtent(cellMargins.Bottom.Value, NamespaceDefinitions.WordProcessingMLMain.WriteBottomElement);

            // The logical End side is written as a right element, mirroring the Start-to-left
            // mapping above.
            if (cellMargins.End != null)
                partManager.SaveExtentAsTableExtent(cellMargins.End.Value, NamespaceDefinitions.WordProcessingMLMain.WriteRightElement);

            // This closes the container opened by the callback. When the object is non-null but
            // all four sides are null, the result is an empty container element, not nothing.
            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion SaveCellMargins
        #endregion Methods
    }
}
