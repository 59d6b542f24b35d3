/*
 * Reads a spreadsheetml anchor element into a WorksheetShape's positioning mode and cell anchors.
 * Load turns the moveWithCells and sizeWithCells attributes into a ShapePositioningMode and pushes
 * a fresh CellAnchor. OnAfterLoadChildElements then converts that anchor's from and to positions
 * into cell addresses with positions and sets them on the shape. The order matters: the CellAnchor
 * must be on the stack before the children load, and the after-children step reads whatever they
 * stored in it.
 */
using System;
using System.Drawing;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class AnchorElement : 
        Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.Drawing.AnchorElementBase
    {
        #region Constants
		
#region LocalName

	public const string LocalName = "anchor";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/anchor";

	#endregion // QualifiedName

	#region MoveWithCellsAttributeName

	private const string MoveWithCellsAttributeName = "moveWithCells";

	#endregion // MoveWithCellsAttributeName

	#region SizeWithCellsAttributeName

	private const string SizeWithCellsAttributeName = "sizeWithCells";

	#endregion // SizeWithCellsAttributeName

        #endregion // Constants

        #region Methods
		
        #region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
            WorksheetShape shape = manager.ContextStack.Get<WorksheetShape>();
            if ( shape == null)
                return;

            // Both flags default to false, so an anchor with neither attribute ends up as
            // DontMoveOrSizeWithCells.
            bool moveWithCells = false;
            bool resizeWithCells = false;

            string qName;

            foreach ( ExcelXmlAttribute attribute in element.Attributes )
            {
                qName = XmlElementBase.GetQualifiedAttributeName( attribute );

                switch ( qName )
                {
                    case MoveWithCellsAttributeName:
                        moveWithCells = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, moveWithCells );
                        break;
                    case SizeWithCellsAttributeName:
                        resizeWithCells = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, resizeWithCells );
                        break;
                }
            }

            // sizeWithCells counts only when moveWithCells is true. moveWithCells="1" with
            // sizeWithCells="1" gives MoveAndSizeWithCells, moveWithCells="1" alone gives
            // MoveWithCells, and sizeWithCells="1" alone still gives DontMoveOrSizeWithCells.
            if ( moveWithCells )
            {
                if ( resizeWithCells )
                    shape.PositioningMode = ShapePositioningMode.MoveAndSizeWithCells;
                else
                    shape.PositioningMode = ShapePositioningMode.MoveWithCells;
            }
            else
                shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;

	    // This anchor is the one OnAfterLoadChildElements retrieves with Get<CellAnchor>. It is
	    // pushed only when a WorksheetShape was found above.
	    manager.ContextStack.Push( new CellAnchor( ) );
	}

        #endregion // Load

        #region OnAfterLoadChildElements

        protected override void OnAfterLoadChildElements(Excel2007WorkbookSerializationManager manager, ElementDataCache elementCache)
        {
            Worksheet worksheet = manager.ContextStack.Get<Worksheet>();
            WorksheetShape shape = manager.ContextStack.Get<WorksheetShape>();
            CellAnchor anchor = manager.ContextStack.Get<CellAnchor>();
            // If any of the three is missing, the shape keeps whatever anchors it already had.
            if (worksheet == null ||
                shape == null ||
                anchor == null)
                return;

            WorksheetCellAddress fromCell;
            PointF fromPosition;

            // Each end is converted against the worksheet into a cell address plus a PointF
            // position, the form SetAnchors takes.
            anchor.CellPosFrom.ToWorksheetCellAndPosition( worksheet, out fromCell, out fromPosition );

            WorksheetCellAddress toCell;
            PointF toPosition;

            anchor.CellPosTo.ToWorksheetCellAndPosition(worksheet, out toCell, out toPosition);

            shape.SetAnchors( worksheet, fromCell, fromPosition, toCell, toPosition );
        }

        #endregion // OnAfterLoadChildElements
	
        #region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	    string val = string.Empty;
	}

	#endregion // Save

        #endregion // Methods
    }
}
