/*
 * Describes an overlay text annotation as plain values: margins, padding, border and shift
 * amounts, appearance modes, text content, angle, visibility, location and colours. Every property
 * follows one pattern: the setter stores the value, then calls MarkDirty with the property name,
 * which matches a key in OverlayTextInfoDescriptionMetadata. Setters do not compare against the
 * old value, so assigning the same value still marks it dirty. Unset numbers read as 0,
 * TextVisible reads as false and strings read as null.
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class OverlayTextInfoDescription : Description
	{
		/// <summary>
		/// Backing fields only hold values; no validation or clamping is applied, so a negative
		/// margin or NaN is stored unchanged.
		/// </summary>
		private double _horizontalMargin;
		private double _horizontalPadding;
		private double _verticalPadding;
		private double _verticalMargin;
		private double _borderRadius;
		private double _borderThickness;
		private double _borderShift;
		private double _backgroundShift;
		private double _textColorShift;
		/// <summary>
		/// The metadata lists five allowed names for each of these three mode fields; nothing here
		/// checks that the stored string is one of them.
		/// </summary>
		private string _borderMode;
		private string _backgroundMode;
		private string _textColorMode;
		private string _textContent;
		private double _textAngle;
		private bool _textVisible;
		private string _textLocation;
		/// <summary>
		/// The colour fields are declared as Brush in the metadata but are kept here as strings.
		/// </summary>
		private string _textColor;
		private string _background;
		private string _borderStroke;
		private string _shapeBrush;
		private string _shapeOutline;
		/// <summary>
		/// Returns the same literal that the metadata class uses as its registration key.
		/// </summary>
		public virtual string Type { get { return "OverlayTextInfo"; } }
		
		[ClientName("horizontalMargin")]
		public double HorizontalMargin { 
			get
			{
				return _horizontalMargin;
			}
			set
			{
				// The value is stored before MarkDirty runs, so the property already returns the
				// new value during that call.
				_horizontalMargin = value;
				MarkDirty("HorizontalMargin");
			}
		}
		
		[ClientName("horizontalPadding")]
		public double HorizontalPadding { 
			get
			{
				return _horizontalPadding;
			}
			set
			{
				_horizontalPadding = value;
				MarkDirty("HorizontalPadding");
			}
		}
		
		[ClientName("verticalPadding")]
		public double VerticalPadding { 
			get
			{
				return _verticalPadding;
			}
			set
			{
				_verticalPadding = value;
				MarkDirty("VerticalPadding");
			}
		}
		
		[ClientName("verticalMargin")]
		public double VerticalMargin { 
			get
			{
				return _verticalMargin;
			}
			set
			{
				_verticalMargin = value;
				MarkDirty("VerticalMargin");
			}
		}
		
		[ClientName("borderRadius")]
		public double BorderRadius { 
			get
			{
				return _borderRadius;
			}
			set
			{
				_borderRadius = value;
				MarkDirty("BorderRadius");
			}
		}
		
		[ClientName("borderThickness")]
		public double BorderThickness { 
			get
			{
				return _borderThickness;
			}
			set
			{
				_borderThickness = value;
				MarkDirty("BorderThickness");
			}
		}
		
		[ClientName("borderShift")]
		public double BorderShift { 
			get
			{
				return _borderShift;
			}
			set
			{
				_borderShift = value;
				MarkDirty("BorderShift");
			}
		}
		
		[ClientName("backgroundShift")]
		public double BackgroundShift { 
			get
			{
				return _backgroundShift;
			}
			set
			{
				_backgroundShift = value;
				MarkDirty("BackgroundShift");
			}
		}
		
		[ClientName("textColorShift")]
		public double TextColorShift { 
			get
			{
				return _textColorShift;
			}
			set
			{
				_textColorShift = value;
				MarkDirty("TextColorShift");
			}
		}
		
		[ClientName("borderMode")]
		public string BorderMode { 
			get
			{
				return _borderMode;
			}
			set
			{
				_borderMode = value;
				MarkDirty("BorderMode");
			}
		}
		
		[ClientName("backgroundMode")]
		public string BackgroundMode { 
			get
			{
				return _backgroundMode;
			}
			set
			{
				_backgroundMode = value;
				MarkDirty("BackgroundMode");
			}
		}
		
		[ClientName("textColorMode")]
		public string TextColorMode { 
			get
			{
				return _textColorMode;
			}
			set
			{
				_textColorMode = value;
				MarkDirty("TextColorMode");
			}
		}
		
		[ClientName("textContent")]
		public string TextContent { 
			get
			{
				return _textContent;
			}
			set
			{
				_textContent = value;
				MarkDirty("TextContent");
			}
		}
		
		/// <summary>
		/// TextAngle is a plain double; no unit or range is enforced here.
		/// </summary>
		[ClientName("textAngle")]
		public double TextAngle { 
			get
			{
				return _textAngle;
			}
			set
			{
				_textAngle = value;
				MarkDirty("TextAngle");
			}
		}
		
		[ClientName("textVisible")]
		public bool TextVisible { 
			get
			{
				return _textVisible;
			}
			set
			{
				// TextVisible reads false until assigned, since a bool field starts as false.
				_textVisible = value;
				MarkDirty("TextVisible");
			}
		}
		
		/// <summary>
		/// Holds one of the OverlayTextLocation names from the metadata, such as InsideTopLeft or
		/// Hidden, but any other string is still accepted.
		/// </summary>
		[ClientName("textLocation")]
		public string TextLocation { 
			get
			{
				return _textLocation;
			}
			set
			{
				_textLocation = value;
				MarkDirty("TextLocation");
			}
		}
		
		[ClientName("textColor")]
		public string TextColor { 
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
		
		[ClientName("background")]
		public string Background { 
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
		
		[ClientName("borderStroke")]
		public string BorderStroke { 
			get
			{
				return _borderStroke;
			}
			set
			{
				_borderStroke = value;
				MarkDirty("BorderStroke");
			}
		}
		
		[ClientName("shapeBrush")]
		public string ShapeBrush { 
			get
			{
				return _shapeBrush;
			}
			set
			{
				_shapeBrush = value;
				MarkDirty("ShapeBrush");
			}
		}
		
		/// <summary>
		/// A property added after this one follows the same pattern: a backing field, MarkDirty
		/// with its own name, and a same-named entry in the metadata class's FillMetadata.
		/// </summary>
		[ClientName("shapeOutline")]
		public string ShapeOutline { 
			get
			{
				return _shapeOutline;
			}
			set
			{
				_shapeOutline = value;
				MarkDirty("ShapeOutline");
			}
		}
	}
}
