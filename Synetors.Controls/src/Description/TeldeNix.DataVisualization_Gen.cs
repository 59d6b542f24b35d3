/*
 * Defines description objects for a text header cell and for several time-axis settings, and pairs
 * each one with a static metadata class that maps its property names to type strings. Every
 * property setter stores the new value and then passes the property's name to MarkDirty. No setter
 * compares old and new values, so assigning an unchanged value still calls MarkDirty. Each
 * metadata class builds its dictionary once and keeps it in a static field, and its Register
 * method registers any base type first, then this map, then a factory for non-abstract types. The
 * string key used for registration is the same string the description's Type property returns.
 */
using Synetors.Controls.Description;
using System;
using Synetors.Controls;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Class TextHeaderCellInfoDescription

	/// <summary>
	/// Extends the text cell description with sort-indicator and column-options settings. Most
	/// settings are typed as string here, and the matching metadata entry decides whether each one
	/// is read as a brush, one of a list of names, or a font value.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class TextHeaderCellInfoDescription : Synetors.Controls.Description.TextCellInfoDescription
	{
		[ClientName("isColumnOptionsEnabled")]
		public bool IsColumnOptionsEnabled
		{
			get
			{
				return _isColumnOptionsEnabled;
			}
			set
			{
				this._isColumnOptionsEnabled = value;
				// MarkDirty receives the C# property name, not the camel-case ClientName. That
				// name is also the key written in FillMetadata, so renaming a property means
				// keeping the property, the MarkDirty argument and the metadata key identical.
				MarkDirty("IsColumnOptionsEnabled");
			}
		}

		/// <summary>
		/// Held as a plain string. Its metadata lists five allowed names (Default through Unset),
		/// and nothing in this setter checks the value against that list.
		/// </summary>
		[ClientName("sortIndicatorStyle")]
		public string SortIndicatorStyle
		{
			get
			{
				return _sortIndicatorStyle;
			}
			set
			{
				this._sortIndicatorStyle = value;
				MarkDirty("SortIndicatorStyle");
			}
		}

		[ClientName("columnOptionsIconAlignment")]
		public string ColumnOptionsIconAlignment
		{
			get
			{
				return _columnOptionsIconAlignment;
			}
			set
			{
				this._columnOptionsIconAlignment = value;
				MarkDirty("ColumnOptionsIconAlignment");
			}
		}

		[ClientName("columnOptionsIconColor")]
		public string ColumnOptionsIconColor
		{
			get
			{
				return _columnOptionsIconColor;
			}
			set
			{
				this._columnOptionsIconColor = value;
				MarkDirty("ColumnOptionsIconColor");
			}
		}

		[ClientName("columnOptionsIconBehavior")]
		public string ColumnOptionsIconBehavior
		{
			get
			{
				return _columnOptionsIconBehavior;
			}
			set
			{
				this._columnOptionsIconBehavior = value;
				MarkDirty("ColumnOptionsIconBehavior");
			}
		}

		/// <summary>
		/// The metadata types this string as BaseControlTheme, a shared theme type, rather than a
		/// ColumnOptions-specific one. It lists seven names for it.
		/// </summary>
		[ClientName("columnOptionsTheme")]
		public string ColumnOptionsTheme
		{
			get
			{
				return _columnOptionsTheme;
			}
			set
			{
				this._columnOptionsTheme = value;
				MarkDirty("ColumnOptionsTheme");
			}
		}

		[ClientName("columnOptionsBackground")]
		public string ColumnOptionsBackground
		{
			get
			{
				return _columnOptionsBackground;
			}
			set
			{
				this._columnOptionsBackground = value;
				MarkDirty("ColumnOptionsBackground");
			}
		}

		[ClientName("columnOptionsScrollbarBackground")]
		public string ColumnOptionsScrollbarBackground
		{
			get
			{
				return _columnOptionsScrollbarBackground;
			}
			set
			{
				this._columnOptionsScrollbarBackground = value;
				MarkDirty("ColumnOptionsScrollbarBackground");
			}
		}

		[ClientName("columnOptionsScrollbarHoverBackground")]
		public string ColumnOptionsScrollbarHoverBackground
		{
			get
			{
				return _columnOptionsScrollbarHoverBackground;
			}
			set
			{
				this._columnOptionsScrollbarHoverBackground = value;
				MarkDirty("ColumnOptionsScrollbarHoverBackground");
			}
		}

		[ClientName("columnOptionsScrollbarActiveBackground")]
		public string ColumnOptionsScrollbarActiveBackground
		{
			get
			{
				return _columnOptionsScrollbarActiveBackground;
			}
			set
			{
				this._columnOptionsScrollbarActiveBackground = value;
				MarkDirty("ColumnOptionsScrollbarActiveBackground");
			}
		}

		[ClientName("columnOptionsTextColor")]
		public string ColumnOptionsTextColor
		{
			get
			{
				return _columnOptionsTextColor;
			}
			set
			{
				this._columnOptionsTextColor = value;
				MarkDirty("ColumnOptionsTextColor");
			}
		}

		/// <summary>
		/// This is one of the font properties marked NativeProperty. Each of their metadata entries
		/// carries a parenthesized, prefixed list of targets ahead of the base type.
		/// </summary>
		[NativeProperty]
		[ClientName("columnOptionsFontFamily")]
		public string ColumnOptionsFontFamily
		{
			get
			{
				return _columnOptionsFontFamily;
			}
			set
			{
				this._columnOptionsFontFamily = value;
				MarkDirty("ColumnOptionsFontFamily");
			}
		}

		/// <summary>
		/// Defaults to 0.0 until set. Its metadata base type is Number:double, while the row height
		/// below uses Number:int.
		/// </summary>
		[NativeProperty]
		[ClientName("columnOptionsFontSize")]
		public double ColumnOptionsFontSize
		{
			get
			{
				return _columnOptionsFontSize;
			}
			set
			{
				this._columnOptionsFontSize = value;
				MarkDirty("ColumnOptionsFontSize");
			}
		}

		[NativeProperty]
		[ClientName("columnOptionsFontStyle")]
		public string ColumnOptionsFontStyle
		{
			get
			{
				return _columnOptionsFontStyle;
			}
			set
			{
				this._columnOptionsFontStyle = value;
				MarkDirty("ColumnOptionsFontStyle");
			}
		}

		[NativeProperty]
		[ClientName("columnOptionsFontWeight")]
		public string ColumnOptionsFontWeight
		{
			get
			{
				return _columnOptionsFontWeight;
			}
			set
			{
				this._columnOptionsFontWeight = value;
				MarkDirty("ColumnOptionsFontWeight");
			}
		}

		[ClientName("columnOptionsHoverBackgroundColor")]
		public string ColumnOptionsHoverBackgroundColor
		{
			get
			{
				return _columnOptionsHoverBackgroundColor;
			}
			set
			{
				this._columnOptionsHoverBackgroundColor = value;
				MarkDirty("ColumnOptionsHoverBackgroundColor");
			}
		}

		[ClientName("columnOptionsToolTipBackgroundColor")]
		public string ColumnOptionsToolTipBackgroundColor
		{
			get
			{
				return _columnOptionsToolTipBackgroundColor;
			}
			set
			{
				this._columnOptionsToolTipBackgroundColor = value;
				MarkDirty("ColumnOptionsToolTipBackgroundColor");
			}
		}

		[ClientName("columnOptionsToolTipTextColor")]
		public string ColumnOptionsToolTipTextColor
		{
			get
			{
				return _columnOptionsToolTipTextColor;
			}
			set
			{
				this._columnOptionsToolTipTextColor = value;
				MarkDirty("ColumnOptionsToolTipTextColor");
			}
		}

		[ClientName("columnOptionsHighlightColor")]
		public string ColumnOptionsHighlightColor
		{
			get
			{
				return _columnOptionsHighlightColor;
			}
			set
			{
				this._columnOptionsHighlightColor = value;
				MarkDirty("ColumnOptionsHighlightColor");
			}
		}

		[ClientName("columnOptionsSeparatorColor")]
		public string ColumnOptionsSeparatorColor
		{
			get
			{
				return _columnOptionsSeparatorColor;
			}
			set
			{
				this._columnOptionsSeparatorColor = value;
				MarkDirty("ColumnOptionsSeparatorColor");
			}
		}

		[ClientName("columnOptionsGroupHeaderBackground")]
		public string ColumnOptionsGroupHeaderBackground
		{
			get
			{
				return _columnOptionsGroupHeaderBackground;
			}
			set
			{
				this._columnOptionsGroupHeaderBackground = value;
				MarkDirty("ColumnOptionsGroupHeaderBackground");
			}
		}

		[ClientName("columnOptionsGroupHeaderTextColor")]
		public string ColumnOptionsGroupHeaderTextColor
		{
			get
			{
				return _columnOptionsGroupHeaderTextColor;
			}
			set
			{
				this._columnOptionsGroupHeaderTextColor = value;
				MarkDirty("ColumnOptionsGroupHeaderTextColor");
			}
		}

		[NativeProperty]
		[ClientName("columnOptionsGroupHeaderFontFamily")]
		public string ColumnOptionsGroupHeaderFontFamily
		{
			get
			{
				return _columnOptionsGroupHeaderFontFamily;
			}
			set
			{
				this._columnOptionsGroupHeaderFontFamily = value;
				MarkDirty("ColumnOptionsGroupHeaderFontFamily");
			}
		}

		[NativeProperty]
		[ClientName("columnOptionsGroupHeaderFontSize")]
		public double ColumnOptionsGroupHeaderFontSize
		{
			get
			{
				return _columnOptionsGroupHeaderFontSize;
			}
			set
			{
				this._columnOptionsGroupHeaderFontSize = value;
				MarkDirty("ColumnOptionsGroupHeaderFontSize");
			}
		}

		[NativeProperty]
		[ClientName("columnOptionsGroupHeaderFontStyle")]
		public string ColumnOptionsGroupHeaderFontStyle
		{
			get
			{
				return _columnOptionsGroupHeaderFontStyle;
			}
			set
			{
				this._columnOptionsGroupHeaderFontStyle = value;
				MarkDirty("ColumnOptionsGroupHeaderFontStyle");
			}
		}

		[NativeProperty]
		[ClientName("columnOptionsGroupHeaderFontWeight")]
		public string ColumnOptionsGroupHeaderFontWeight
		{
			get
			{
				return _columnOptionsGroupHeaderFontWeight;
			}
			set
			{
				this._columnOptionsGroupHeaderFontWeight = value;
				MarkDirty("ColumnOptionsGroupHeaderFontWeight");
			}
		}

		[ClientName("columnOptionsAccentColor")]
		public string ColumnOptionsAccentColor
		{
			get
			{
				return _columnOptionsAccentColor;
			}
			set
			{
				this._columnOptionsAccentColor = value;
				MarkDirty("ColumnOptionsAccentColor");
			}
		}

		/// <summary>
		/// An int, so it defaults to 0. The metadata entry Number:int must stay in step with this
		/// C# type.
		/// </summary>
		[ClientName("columnOptionsRowHeight")]
		public int ColumnOptionsRowHeight
		{
			get
			{
				return _columnOptionsRowHeight;
			}
			set
			{
				this._columnOptionsRowHeight = value;
				MarkDirty("ColumnOptionsRowHeight");
			}
		}


#pragma warning disable 649

		/// <summary>
		/// Backing fields keep language defaults until a setter runs: false for the bool, 0 for the
		/// double and int fields, and null for the strings.
		/// </summary>
		bool _isColumnOptionsEnabled;
		string _sortIndicatorStyle;
		string _columnOptionsIconAlignment;
		string _columnOptionsIconColor;
		string _columnOptionsIconBehavior;
		string _columnOptionsTheme;
		string _columnOptionsBackground;
		string _columnOptionsScrollbarBackground;
		string _columnOptionsScrollbarHoverBackground;
		string _columnOptionsScrollbarActiveBackground;
		string _columnOptionsTextColor;
		string _columnOptionsFontFamily;
		double _columnOptionsFontSize;
		string _columnOptionsFontStyle;
		string _columnOptionsFontWeight;
		string _columnOptionsHoverBackgroundColor;
		string _columnOptionsToolTipBackgroundColor;
		string _columnOptionsToolTipTextColor;
		string _columnOptionsHighlightColor;
		string _columnOptionsSeparatorColor;
		string _columnOptionsGroupHeaderBackground;
		string _columnOptionsGroupHeaderTextColor;
		string _columnOptionsGroupHeaderFontFamily;
		double _columnOptionsGroupHeaderFontSize;
		string _columnOptionsGroupHeaderFontStyle;
		string _columnOptionsGroupHeaderFontWeight;
		string _columnOptionsAccentColor;
		int _columnOptionsRowHeight;

#pragma warning restore 649
		/// <summary>
		/// This string is the key used by both RegisterDescriptionConstructor and Register in the
		/// metadata class below. Changing it here without changing those calls leaves the two out
		/// of step.
		/// </summary>
		public override string Type
		{
			get
			{
				return "TextHeaderCellInfo";
			}
		}

		/// <summary>
		/// Static flag and alias kept on the type. The alias, TextHeaderCellModel, differs from the
		/// Type string TextHeaderCellInfo.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "TextHeaderCellModel";

	}

	/// <summary>
	/// Builds and registers the property-type map for TextHeaderCellInfoDescription, including
	/// every entry inherited from the text cell metadata.
	/// </summary>
	public class TextHeaderCellInfoDescriptionMetadata
	{
		static Dictionary<string,string> _metadata;
		/// <summary>
		/// Fills the shared static map on first use, then asks the context whether it already has
		/// this map. MarkSeen runs only when the context reports that it does not.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The map is built once and reused for every later context. Later calls skip
			// FillMetadata entirely, so edits to FillMetadata take effect only in a fresh process.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// An early return here skips MarkSeen and anything after it, so work placed below runs
			// only for a context that has not yet seen this map.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}
		/// <summary>
		/// The base class's entries are written first and this type's entries after. Because the
		/// dictionary indexer overwrites, a key reused here replaces the inherited value instead of
		/// throwing as Add would.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			TextCellInfoDescriptionMetadata.FillMetadata(metadata);
			// Each value is a type string. Simple ones such as Boolean or Brush stand alone, and
			// enumerated ones take the form ExportedType:string: followed by a type name.
			metadata["IsColumnOptionsEnabled"] = "Boolean";
			metadata["SortIndicatorStyle"] = "ExportedType:string:SortIndicatorStyle";
			// A key ending in @names holds the semicolon-separated allowed names for the property
			// of the same name. Splitting this one on semicolons gives five names.
			metadata["SortIndicatorStyle@names"] = "Default;FadingUpDownArrows;FadingSimpleUpDownArrows;None;Unset";
			metadata["ColumnOptionsIconAlignment"] = "ExportedType:string:ColumnOptionsIconAlignment";
			metadata["ColumnOptionsIconAlignment@names"] = "Unset;None;Opposite;Left;Right";
			metadata["ColumnOptionsIconColor"] = "Brush";
			metadata["ColumnOptionsIconBehavior"] = "ExportedType:string:ColumnOptionsIconBehavior";
			metadata["ColumnOptionsIconBehavior@names"] = "Unset;AlwaysVisible;AppearOnHover;AppearOnHoverAnimate";
			metadata["ColumnOptionsTheme"] = "ExportedType:string:BaseControlTheme";
			metadata["ColumnOptionsTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
			metadata["ColumnOptionsBackground"] = "Brush";
			metadata["ColumnOptionsScrollbarBackground"] = "Brush";
			metadata["ColumnOptionsScrollbarHoverBackground"] = "Brush";
			metadata["ColumnOptionsScrollbarActiveBackground"] = "Brush";
			metadata["ColumnOptionsTextColor"] = "Brush";
			// The parenthesized, comma-separated list pairs each prefix with a target, and some
			// targets carry a slash and a transform name. For FontFamily, some prefixes point at a
			// shared ColumnOptionsTextStyle target while others point at the property's own name.
			// The base type follows the closing parenthesis.
			metadata["ColumnOptionsFontFamily"] = "(w:ColumnOptionsFontFamily/FontFamilyTransform,s:ColumnOptionsTextStyle/FontFamilyTransform,xam:ColumnOptionsFontFamily,wf:ColumnOptionsFontFamily,web:columnOptionsTextStyle/FontFamilyTransform)String";
			metadata["ColumnOptionsFontSize"] = "(w:ColumnOptionsFontSize,s:ColumnOptionsTextStyle/FontSizeTransform,xam:ColumnOptionsFontSize,wf:ColumnOptionsFontSize,web:columnOptionsTextStyle/FontSizeTransform)Number:double";
			// The style and weight entries use a p prefix and no xam prefix, unlike the family and
			// size entries above. Copying one entry to make another therefore needs its prefixes
			// checked.
			metadata["ColumnOptionsFontStyle"] = "(w:ColumnOptionsFontStyle/FontStyleTransform,p:ColumnOptionsFontStyle/FontStyleTransform,wf:ColumnOptionsTextStyle/FontStyleTransform,s:ColumnOptionsTextStyle/FontStyleTransform,web:columnOptionsTextStyle/FontStyleTransform)String";
			metadata["ColumnOptionsFontWeight"] = "(w:ColumnOptionsFontWeight/FontWeightTransform,p:ColumnOptionsFontWeight/FontWeightTransform,wf:ColumnOptionsTextStyle/FontWeightTransform,s:ColumnOptionsTextStyle/FontWeightTransform,web:columnOptionsTextStyle/FontWeightTransform)String";
			metadata["ColumnOptionsHoverBackgroundColor"] = "Brush";
			metadata["ColumnOptionsToolTipBackgroundColor"] = "Brush";
			metadata["ColumnOptionsToolTipTextColor"] = "Brush";
			metadata["ColumnOptionsHighlightColor"] = "Brush";
			metadata["ColumnOptionsSeparatorColor"] = "Brush";
			metadata["ColumnOptionsGroupHeaderBackground"] = "Brush";
			metadata["ColumnOptionsGroupHeaderTextColor"] = "Brush";
			metadata["ColumnOptionsGroupHeaderFontFamily"] = "(w:ColumnOptionsGroupHeaderFontFamily/FontFamilyTransform,s:ColumnOptionsGroupHeaderTextStyle/FontFamilyTransform,xam:ColumnOptionsGroupHeaderFontFamily,wf:ColumnOptionsGroupHeaderFontFamily,web:columnOptionsGroupHeaderTextStyle/FontFamilyTransform)String";
			metadata["ColumnOptionsGroupHeaderFontSize"] = "(w:ColumnOptionsGroupHeaderFontSize,s:ColumnOptionsGroupHeaderTextStyle/FontSizeTransform,xam:ColumnOptionsGroupHeaderFontSize,wf:ColumnOptionsGroupHeaderFontSize,web:columnOptionsGroupHeaderTextStyle/FontSizeTransform)Number:double";
			metadata["ColumnOptionsGroupHeaderFontStyle"] = "(w:ColumnOptionsGroupHeaderFontStyle/FontStyleTransform,p:ColumnOptionsGroupHeaderFontStyle/FontStyleTransform,wf:ColumnOptionsGroupHeaderTextStyle/FontStyleTransform,s:ColumnOptionsGroupHeaderTextStyle/FontStyleTransform,web:columnOptionsGroupHeaderTextStyle/FontStyleTransform)String";
			metadata["ColumnOptionsGroupHeaderFontWeight"] = "(w:ColumnOptionsGroupHeaderFontWeight/FontWeightTransform,p:ColumnOptionsGroupHeaderFontWeight/FontWeightTransform,wf:ColumnOptionsGroupHeaderTextStyle/FontWeightTransform,s:ColumnOptionsGroupHeaderTextStyle/FontWeightTransform,web:columnOptionsGroupHeaderTextStyle/FontWeightTransform)String";
			metadata["ColumnOptionsAccentColor"] = "Brush";
			metadata["ColumnOptionsRowHeight"] = "Number:int";
		}

		/// <summary>
		/// The base type is registered first so its entries exist in the context before this type's
		/// map and factory are added under TextHeaderCellInfo.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			TextCellInfoDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			// The factory lets the context create an empty description from the type string alone.
			// Properties start at their field defaults until set.
			context.RegisterDescriptionConstructor("TextHeaderCellInfo", () => { return new TextHeaderCellInfoDescription(); });
			context.Register("TextHeaderCellInfo", _metadata);
		}
	}
	#endregion

	#region Class TimeAxisBaseDescription

	/// <summary>
	/// Abstract date-time axis description adding member path, sorting and minimum/maximum settings
	/// to the category axis base. Its metadata class registers a map for it but no constructor.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class TimeAxisBaseDescription : Synetors.Controls.Description.CategoryAxisBaseDescription
	{
		/// <summary>
		/// Holds the member path string as given, with no checking in this class.
		/// </summary>
		[ClientName("dateTimeMemberPath")]
		public string DateTimeMemberPath
		{
			get
			{
				return _dateTimeMemberPath;
			}
			set
			{
				this._dateTimeMemberPath = value;
				MarkDirty("DateTimeMemberPath");
			}
		}

		[ClientName("isDataPreSorted")]
		public bool IsDataPreSorted
		{
			get
			{
				return _isDataPreSorted;
			}
			set
			{
				this._isDataPreSorted = value;
				MarkDirty("IsDataPreSorted");
			}
		}

		/// <summary>
		/// The actual and plain minimum and maximum values are four independent DateTime
		/// properties. Nothing here links or orders them, so a minimum later than a maximum is
		/// stored as-is.
		/// </summary>
		[ClientName("actualMinimumValue")]
		public System.DateTime ActualMinimumValue
		{
			get
			{
				return _actualMinimumValue;
			}
			set
			{
				this._actualMinimumValue = value;
				MarkDirty("ActualMinimumValue");
			}
		}

		[ClientName("actualMaximumValue")]
		public System.DateTime ActualMaximumValue
		{
			get
			{
				return _actualMaximumValue;
			}
			set
			{
				this._actualMaximumValue = value;
				MarkDirty("ActualMaximumValue");
			}
		}

		[ClientName("minimumValue")]
		public System.DateTime MinimumValue
		{
			get
			{
				return _minimumValue;
			}
			set
			{
				this._minimumValue = value;
				MarkDirty("MinimumValue");
			}
		}

		[ClientName("maximumValue")]
		public System.DateTime MaximumValue
		{
			get
			{
				return _maximumValue;
			}
			set
			{
				this._maximumValue = value;
				MarkDirty("MaximumValue");
			}
		}

		/// <summary>
		/// Ref properties hold strings rather than delegates. In the metadata, the last
		/// colon-separated segment of their EventRef type equals the ClientName without its Ref
		/// suffix, for example actualMinimumValueChange.
		/// </summary>
		[NativeProperty]
		[ClientName("actualMinimumValueChangeRef")]
		public string ActualMinimumValueChangeRef
		{
			get
			{
				return _ActualMinimumValueChange;
			}
			set
			{
				this._ActualMinimumValueChange = value;
				MarkDirty("ActualMinimumValueChangeRef");
			}
		}

		[NativeProperty]
		[ClientName("actualMaximumValueChangeRef")]
		public string ActualMaximumValueChangeRef
		{
			get
			{
				return _ActualMaximumValueChange;
			}
			set
			{
				this._ActualMaximumValueChange = value;
				MarkDirty("ActualMaximumValueChangeRef");
			}
		}


#pragma warning disable 649

		/// <summary>
		/// The DateTime fields default to DateTime.MinValue (0001-01-01) until assigned. Unset
		/// bounds therefore read as that value, not as null.
		/// </summary>
		string _dateTimeMemberPath;
		bool _isDataPreSorted;
		System.DateTime _actualMinimumValue;
		System.DateTime _actualMaximumValue;
		System.DateTime _minimumValue;
		System.DateTime _maximumValue;
		string _ActualMinimumValueChange;
		string _ActualMaximumValueChange;

#pragma warning restore 649
		/// <summary>
		/// Overrides the category axis base's Type. It matches the key that
		/// TimeAxisBaseDescriptionMetadata.Register uses.
		/// </summary>
		public override string Type
		{
			get
			{
				return "TimeAxisBase";
			}
		}
	}

	/// <summary>
	/// Holds the property-type map for the abstract time axis base, built on top of the category
	/// axis base entries.
	/// </summary>
	public class TimeAxisBaseDescriptionMetadata
	{
		static Dictionary<string,string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}
		/// <summary>
		/// The category axis base entries come first, then the eight entries for this type. The
		/// DateTime properties are typed Date and the two Ref properties EventRef.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			CategoryAxisBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["DateTimeMemberPath"] = "String";
			metadata["IsDataPreSorted"] = "Boolean";
			metadata["ActualMinimumValue"] = "Date";
			metadata["ActualMaximumValue"] = "Date";
			metadata["MinimumValue"] = "Date";
			metadata["MaximumValue"] = "Date";
			metadata["ActualMinimumValueChangeRef"] = "EventRef::actualMinimumValueChange";
			metadata["ActualMaximumValueChangeRef"] = "EventRef::actualMaximumValueChange";
		}

		/// <summary>
		/// No RegisterDescriptionConstructor call appears here, which fits the description being
		/// abstract. Derived descriptions have to register their own factories.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			CategoryAxisBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.Register("TimeAxisBase", _metadata);
		}
	}
	#endregion

	#region Class TimeAxisBreakDescription

	/// <summary>
	/// A date range given by Start and End plus an Interval, deriving straight from Description
	/// with no base metadata to chain.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class TimeAxisBreakDescription : Synetors.Controls.Description.Description
	{
		[ClientName("start")]
		public System.DateTime Start
		{
			get
			{
				return _start;
			}
			set
			{
				this._start = value;
				MarkDirty("Start");
			}
		}

		[ClientName("end")]
		public System.DateTime End
		{
			get
			{
				return _end;
			}
			set
			{
				this._end = value;
				MarkDirty("End");
			}
		}

		/// <summary>
		/// Stored as a double, while its metadata entry types it as TimeSpan. The Interval on
		/// TimeAxisIntervalDescription is also a double but is typed Number:double instead.
		/// </summary>
		[ClientName("interval")]
		public double Interval
		{
			get
			{
				return _interval;
			}
			set
			{
				this._interval = value;
				MarkDirty("Interval");
			}
		}


#pragma warning disable 649

		System.DateTime _start;
		System.DateTime _end;
		double _interval;

#pragma warning restore 649
		/// <summary>
		/// Declared virtual rather than override because the class derives directly from
		/// Description. It matches the TimeAxisBreak registration key.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "TimeAxisBreak";
			}
		}
	}

	public class TimeAxisBreakDescriptionMetadata
	{
		static Dictionary<string,string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}
		/// <summary>
		/// This type has no base metadata to copy, so the map holds just these three entries.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Start"] = "Date";
			metadata["End"] = "Date";
			metadata["Interval"] = "TimeSpan";
		}

		/// <summary>
		/// There is no base Register call, since the break description's metadata has no parent
		/// type to register first.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("TimeAxisBreak", () => { return new TimeAxisBreakDescription(); });
			context.Register("TimeAxisBreak", _metadata);
		}
	}

	/// <summary>
	/// Module entry point whose Register just forwards to the metadata class, giving callers a
	/// single call for this type.
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class TimeAxisBreakDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			TimeAxisBreakDescriptionMetadata.Register(context);
		}
	}
	#endregion

	#region Class TimeAxisIntervalDescription

	/// <summary>
	/// Pairs a Range with an Interval and an IntervalType name, again deriving directly from
	/// Description.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class TimeAxisIntervalDescription : Synetors.Controls.Description.Description
	{
		/// <summary>
		/// Stored as a double but typed TimeSpan in the metadata, while the Interval next to it is
		/// typed Number:double.
		/// </summary>
		[ClientName("range")]
		public double Range
		{
			get
			{
				return _range;
			}
			set
			{
				this._range = value;
				MarkDirty("Range");
			}
		}

		[ClientName("interval")]
		public double Interval
		{
			get
			{
				return _interval;
			}
			set
			{
				this._interval = value;
				MarkDirty("Interval");
			}
		}

		/// <summary>
		/// Allowed names come from the metadata's nine-entry list, Ticks through Years. The setter
		/// stores any string unchecked.
		/// </summary>
		[ClientName("intervalType")]
		public string IntervalType
		{
			get
			{
				return _intervalType;
			}
			set
			{
				this._intervalType = value;
				MarkDirty("IntervalType");
			}
		}


#pragma warning disable 649

		double _range;
		double _interval;
		string _intervalType;

#pragma warning restore 649
		public virtual string Type
		{
			get
			{
				return "TimeAxisInterval";
			}
		}
	}

	public class TimeAxisIntervalDescriptionMetadata
	{
		static Dictionary<string,string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}
		/// <summary>
		/// Uses the same Range-as-TimeSpan typing as the label format metadata below.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Range"] = "TimeSpan";
			metadata["Interval"] = "Number:double";
			metadata["IntervalType"] = "ExportedType:string:TimeAxisIntervalType";
			metadata["IntervalType@names"] = "Ticks;Milliseconds;Seconds;Minutes;Hours;Days;Weeks;Months;Years";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("TimeAxisInterval", () => { return new TimeAxisIntervalDescription(); });
			context.Register("TimeAxisInterval", _metadata);
		}
	}

	/// <summary>
	/// Module wrapper like the break module. Calling it is equivalent to calling
	/// TimeAxisIntervalDescriptionMetadata.Register directly.
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class TimeAxisIntervalDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			TimeAxisIntervalDescriptionMetadata.Register(context);
		}
	}
	#endregion

	#region Class TimeAxisLabelFormatDescription

	/// <summary>
	/// Label formats for a time axis: a Range, a main Format, separate formats for repeated year,
	/// month and day parts, and an override event reference.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class TimeAxisLabelFormatDescription : Synetors.Controls.Description.Description
	{
		[ClientName("range")]
		public double Range
		{
			get
			{
				return _range;
			}
			set
			{
				this._range = value;
				MarkDirty("Range");
			}
		}

		/// <summary>
		/// Format strings are stored unparsed and unvalidated here.
		/// </summary>
		[ClientName("format")]
		public string Format
		{
			get
			{
				return _format;
			}
			set
			{
				this._format = value;
				MarkDirty("Format");
			}
		}

		[ClientName("repeatedYearFormat")]
		public string RepeatedYearFormat
		{
			get
			{
				return _repeatedYearFormat;
			}
			set
			{
				this._repeatedYearFormat = value;
				MarkDirty("RepeatedYearFormat");
			}
		}

		[ClientName("repeatedMonthFormat")]
		public string RepeatedMonthFormat
		{
			get
			{
				return _repeatedMonthFormat;
			}
			set
			{
				this._repeatedMonthFormat = value;
				MarkDirty("RepeatedMonthFormat");
			}
		}

		[ClientName("repeatedDayFormat")]
		public string RepeatedDayFormat
		{
			get
			{
				return _repeatedDayFormat;
			}
			set
			{
				this._repeatedDayFormat = value;
				MarkDirty("RepeatedDayFormat");
			}
		}

		/// <summary>
		/// This property's ClientName ends in Ref, but its backing field and metadata event name do
		/// not. Only the metadata ties the string to the labelFormatOverride event.
		/// </summary>
		[NativeProperty]
		[ClientName("labelFormatOverrideRef")]
		public string LabelFormatOverrideRef
		{
			get
			{
				return _labelFormatOverride;
			}
			set
			{
				this._labelFormatOverride = value;
				MarkDirty("LabelFormatOverrideRef");
			}
		}


#pragma warning disable 649

		double _range;
		string _format;
		string _repeatedYearFormat;
		string _repeatedMonthFormat;
		string _repeatedDayFormat;
		string _labelFormatOverride;

#pragma warning restore 649
		public virtual string Type
		{
			get
			{
				return "TimeAxisLabelFormat";
			}
		}
	}

	public class TimeAxisLabelFormatDescriptionMetadata
	{
		static Dictionary<string,string> _metadata;
		/// <summary>
		/// Same once-per-process build as the other metadata classes. In addition, a context that
		/// has not seen this map also gets the event-args metadata registered.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

			// Placed after MarkSeen, so a second call with the same context returns early and does
			// not register the event-args metadata again.
			LabelFormatOverrideEventArgsDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Range"] = "TimeSpan";
			metadata["Format"] = "String";
			metadata["RepeatedYearFormat"] = "String";
			metadata["RepeatedMonthFormat"] = "String";
			metadata["RepeatedDayFormat"] = "String";
			// Unlike the axis base EventRef entries, this one names a handler type in its middle
			// segment. The @args key on the next line gives the event-args type that was
			// registered above.
			metadata["LabelFormatOverrideRef"] = "EventRef:LabelFormatOverrideHandler:labelFormatOverride";
			metadata["LabelFormatOverrideRef@args"] = "LabelFormatOverrideEventArgs";
		}

		/// <summary>
		/// EnsureMetadata runs before the factory and map are registered, so the event-args
		/// metadata is already in the context when TimeAxisLabelFormat is added.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("TimeAxisLabelFormat", () => { return new TimeAxisLabelFormatDescription(); });
			context.Register("TimeAxisLabelFormat", _metadata);
		}
	}
	#endregion

}
