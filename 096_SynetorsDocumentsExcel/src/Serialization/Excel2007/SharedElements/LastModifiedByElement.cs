/*
 * Writes the core-properties lastModifiedBy element from the Author property of the
 * DocumentProperties found on the context stack. Loading does nothing, so the lastModifiedBy value
 * in a file that is read is not stored anywhere.
 */
using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
    internal class LastModifiedByElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of the XML element.
		/// </summary>
		public const string LocalName = "lastModifiedBy";

		/// <summary>
		/// The qualified name of the XML element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties/lastModifiedBy";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		/// <summary>
		/// The lastModifiedBy text in the file is ignored, and no property is set from it.
		/// </summary>
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			DocumentProperties properties = (DocumentProperties)manager.ContextStack[typeof(DocumentProperties)];
			if (properties == null)
				return;

			// The saved value comes from Author, not from anything read from a lastModifiedBy
			// element.
			value = XmlElementBase.GetXmlString(properties.Author, DataType.String);
		}

		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
