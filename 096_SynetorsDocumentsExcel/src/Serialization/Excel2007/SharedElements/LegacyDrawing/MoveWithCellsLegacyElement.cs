/*
 * Clears LegacyShapeData.MoveWithCells when the VML MoveWithCells element is met during load. Save
 * does not touch the value or the attributes.
 */
namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
    internal class MoveWithCellsLegacyElement : XmlElementBase
    {
        #region Constants
                	
	#region LocalName

	public const string LocalName = "MoveWithCells";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/MoveWithCells";

	#endregion // QualifiedName

	#endregion // Constants

	#region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
	    LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );
            if ( shapeData == null )
                return;

            // The element's presence alone sets the flag to false, and its text is never read. So
            // <x:MoveWithCells/> and <x:MoveWithCells>True</x:MoveWithCells> both give
            // MoveWithCells == false.
            shapeData.MoveWithCells = false;
	}

	#endregion // Load
	
	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	}

	#endregion Save
    }
}
