// Descriptions of the event data that the chart and map descriptions name in their "@args"
// entries and register beside themselves (SeriesDescriptionMetadata, AxisDescriptionMetadata,
// SeriesViewerDescriptionMetadata, GeographicMapImageryDescriptionMetadata,
// CalloutLayerDescription, DomainChartDescriptionMetadata, the shape series and
// FinancialSeriesDescriptionMetadata). Each follows the generated pattern of the other event
// data descriptions here, with the properties of the event data it describes.
namespace Synetors.Controls.Description
{
	/// <summary>
	/// Its event passes plain EventArgs, so it carries no properties; the type name is all it
	/// describes.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class RenderRequestedEventArgsDescription : Synetors.Controls.Description.Description
	{
		/// <summary>
		/// The same literal is passed to RegisterDescriptionConstructor and Register in the
		/// metadata class below, so the name a context knows this description by and the name the
		/// instance reports are one string; change all three together.
		/// </summary>
		public virtual string Type
		{
			get { return "RenderRequestedEventArgs"; }
		}

	}
	public partial class RenderRequestedEventArgsDescriptionMetadata
	{
		/// <summary>
		/// Static, so one dictionary is built per process and the same instance is handed to every
		/// context this type is registered with; it stays null until the first EnsureMetadata call
		/// fills it.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Builds the shared dictionary lazily on the first call from any context, then asks the
		/// given context about that exact instance: if the context reports it, the method stops;
		/// otherwise the dictionary is marked seen. A call with a second context reuses the already
		/// filled dictionary and only repeats the check and the mark.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Returning before MarkSeen leaves a context that already holds this dictionary as it
			// is; anything placed after MarkSeen in such a method, as in the callout metadata
			// below, is skipped too.
			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// Adds no entries, so Register hands the context an empty dictionary, never null.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

		}
		/// <summary>
		/// Order matters: EnsureMetadata must run before context.Register, since on the first call
		/// _metadata is still null and the register call would otherwise receive null instead of
		/// the filled dictionary.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The lambda builds a new description on every call, so instances are not shared
			// between uses.
			context.RegisterDescriptionConstructor("RenderRequestedEventArgs", () => { return new RenderRequestedEventArgsDescription(); });
			context.Register("RenderRequestedEventArgs", _metadata);
		}
	}

	/// <summary>
	/// Its event passes plain EventArgs, so it carries no properties; the type name is all it
	/// describes.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class ImageTilesReadyEventArgsDescription : Synetors.Controls.Description.Description
	{
		public virtual string Type
		{
			// Returns the same name that ImageTilesReadyEventArgsDescriptionMetadata.Register uses
			// for both its constructor and its metadata entry.
			get { return "ImageTilesReadyEventArgs"; }
		}

	}
	public partial class ImageTilesReadyEventArgsDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// Empty like the other property-less types here, so the registered dictionary has zero
		/// entries.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

		}
		public static void Register(TypeDescriptionContext context)
		{
			// Same three-step order as every Register here: fill and check the metadata, register
			// the constructor, then register the name with the dictionary.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ImageTilesReadyEventArgs", () => { return new ImageTilesReadyEventArgsDescription(); });
			context.Register("ImageTilesReadyEventArgs", _metadata);
		}
	}

	/// <summary>
	/// Its event passes plain EventArgs, so it carries no properties; the type name is all it
	/// describes.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class CancellingMultiScaleImageEventArgsDescription : Synetors.Controls.Description.Description
	{
		public virtual string Type
		{
			get { return "CancellingMultiScaleImageEventArgs"; }
		}

	}
	public partial class CancellingMultiScaleImageEventArgsDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The key "CancellingMultiScaleImageEventArgs" must match the Type getter of the
			// description the lambda returns.
			context.RegisterDescriptionConstructor("CancellingMultiScaleImageEventArgs", () => { return new CancellingMultiScaleImageEventArgsDescription(); });
			context.Register("CancellingMultiScaleImageEventArgs", _metadata);
		}
	}

	public partial class ImagesChangedEventArgsDescriptionMetadata
	{
		/// <summary>
		/// Like the other metadata fields, shared by every context; this class keeps no per-context
		/// state, and whether a context already has the dictionary is asked of the context itself.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// Adds nothing, so this name is registered with an empty dictionary, just like the
		/// property-less descriptions above.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ImagesChangedEventArgs", () => { return new ImagesChangedEventArgsDescription(); });
			context.Register("ImagesChangedEventArgs", _metadata);
		}
	}

	/// <summary>
	/// The rectangle before and after the change.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class RectChangedEventArgsDescription : Synetors.Controls.Description.Description
	{
		public virtual string Type
		{
			get { return "RectChangedEventArgs"; }
		}

		/// <summary>
		/// Null until assigned; the getter returns the stored reference itself, so changes made
		/// through that reference do not pass through the setter and trigger no MarkDirty call
		/// here.
		/// </summary>
		private RectDescription _oldRect;

		[System.Runtime.CompilerServices.ClientNameAttribute("oldRect")]
		public RectDescription OldRect
		{
			get
			{
				return _oldRect;
			}
			// Every assignment calls MarkDirty, even when the same value is set again; the key
			// "OldRect" is the same string FillMetadata uses for this property.
			set
			{
				_oldRect = value;
				MarkDirty("OldRect");
			}
		}
		private RectDescription _newRect;

		[System.Runtime.CompilerServices.ClientNameAttribute("newRect")]
		public RectDescription NewRect
		{
			get
			{
				return _newRect;
			}
			set
			{
				_newRect = value;
				MarkDirty("NewRect");
			}
		}
	}
	public partial class RectChangedEventArgsDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				// Filled only once; the two Rect entries are added on the first call and every
				// later call, from any context, reuses them.
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// Both rectangles share the "Rect" type text; unlike the callout metadata,
			// EnsureMetadata here registers nothing further after MarkSeen.
			metadata["OldRect"] = "Rect";
			metadata["NewRect"] = "Rect";
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("RectChangedEventArgs", () => { return new RectChangedEventArgsDescription(); });
			context.Register("RectChangedEventArgs", _metadata);
		}
	}

	/// <summary>
	/// The shape being styled, as StyleShapeEventArgsDescriptionMetadata lists it.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class StyleShapeEventArgsDescription : Synetors.Controls.Description.Description
	{
		public virtual string Type
		{
			get { return "StyleShapeEventArgs"; }
		}

		/// <summary>
		/// Kept as a string; the setter stores it as given and marks "ItemRef" dirty, with no check
		/// of its content.
		/// </summary>
		private string _itemRef;

		[System.Runtime.CompilerServices.ClientNameAttribute("itemRef")]
		public string ItemRef
		{
			get
			{
				return _itemRef;
			}
			set
			{
				_itemRef = value;
				MarkDirty("ItemRef");
			}
		}
		/// <summary>
		/// ShapeFill and ShapeStroke are plain strings as well; nothing in this class checks their
		/// content before storing them.
		/// </summary>
		private string _shapeFill;

		[System.Runtime.CompilerServices.ClientNameAttribute("shapeFill")]
		public string ShapeFill
		{
			get
			{
				return _shapeFill;
			}
			set
			{
				_shapeFill = value;
				MarkDirty("ShapeFill");
			}
		}
		private string _shapeStroke;

		[System.Runtime.CompilerServices.ClientNameAttribute("shapeStroke")]
		public string ShapeStroke
		{
			get
			{
				return _shapeStroke;
			}
			set
			{
				_shapeStroke = value;
				MarkDirty("ShapeStroke");
			}
		}
		/// <summary>
		/// A double field starts at 0, so an unset thickness reads as 0 and cannot be told apart
		/// from one explicitly set to 0.
		/// </summary>
		private double _shapeStrokeThickness;

		[System.Runtime.CompilerServices.ClientNameAttribute("shapeStrokeThickness")]
		public double ShapeStrokeThickness
		{
			get
			{
				return _shapeStrokeThickness;
			}
			set
			{
				_shapeStrokeThickness = value;
				MarkDirty("ShapeStrokeThickness");
			}
		}
		/// <summary>
		/// Unset, the opacity also reads 0; the setter's MarkDirty call is what records that a
		/// value was assigned.
		/// </summary>
		private double _shapeOpacity;

		[System.Runtime.CompilerServices.ClientNameAttribute("shapeOpacity")]
		public double ShapeOpacity
		{
			get
			{
				return _shapeOpacity;
			}
			set
			{
				_shapeOpacity = value;
				MarkDirty("ShapeOpacity");
			}
		}
	}

	/// <summary>
	/// The event data of the financial series callbacks (FinancialEventHandler). No folder holds
	/// that event data class, so no property of it is described; the type name is registered for
	/// the "@args" entries that name it.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class FinancialEventArgsDescription : Synetors.Controls.Description.Description
	{
		public virtual string Type
		{
			get { return "FinancialEventArgs"; }
		}

	}
	public partial class FinancialEventArgsDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// No entries, so FinancialEventArgs is registered with an empty dictionary and its
		/// description exposes only Type.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("FinancialEventArgs", () => { return new FinancialEventArgsDescription(); });
			context.Register("FinancialEventArgs", _metadata);
		}
	}

	/// <summary>
	/// The callout being styled: its values, item and series as references, its placement, and
	/// the brushes and sizes a handler may set.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class CalloutRenderStyleUpdatingEventArgsDescription : Synetors.Controls.Description.Description
	{
		public virtual string Type
		{
			get { return "CalloutRenderStyleUpdatingEventArgs"; }
		}

		/// <summary>
		/// Although typed as a string, this and the other Ref properties are described to the
		/// context as DataRef entries in FillMetadata below, not as plain strings.
		/// </summary>
		private string _xValueRef;

		[System.Runtime.CompilerServices.ClientNameAttribute("xValueRef")]
		public string XValueRef
		{
			get
			{
				return _xValueRef;
			}
			set
			{
				_xValueRef = value;
				MarkDirty("XValueRef");
			}
		}
		private string _yValueRef;

		[System.Runtime.CompilerServices.ClientNameAttribute("yValueRef")]
		public string YValueRef
		{
			get
			{
				return _yValueRef;
			}
			set
			{
				_yValueRef = value;
				MarkDirty("YValueRef");
			}
		}
		/// <summary>
		/// Positions and sizes are doubles that start at 0 and are described as "Number:double".
		/// </summary>
		private double _labelPositionX;

		[System.Runtime.CompilerServices.ClientNameAttribute("labelPositionX")]
		public double LabelPositionX
		{
			get
			{
				return _labelPositionX;
			}
			set
			{
				_labelPositionX = value;
				MarkDirty("LabelPositionX");
			}
		}
		private double _labelPositionY;

		[System.Runtime.CompilerServices.ClientNameAttribute("labelPositionY")]
		public double LabelPositionY
		{
			get
			{
				return _labelPositionY;
			}
			set
			{
				_labelPositionY = value;
				MarkDirty("LabelPositionY");
			}
		}
		private double _targetPositionX;

		[System.Runtime.CompilerServices.ClientNameAttribute("targetPositionX")]
		public double TargetPositionX
		{
			get
			{
				return _targetPositionX;
			}
			set
			{
				_targetPositionX = value;
				MarkDirty("TargetPositionX");
			}
		}
		private double _targetPositionY;

		[System.Runtime.CompilerServices.ClientNameAttribute("targetPositionY")]
		public double TargetPositionY
		{
			get
			{
				return _targetPositionY;
			}
			set
			{
				_targetPositionY = value;
				MarkDirty("TargetPositionY");
			}
		}
		private double _width;

		[System.Runtime.CompilerServices.ClientNameAttribute("width")]
		public double Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
				MarkDirty("Width");
			}
		}
		private double _height;

		[System.Runtime.CompilerServices.ClientNameAttribute("height")]
		public double Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
				MarkDirty("Height");
			}
		}
		/// <summary>
		/// Stored as a string, yet the metadata describes it as the exported
		/// CalloutPlacementPositions type in string form, with the allowed names under the
		/// "ActualPosition@names" key.
		/// </summary>
		private string _actualPosition;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualPosition")]
		public string ActualPosition
		{
			get
			{
				return _actualPosition;
			}
			set
			{
				_actualPosition = value;
				MarkDirty("ActualPosition");
			}
		}
		private string _itemRef;

		[System.Runtime.CompilerServices.ClientNameAttribute("itemRef")]
		public string ItemRef
		{
			get
			{
				return _itemRef;
			}
			set
			{
				_itemRef = value;
				MarkDirty("ItemRef");
			}
		}
		/// <summary>
		/// A nested description rather than a string; its metadata entry is "ExportedType:Series".
		/// </summary>
		private SeriesDescription _series;

		[System.Runtime.CompilerServices.ClientNameAttribute("series")]
		public SeriesDescription Series
		{
			get
			{
				return _series;
			}
			set
			{
				_series = value;
				MarkDirty("Series");
			}
		}
		/// <summary>
		/// Brush values are kept as strings here and described as "Brush" in the metadata; the
		/// setter does no parsing.
		/// </summary>
		private string _background;

		[System.Runtime.CompilerServices.ClientNameAttribute("background")]
		public string Background
		{
			get
			{
				return _background;
			}
			set
			{
				_background = value;
				MarkDirty("Background");
			}
		}
		private double _backgroundCorner;

		[System.Runtime.CompilerServices.ClientNameAttribute("backgroundCorner")]
		public double BackgroundCorner
		{
			get
			{
				return _backgroundCorner;
			}
			set
			{
				_backgroundCorner = value;
				MarkDirty("BackgroundCorner");
			}
		}
		private string _textColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("textColor")]
		public string TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				_textColor = value;
				MarkDirty("TextColor");
			}
		}
		private string _outline;

		[System.Runtime.CompilerServices.ClientNameAttribute("outline")]
		public string Outline
		{
			get
			{
				return _outline;
			}
			set
			{
				_outline = value;
				MarkDirty("Outline");
			}
		}
		private string _leaderBrush;

		[System.Runtime.CompilerServices.ClientNameAttribute("leaderBrush")]
		public string LeaderBrush
		{
			get
			{
				return _leaderBrush;
			}
			set
			{
				_leaderBrush = value;
				MarkDirty("LeaderBrush");
			}
		}
		private double _strokeThickness;

		[System.Runtime.CompilerServices.ClientNameAttribute("strokeThickness")]
		public double StrokeThickness
		{
			get
			{
				return _strokeThickness;
			}
			set
			{
				_strokeThickness = value;
				MarkDirty("StrokeThickness");
			}
		}
		private string _badgeBackground;

		[System.Runtime.CompilerServices.ClientNameAttribute("badgeBackground")]
		public string BadgeBackground
		{
			get
			{
				return _badgeBackground;
			}
			set
			{
				_badgeBackground = value;
				MarkDirty("BadgeBackground");
			}
		}
		private string _badgeOutline;

		[System.Runtime.CompilerServices.ClientNameAttribute("badgeOutline")]
		public string BadgeOutline
		{
			get
			{
				return _badgeOutline;
			}
			set
			{
				_badgeOutline = value;
				MarkDirty("BadgeOutline");
			}
		}
		/// <summary>
		/// Like the other doubles here, it defaults to 0 and is listed as "Number:double".
		/// </summary>
		private double _badgeThickness;

		[System.Runtime.CompilerServices.ClientNameAttribute("badgeThickness")]
		public double BadgeThickness
		{
			get
			{
				return _badgeThickness;
			}
			set
			{
				_badgeThickness = value;
				MarkDirty("BadgeThickness");
			}
		}
	}
	public partial class CalloutRenderStyleUpdatingEventArgsDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Returning here also skips the series registration further down, so this method calls
			// SeriesDescriptionMetadata.Register only when the context did not report this
			// dictionary.
			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
			// The series entry names an exported type, so the series descriptions are registered too.
			Synetors.Controls.Description.SeriesDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// The whole value, parenthesised part included, is stored as literal text; nothing in
			// this class splits it, and it reaches the context through Register unchanged.
			metadata["XValueRef"] = "(w:XValue,j:xValue,p:XValue)DataRef";
			metadata["YValueRef"] = "(w:YValue,j:yValue,p:YValue)DataRef";
			metadata["LabelPositionX"] = "Number:double";
			metadata["LabelPositionY"] = "Number:double";
			metadata["TargetPositionX"] = "Number:double";
			metadata["TargetPositionY"] = "Number:double";
			metadata["Width"] = "Number:double";
			metadata["Height"] = "Number:double";
			// The type text names the enum and its string form, while the companion key with the
			// "@names" suffix lists the eight accepted names separated by semicolons; keep the two
			// keys in step.
			metadata["ActualPosition"] = "ExportedType:string:CalloutPlacementPositions";
			metadata["ActualPosition@names"] = "Top;Left;Right;Bottom;TopLeft;TopRight;BottomLeft;BottomRight";
			metadata["ItemRef"] = "(w:Item,j:item,p:Item)DataRef";
			metadata["Series"] = "ExportedType:Series";
			metadata["Background"] = "Brush";
			metadata["BackgroundCorner"] = "Number:double";
			metadata["TextColor"] = "Brush";
			metadata["Outline"] = "Brush";
			metadata["LeaderBrush"] = "Brush";
			metadata["StrokeThickness"] = "Number:double";
			metadata["BadgeBackground"] = "Brush";
			metadata["BadgeOutline"] = "Brush";
			metadata["BadgeThickness"] = "Number:double";
		}
		public static void Register(TypeDescriptionContext context)
		{
			// EnsureMetadata runs first, so on the first call for a context the series
			// descriptions are registered before this type's constructor and name are.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("CalloutRenderStyleUpdatingEventArgs", () => { return new CalloutRenderStyleUpdatingEventArgsDescription(); });
			// The constructor is registered before the metadata entry, the same order used by
			// every Register in this file.
			context.Register("CalloutRenderStyleUpdatingEventArgs", _metadata);
		}
	}
}
