/*
 * Maps the core-properties keywords element to the Keywords property of the DocumentProperties
 * object on the serialization manager's context stack. Load reads the element text into it, and
 * Save writes the property back as the element text. Both steps do nothing when no
 * DocumentProperties is on the stack, so one must be pushed before this element is processed.
 */
using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
    /// <summary>
    /// Implements the Keywords element in the package core-properties namespace.
    /// </summary>
    internal class KeywordsElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of the XML element.
		/// </summary>
		public const string LocalName = "keywords";

		/// <summary>
		/// The qualified name of the XML element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties/keywords";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			DocumentProperties properties = (DocumentProperties)manager.ContextStack[typeof(DocumentProperties)];
			if (properties == null)
				return;

			// string.Empty is the default that GetValue is given for the element text.
			properties.Keywords = (string)XmlElementBase.GetValue(value, DataType.String, string.Empty);
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			DocumentProperties properties = (DocumentProperties)manager.ContextStack[typeof(DocumentProperties)];
			if (properties == null)
				return;

			// The property is formatted as a string and written as the element text.
			value = XmlElementBase.GetXmlString(properties.Keywords, DataType.String);
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
