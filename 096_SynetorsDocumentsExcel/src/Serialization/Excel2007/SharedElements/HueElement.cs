using System;
using System.Drawing;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
	#region HueElement Class

	/// <summary>
	/// Implements the hue element in the drawing namespace.
	/// </summary>
	internal class HueElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of this element.
		/// </summary>
		public const string LocalName = "hue";

		/// <summary>
		/// The qulaified name of this element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/hue";

		public const string ValAttributeName = "val";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load

		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			ChildDataItem cdi = (ChildDataItem)manager.ContextStack[typeof(ChildDataItem)];
			if (cdi == null)
				return;

			if (!(cdi.Data is System.Drawing.Color))
				return;

			Color colorVal = (Color)cdi.Data;

			// A missing attribute yields -1, and so does an explicit value of -1. Both leave the
			// colour unchanged.
			int val = (int)XmlElementBase.GetAttributeValue(element.Attributes[ValAttributeName], DataType.Integer, -1);
			if (val == -1)
				return;

			try
			{
				int hue, sat, lum;
				Utilities.ConvertRGBToHLS(colorVal, out hue, out lum, out sat);
				// Replaces the hue outright and keeps luminance and saturation. val is in 60000ths
				// of a degree and is scaled to the 0-240 hue range, e.g. 5400000 -> 90 degrees ->
				// 0.25 of a turn -> 60.
				int hueVal = (int)(240 * (((double)val / 60000) / 360));
				colorVal = Utilities.ConvertHLSToRGB(hueVal, lum, sat);
			}
			catch (Exception)
			{
				// If conversion fails, cdi.Data keeps the colour it held before.
				return;
			}
			cdi.Data = colorVal;
		}

		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			// no-need to save as attribute of such elements are only changed on these
			// colors reducing the number keys required
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	} 
	#endregion //HueElement Class
}
