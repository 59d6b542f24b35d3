namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
	/// <summary>
	/// Implements the ColHidden element in the Excel Namespace in Legacy Drawing VML Parts.
	/// </summary>
	internal class ColHiddenLegacyElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "ColHidden";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/ColHidden";

		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		/// <summary>
		/// The element's presence alone sets ColHidden; its text is ignored.
		/// </summary>
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];
			if (legacyShapeData == null)
				return;

			legacyShapeData.ColHidden = true;
		}
		#endregion //Load

		#region Save
		/// <summary>
		/// Writes no value. ClientDataLegacyElement adds this element only when ColHidden is true.
		/// </summary>
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
