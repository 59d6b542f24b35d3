/*
 * Links a worksheet's legacyDrawing reference to VML shape data already parsed for the target
 * part, and writes that reference back on save. On load, the relationship id is resolved to a part
 * path and the cached LegacyShapeData list for that part is fetched. The worksheet's comments part
 * data is then indexed by cell address. A shape anchored to a row and column that has a comment is
 * applied to that comment and attached to the cell. Every other shape with a parseable id becomes
 * an UnknownShape in a worksheet shape collection and in the manager's loaded-shape map.
 * ApplyLegacyShapeData copies visibility, positioning mode, anchor cells, percent offsets and the
 * id onto the comment or shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.Excel.Serialization.OpenXml;
using Synetors.Documents.Excel.Serialization.OpenXml.ExcelRelationship;
using Synetors.Shared;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class LegacyDrawingElement : XLSXElementBase
    {
        #region Const/Readonly Variables

        public const string LocalName = "legacyDrawing";
        public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/legacyDrawing";

        /// <summary>
        /// Prefix that ParseShapeId requires on spid and id values; its 8 characters are what the
        /// Substring(8) there skips.
        /// </summary>
        public const string CommentShapeIdPrefix = "_x0000_s";

        #endregion // Const/Readonly Variables

        #region Base class overrides

        #region Load

        protected override void Load(
            Excel2007WorkbookSerializationManager manager,
            ExcelXmlElement element,
            string value,
            ref bool isReaderOnNextNode)
        {
            // The worksheet comes from the ChildDataItem on the context stack; without one, or if
            // its data is not a Worksheet, the element is ignored.
            ChildDataItem parent = manager.ContextStack[typeof(ChildDataItem)] as ChildDataItem;
            if (parent == null)
                return;

            Worksheet worksheet = parent.Data as Worksheet;
            if (worksheet == null)
                return;

            object relationshipObj = null;
            string relationshipId = null;

            // Get the attributes.
            foreach (ExcelXmlAttribute attribute in element.Attributes)
            {
                var qualifiedAttributeName = XmlElementBase.GetQualifiedAttributeName(attribute);

                // Both the transitional and strict relationship-id attribute names are accepted;
                // if more than one is present, the last one read wins because each match
                // overwrites relationshipId.
                switch (qualifiedAttributeName)
                {
                    case RelationshipIdAttributeName:
                    case RelationshipIdAttributeNameStrict:
                        relationshipObj = XmlElementBase.GetAttributeValue(attribute, DataType.String, string.Empty);
                        relationshipId = (string)relationshipObj;
                        break;
                }
            }

            // Without a relationship id there is nothing to resolve, so the element is skipped.
            if (relationshipId == null)
                return;

            IPackageRelationship relationship = manager.ActivePart.GetRelationship(relationshipId);
            // Only relationships to a part inside the package are followed; external targets are
            // ignored.
            if (relationship == null || relationship.TargetMode != TargetMode.Internal)
                return;
            string shapesDocumentPath = PackageUtilities.GetTargetPartPath(relationship).OriginalString;

            // The target part must already have been loaded as a List<LegacyShapeData>; if it was
            // not, or holds other data, nothing is applied.
            List<LegacyShapeData> legacyShapeDataList = manager.GetPartData(shapesDocumentPath) as List<LegacyShapeData>;
            if (legacyShapeDataList == null)
                return;

            // This runs only after the shape data was found, so a drawing whose data is missing
            // stays listed in LegacyDrawingDocuments.
            manager.LegacyDrawingDocuments.Remove(shapesDocumentPath);

            List<WorksheetCellCommentData> worksheetCommentData = null;
            // Only the first relationship of either comments type is used, and its loaded data
            // becomes the comment list.
            foreach (IPackageRelationship testRel in manager.ActivePart.GetRelationships())
            {
                if (testRel.RelationshipType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments"
                    || testRel.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/comments")
                {
                    worksheetCommentData = manager.GetPartData(testRel) as List<WorksheetCellCommentData>;
                    break;
                }
            }

            // With no comments part, an empty list sends every shape down the plain-shape path
            // below.
            if (worksheetCommentData == null)
                worksheetCommentData = new List<WorksheetCellCommentData>();

            Dictionary<WorksheetCellAddress, WorksheetCellCommentData> commentDataByAddress
                = new Dictionary<WorksheetCellAddress, WorksheetCellCommentData>();

            // Dictionary.Add throws on a repeated key, so two comments at the same row and column
            // would stop the load.
            foreach (WorksheetCellCommentData worksheetCommentDataItem in worksheetCommentData)
                commentDataByAddress.Add(new WorksheetCellAddress(worksheetCommentDataItem.RowIndex, worksheetCommentDataItem.ColumnIndex), worksheetCommentDataItem);
            
            // A shape is treated as a comment only when it has both Row and Column and a comment
            // exists at that address; otherwise it is handled as a drawing shape.
            foreach (LegacyShapeData legacyShapeData in legacyShapeDataList)
            {
                // Check whether the shape is a comment shape.
                if (null != legacyShapeData.Row
                    && null != legacyShapeData.Column)
                {
                    WorksheetRow associatedRow = worksheet.Rows[legacyShapeData.Row.Value];
                    short associatedCell = legacyShapeData.Column.Value;
                    WorksheetCellAddress address = new WorksheetCellAddress(associatedRow.Index, associatedCell);

                    WorksheetCellCommentData commentData;
                    if (commentDataByAddress.TryGetValue(address, out commentData))
                    {
                        WorksheetCellComment comment = commentData.Comment;
                        
                        this.ApplyLegacyShapeData(worksheet, comment, legacyShapeData);

                        // The comment is attached after ApplyLegacyShapeData, so it already
                        // carries its anchor and visibility; the continue keeps it out of the
                        // shape collection.
                        associatedRow.SetCellCommentInternal(associatedCell, comment);
                        continue;
                    }
                }

                // At this point we should have a shape, so add it.
                uint? id = GetShapeId(legacyShapeData);
                // Shapes whose spid and id both lack the prefix or a numeric suffix are dropped.
                if (!id.HasValue)
                    continue;

                // sourceCollection reports which collection currently holds a shape with this id,
                // so that shape can be replaced there.
                WorksheetShape existingShape = worksheet.GetShapeById(id.Value, out WorksheetShapeCollection sourceCollection);

                // An existing UnknownShape is reused as is. A missing one is created for
                // worksheet.Shapes. Any other shape type is wrapped in a new UnknownShape and
                // removed from its collection, to be re-added below.
                UnknownShape unknownShape = existingShape as UnknownShape;
                if (null == unknownShape)
                {
                    if (null == existingShape)
                    {
                        unknownShape = new UnknownShape();
                        sourceCollection = worksheet.Shapes;
                    }
                    else
                    {
                        unknownShape = new UnknownShape(existingShape);
                        sourceCollection.Remove(existingShape);
                    }
                }

                unknownShape.ShapeData2007 = legacyShapeData;

                //get rest of properties
                this.ApplyLegacyShapeData(worksheet, unknownShape, legacyShapeData);

                // ApplyLegacyShapeData has just set ShapeId from the parsed id, so the key is that
                // id, e.g. 1025 for _x0000_s1025; a later shape with the same id overwrites the
                // entry.
                manager.LoadedLegacyShapesByShapeId[unknownShape.ShapeId] = unknownShape;
                // A reused UnknownShape is already in its collection, so only new or wrapping
                // shapes are added; with no existing shape, ReferenceEquals(null, new shape) is
                // false and the shape goes into worksheet.Shapes.
                if (!ReferenceEquals(existingShape, unknownShape))
                    sourceCollection.Add(unknownShape);
            }
        }

        #endregion // Load

        #region Save

        protected override void Save(Excel2007WorkbookSerializationManager manager,
            ExcelXmlElement element, ref string value)
        {
            // Save finds the Worksheet directly on the context stack, unlike Load, which goes
            // through ChildDataItem.
            Worksheet worksheet = manager.ContextStack[typeof(Worksheet)] as Worksheet;

            if (worksheet == null)
                return;

            // Only the relationship id attribute is written, taken from the worksheet's stored
            // legacyDrawingRelationshipId.
            XmlElementBase.AddAttribute(element, RelationshipIdAttributeName,
                worksheet.legacyDrawingRelationshipId);
        }

        #endregion // Save

        #endregion // Base class overrides

        #region Methods

        #region Private/Internal

        /// <summary>
        /// Copies parsed VML data onto either a cell comment or a drawing shape, so both paths in
        /// Load share the same anchor and visibility handling.
        /// </summary>
        private void ApplyLegacyShapeData(Worksheet worksheet, WorksheetShape shape, LegacyShapeData shapeData)
        {
            //set worksheet properties
            if (shapeData.Visible != null)
            {
                // An explicit Visible value wins over anything in the style string.
                shape.Visible = shapeData.VisibleParsed;
            }
            else
            {
                // Otherwise the style decides, and a shape is hidden only if "hidden" directly
                // follows "visibility:". So "position:absolute;visibility:hidden" gives Visible
                // false, while "visibility: hidden" with a space stays visible. With no style at
                // all, Visible is left unchanged.
                String style = shapeData.Style;
                if (style != null)
                {
                    bool hidden = false;
                    int index = style.IndexOf("visibility:");
                    if (index >= 0)
                    {
                        index += "visibility:".Length;
                        if (String.Compare(style, index, "hidden", 0, "hidden".Length) == 0)
                        {
                            hidden = true;
                        }
                    }
                    shape.Visible = !hidden;
                }
            }

            //set worksheet shape properties
            if (shapeData.SizeWithCells)
            {
                // SizeWithCells is checked first, so it wins when both flags are set; with neither
                // flag the shape neither moves nor sizes with cells.
                shape.PositioningMode = ShapePositioningMode.MoveAndSizeWithCells;
            }
            else if (shapeData.MoveWithCells)
            {
                shape.PositioningMode = ShapePositioningMode.MoveWithCells;
            }
            else
            {
                shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;
            }

            // AnchorData holds eight values in this order: from-column, its offset, from-row, its
            // offset, then the same four for the bottom-right corner.
            int fromCol = shapeData.AnchorData[0];
            int fromColOffset = shapeData.AnchorData[1];
            int fromRow = shapeData.AnchorData[2];
            int fromRowOffset = shapeData.AnchorData[3];
            int toCol = shapeData.AnchorData[4];
            int toColOffset = shapeData.AnchorData[5];
            int toRow = shapeData.AnchorData[6];
            int toRowOffset = shapeData.AnchorData[7];

            shape.TopLeftCornerCell = worksheet.Rows[fromRow].Cells[fromCol];
            shape.BottomRightCornerCell = worksheet.Rows[toRow].Cells[toCol];

            double topLeftColumnWidthInPixels = worksheet.GetColumnWidthInPixels(fromCol);
            double topLeftRowHeightInPixels = worksheet.GetRowHeightInPixels(fromRow);

            // Pixel offsets become percentages of the anchor cell's size: an offset of 32 in a
            // 64-pixel-wide column gives 100*32/64 = 50.
            shape.TopLeftCornerPosition = new System.Drawing.PointF(
                (float)(100 * fromColOffset / topLeftColumnWidthInPixels),
                (float)(100 * fromRowOffset / topLeftRowHeightInPixels));

            double rrightBottomColumnWidthInPixels = worksheet.GetColumnWidthInPixels(toCol);
            double rrightBottomRowHeightInPixels = worksheet.GetRowHeightInPixels(toRow);

            // The bottom-right corner uses the to-cell's own column width and row height in the
            // same way.
            shape.BottomRightCornerPosition = new System.Drawing.PointF(
                (float)(100 * toColOffset / rrightBottomColumnWidthInPixels),
                (float)(100 * toRowOffset / rrightBottomRowHeightInPixels));

            uint? id = GetShapeId(shapeData);
            if (id.HasValue)
                shape.ShapeId = id.Value;
        }

        /// <summary>
        /// Prefers SpId and falls back to ShapeId; the result is null when neither parses.
        /// </summary>
        private static uint? GetShapeId(LegacyShapeData shapeData)
        {
            // Shape ids are expected in the form _x0000_s#
            // where # is the number of the shape id.

            // First try to parse the spid
            uint? id = ParseShapeId(shapeData.SpId);
            if (id != null)
                return id;

            // Otherwise try the shape id
            id = ParseShapeId(shapeData.ShapeId);
            if (id != null)
                return id;

            return null;
        }

        private static uint? ParseShapeId(string id)
        {
            if (null == id)
                return null;

            if (!id.StartsWith(CommentShapeIdPrefix))
                return null;

            // Skips the 8-character prefix, so "_x0000_s1025" leaves "1025".
            string numberStr = id.Substring(8);
            int result;

            // A suffix that is empty or not a valid Int32 gives null.
            if (!Int32.TryParse(numberStr, out result))
                return null;

            return (uint)result;
        }

        #endregion // Private/Internal

        #endregion // Methods
    }
}
