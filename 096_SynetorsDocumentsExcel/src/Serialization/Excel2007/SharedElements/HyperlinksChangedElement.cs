using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
    /// <summary>
    /// Implements the HyperlinksChanged element in the extended properties namespace.
    /// </summary>
    internal class HyperlinksChangedElement : XmlElementBase
    {
		#region Constants
		/// <summary>
		/// Not read by Load or Save in this class; Save writes the literal false directly.
		/// </summary>
		private const bool DefaultValue = false;

		/// <summary>
		/// The name of the XML element.
		/// </summary>
		public const string LocalName = "HyperlinksChanged";

		/// <summary>
		/// The qualified name of the XML element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties/HyperlinksChanged";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		/// <summary>
		/// The file's value is ignored on load, so a true value in a loaded workbook is not kept.
		/// </summary>
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
		}
		#endregion //Load

		#region Save
		/// <summary>
		/// Always writes false, whatever the loaded file held, so a saved workbook never reports
		/// changed hyperlinks.
		/// </summary>
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			value = XmlElementBase.GetXmlString(false, DataType.Boolean);
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
