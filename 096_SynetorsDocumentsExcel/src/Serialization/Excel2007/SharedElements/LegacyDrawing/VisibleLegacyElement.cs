namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
	/// <summary>
	/// Implements the Visible element in the Excel Namespace in Legacy Drawing VML Parts.
	/// </summary>
	internal class VisibleLegacyElement : XmlElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "Visible";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/Visible";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		/// <summary>
		/// Stores the raw text untrimmed and unparsed. Save writes back exactly what was loaded.
		/// </summary>
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];
			if (legacyShapeData == null)
				return;

			legacyShapeData.Visible = value;
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];
			if (legacyShapeData == null)
				return;

			// ClientDataLegacyElement adds this element only when Visible is not null.
			value = legacyShapeData.Visible;
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
