using System.Drawing;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements
{
	#region ThemedColorBaseElement Class
	/// <summary>
	/// Represents the base themed color element.
	/// </summary>
	internal abstract class ThemedColorElementBase : XmlElementBase
	{
		#region Constants
		/// <summary>
		/// Not read by Load; the colour comes from the theme slot of the subclass, not from this
		/// attribute.
		/// </summary>
		public const string ValAttributeName = "val";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		/// <summary>
		/// Runs only when all of these hold: the workbook has a theme, a ChildDataItem is on the
		/// context stack, and its Data is a non-empty Color. Otherwise it returns early and leaves
		/// the parsed colour untouched.
		/// </summary>
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			// the value is the name of the color in the theme
			WorkbookTheme theme = manager.Workbook.DocumentTheme;
			if (theme == null)
				return;

			ChildDataItem cdi = (ChildDataItem)manager.ContextStack[typeof(ChildDataItem)];
			if (cdi == null)
				return;

			// A ChildDataItem holding some other kind of data is left alone, so this element only
			// affects colour contexts.
			if (!(cdi.Data is System.Drawing.Color))
				return;

			Color colorVal = (Color)cdi.Data;
			// An empty colour is kept as empty rather than replaced by the theme colour.
			if (colorVal.IsEmpty)
				return;

			// Replaces the colour with the one the theme holds for this slot, then records which
			// theme colour it came from. Hue elements read cdi.Data as a Color, so they can only
			// adjust the colour stored here.
			WorkbookThemeColor wtc = theme.GetColor(this.ThemeColorType);
			cdi.Data = wtc.Color;

			// set the theme color
			cdi.SetProperty(WorkbookFormatProperty.ThemeColor, wtc.ThemeColor);
		}
		#endregion //Load

		#region Save
		/// <summary>
		/// Writes nothing. Theme colours are only resolved on load, so this element gives no output
		/// of its own.
		/// </summary>
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
		}
		#endregion //Save

		#endregion //Protected Methods

		#region Public Methods
		#endregion //Public Methods

		#endregion //Methods

		#region Properties

		#region Public Properties

		#region ThemeColorType
		/// <summary>
		/// Each subclass returns the workbook theme slot that its element name maps to. Load asks
		/// the theme for this slot.
		/// </summary>
		protected abstract WorkbookThemeColorType ThemeColorType
		{
			get;
		}
		#endregion //ThemeColorType

		#endregion //Public Properties

		#endregion //Properties
	} 
	#endregion //ThemedColorBaseElement Class

	#region AccentColors
	/// <summary>
	/// Reads accent1 into the Accent_1 theme slot. The other accent elements follow the same
	/// one-to-one pattern.
	/// </summary>
	internal class Accent1Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "accent1";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/accent1";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Accent_1; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 


	internal class Accent2Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "accent2";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/accent2";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Accent_2; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 


	internal class Accent3Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "accent3";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/accent3";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Accent_3; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 


	internal class Accent4Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "accent4";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/accent4";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Accent_4; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 


	internal class Accent5Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "accent5";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/accent5";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Accent_5; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 


	internal class Accent6Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "accent6";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/accent6";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Accent_6; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 
	#endregion //AccentColors

	#region DarkLightColors
	/// <summary>
	/// Reads dk1 into Text_1. Paired with lt1 -&gt; Background_1, dk2 -&gt; Text_2 and lt2 -&gt;
	/// Background_2, so changing one pairing means checking the other three.
	/// </summary>
	internal class Dark1Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "dk1";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/dk1";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Text_1; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 


	/// <summary>
	/// Reads dk2 into Text_2; see the pairing noted on Dark1Element.
	/// </summary>
	internal class Dark2Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "dk2";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/dk2";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Text_2; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 


	/// <summary>
	/// Reads lt1 into Background_1; see the pairing noted on Dark1Element.
	/// </summary>
	internal class Light1Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "lt1";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/lt1";
		#endregion //Constants
		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Background_1; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 
	/// <summary>
	/// Reads lt2 into Background_2; see the pairing noted on Dark1Element.
	/// </summary>
	internal class Light2Element : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "lt2";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/lt2";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Background_2; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 
	#endregion //DarkLightColors

	#region FollowingHyperlink
	/// <summary>
	/// Reads folHlink into the HyperlinkFollowed theme slot.
	/// </summary>
	internal class FollowedHyperlinkElement : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "folHlink";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/folHlink";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.HyperlinkFollowed; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 
	#endregion //FollowingHyperlink

	#region Hyperlink
	/// <summary>
	/// Reads hlink into the Hyperlink theme slot.
	/// </summary>
	internal class HlinkElement : ThemedColorElementBase
	{
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "hlink";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "http://schemas.openxmlformats.org/drawingml/2006/main/hlink";
		#endregion //Constants

		#region Base Properties Overrides

		#region ThemeColorType

		protected override WorkbookThemeColorType ThemeColorType
		{
			get { return WorkbookThemeColorType.Hyperlink; }
		}

		#endregion //ThemeColorType

		#endregion //Base Properties Overrides
	} 
	#endregion //Hyperlink
}
