/*
 * Clears LegacyShapeData.SizeWithCells when the VML SizeWithCells element appears during load.
 * Save does not touch the value or the attributes.
 */
namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
    internal class SizeWithCellsLegacyElement : XmlElementBase
    {
        #region Constants
                	
	#region LocalName

	public const string LocalName = "SizeWithCells";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/SizeWithCells";

	#endregion // QualifiedName

	#endregion // Constants

	#region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
	    LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );
            if ( shapeData == null )
                return;

            // The element's text is not read, so any SizeWithCells element, empty or holding True,
            // sets SizeWithCells to false, provided a LegacyShapeData is on the stack.
            shapeData.SizeWithCells = false;
	}

	#endregion // Load
	
	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	}

	#endregion Save
    }
}
