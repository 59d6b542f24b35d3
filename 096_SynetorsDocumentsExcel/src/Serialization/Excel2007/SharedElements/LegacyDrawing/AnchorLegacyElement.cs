/*
 * Converts the legacy drawing Anchor element text, a list of eight comma-separated integers, to
 * and from the AnchorData of the LegacyShapeData on the context stack. Save always writes all
 * eight entries, and Load accepts only a list of exactly eight.
 */
using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
	/// <summary>
	/// Implements the Anchor element in the Excel Namespace in Legacy Drawing VML Parts.
	/// </summary>
	internal class AnchorLegacyElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "Anchor";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/Anchor";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];
			if (legacyShapeData == null)
				return;

			// Example: " 1, 15, 0, 2, 3, 15, 4, 10" splits into eight parts, and each part is
			// trimmed before it is parsed.
			value = value.Trim();
			string[] anchorData = value.Split(',');

			// Any other count leaves AnchorData unchanged.
			if (anchorData.Length != 8)
				return;

			for (int i = 0; i < 8; i++)
			{
				string anchorString = anchorData[i];
				anchorString = anchorString.Trim();

				int temp;
				// Parsing stops at the first entry that is not an integer, but entries already
				// stored are kept, so AnchorData can end up only partly updated.
				if (!int.TryParse(anchorString, out temp))
					return;

				// AnchorData must hold at least eight slots.
				legacyShapeData.AnchorData[i] = temp;
			}
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];

			if (legacyShapeData == null)
				return;

			for (int i = 0; i < 8; i++)
			{
				// Each entry is appended to the incoming value, followed by ", ".
				value = value + legacyShapeData.AnchorData[i] + ", ";
			}

			// Removes the trailing ", ", so "1, 15, 0, 2, 3, 15, 4, 10, " becomes "1, 15, 0, 2, 3,
			// 15, 4, 10".
			value = value.Substring(0, value.Length - 2);
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
