using System;
using System.Linq;
using System.Drawing;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
	#region HueOffElement Class

	/// <summary>
	/// Implements the hueOff element in the drawing namespace.
	/// </summary>
	internal class HueOffElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of this element.
		/// </summary>
		public const string LocalName = "hueOff";

		/// <summary>
		/// The qulaified name of this element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/hueOff";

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

			// A missing attribute yields -1, and so does an explicit offset of -1. Both leave the
			// colour unchanged.
			int val = (int)XmlElementBase.GetAttributeValue(element.Attributes[ValAttributeName], DataType.Integer, -1);
			if (val == -1)
				return;

			try
			{
				int hue, sat, lum;
				Utilities.ConvertRGBToHLS(colorVal, out hue, out lum, out sat);
				// Adds the offset to the current hue on the 0-240 scale. For example, hue 100 plus
				// val 5400000 (90 degrees -> 60) gives 160. Hue 20 with val -3600000 (-60 degrees
				// -> -40) gives -20, which the clamp below raises to 0.
				int hueVal = (int)(hue + (240 * (((double)val / 60000) / 360)));
				hueVal = Math.Max(0, Math.Min(hueVal, 240));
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
	#endregion //HueOffElement Class
}
