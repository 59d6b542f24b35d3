/*
 * Recognizes the markup-compatibility Fallback element by its names. Both Load and Save are empty,
 * so Fallback adds no data of its own to the workbook model.
 */
namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
    internal class FallbackElement : XmlElementBase
    {
        #region Constants
		
#region LocalName

	public const string LocalName = "Fallback";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "http://schemas.openxmlformats.org/markup-compatibility/2006/Fallback";

	#endregion // QualifiedName

	#endregion // Constants

        #region Methods
		
#region Load

	/// <summary>
	/// Nothing is pushed onto or read from the context stack for this element.
	/// </summary>
	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
	}

	#endregion // Load
	
	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	}

	#endregion // Save

	#endregion // Methods
    }
}
