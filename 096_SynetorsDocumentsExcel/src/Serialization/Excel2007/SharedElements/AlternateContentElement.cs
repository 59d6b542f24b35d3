/*
 * Registers the markup-compatibility AlternateContent element by its local and qualified names.
 * Its Load and Save are empty, so the element itself reads and writes no attributes or value.
 */
namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
    internal class AlternateContentElement : XmlElementBase
    {
        #region Constants
		
#region LocalName

	public const string LocalName = "AlternateContent";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "http://schemas.openxmlformats.org/markup-compatibility/2006/AlternateContent";

	#endregion // QualifiedName

	#endregion // Constants

        #region Methods
		
#region Load

	/// <summary>
	/// Nothing is read from the element, and isReaderOnNextNode is left as the caller passed it.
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
