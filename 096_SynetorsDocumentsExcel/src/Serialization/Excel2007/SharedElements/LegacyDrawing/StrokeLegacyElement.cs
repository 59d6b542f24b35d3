using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
	/// <summary>
	/// Implements the stroke element in the VML namespace in Legacy Drawing VML Parts.
	/// </summary>
	internal class StrokeLegacyElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The local name of the element.
		/// </summary>
		public const string LocalName = "stroke";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "urn:schemas-microsoft-com:vml/stroke";

		private const string JoinStyleAttributeName = "joinstyle";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		/// <summary>
		/// The joinstyle attribute is not read on load; only Save uses it.
		/// </summary>
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			// Needs a LegacyShapeStrokeData on the context stack; without one the element is saved
			// with no attributes.
			LegacyShapeStrokeData legacyShapeStrokeData = manager.ContextStack.Get<LegacyShapeStrokeData>();
			if (legacyShapeStrokeData == null)
				return;
 
			// Save Join Style Attribute
			string joinStyle = legacyShapeStrokeData.JoinStyle;
			// The join style string is written exactly as stored, with no check of its value.
			XmlElementBase.AddAttribute(element, JoinStyleAttributeName, joinStyle);
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
