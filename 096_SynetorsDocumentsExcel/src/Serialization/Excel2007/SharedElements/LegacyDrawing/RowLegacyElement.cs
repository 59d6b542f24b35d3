using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
	/// <summary>
	/// Implements the Row element in the Excel Namespace in Legacy Drawing VML Parts.
	/// </summary>
	internal class RowLegacyElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "Row";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/Row";

		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];
			if (legacyShapeData == null)
				return;

			if (value == null)
				return;

			value = value.Trim();

			int val;
			// Text that is not an int leaves Row unchanged.
			if (!int.TryParse(value, out val))
				return;

			legacyShapeData.Row = val;
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];

			// No value is written when Row is unset. ClientData also skips the element in that
			// case.
			if (legacyShapeData == null || legacyShapeData.Row == null)
				return;

			value = legacyShapeData.Row.ToString();
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
