using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
	/// <summary>
	/// Implements the Column element in the Excel Namespace in Legacy Drawing VML Parts.
	/// </summary>
	internal class ColumnLegacyElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "Column";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/Column";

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

			short val;
			// Text that is not a number, or lies outside the short range, leaves Column unchanged.
			if (!short.TryParse(value, out val))
				return;

			legacyShapeData.Column = val;
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];
			
			// No value is written when Column is unset. ClientData also skips the element in that
			// case.
			if (legacyShapeData == null || legacyShapeData.Column == null)
				return;

			value = legacyShapeData.Column.ToString();
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
