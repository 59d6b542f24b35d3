/*
 * Round-trips the VML NoThreeD element text through LegacyShapeData.NoThreeD, using the
 * LegacyShapeData on the manager's context stack.
 */
namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
    internal class NoThreeDLegacyElement : XmlElementBase
    {
        #region Constants
                	
	#region LocalName

	public const string LocalName = "NoThreeD";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/NoThreeD";

	#endregion // QualifiedName

	#endregion // Constants

	#region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
	    // Without a LegacyShapeData on the stack nothing is stored. The text is kept verbatim
	    // rather than as a boolean, and a null value becomes an empty string.
	    LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );
            if ( shapeData == null )
                return;

            shapeData.NoThreeD = value ?? string.Empty;
	}

	#endregion // Load
	
	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
            LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );
            if ( shapeData == null )
                return;

            // The stored NoThreeD string is written back as the element text.
            value = shapeData.NoThreeD;
	}

	#endregion Save
    }
}
