/*
 * Holds the per-node style values described by TreemapNodeStyleDescriptionMetadata as a settable
 * property bag. Each setter records a change by calling MarkDirty with the property name, which is
 * the same string as the metadata key. Values tagged Brush or ExportedType in the metadata are
 * held as strings here, and numeric values as double. TreemapNodeStyleMappingDescription derives
 * from this class, overrides Type and inherits all of these properties.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using Synetors.Controls.Primitives;
	using System.ComponentModel;

	[System.Runtime.CompilerServices.DontHide()]
	[System.Runtime.CompilerServices.DontObfuscate()]
	public class TreemapNodeStyleDescription: Description
	{
		public TreemapNodeStyleDescription() : base()
		{
		}

		/// <summary>
		/// Virtual so that TreemapNodeStyleMappingDescription can report "TreemapNodeStyleMapping".
		/// The returned string matches the name passed to RegisterDescriptionConstructor and
		/// context.Register.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "TreemapNodeStyle";
			}
		}
	
		/// <summary>
		/// Brush-tagged values such as this one are carried as strings. The description holds no
		/// Brush object.
		/// </summary>
		private string _headerHoverBackground;
		[System.Runtime.CompilerServices.ClientName("headerHoverBackground")]
		public string HeaderHoverBackground
		{
			get
			{
				return this._headerHoverBackground;
			}
			set
			{
				this._headerHoverBackground = value;
				// MarkDirty is called on every set, with or without a change in value. Renaming
				// the property without changing this string and the metadata key would leave the
				// three out of step.
				this.MarkDirty("HeaderHoverBackground");
			}
		}
		
		private string _headerBackground;
		[System.Runtime.CompilerServices.ClientName("headerBackground")]
		public string HeaderBackground
		{
			get
			{
				return this._headerBackground;
			}
			set
			{
				this._headerBackground = value;
				this.MarkDirty("HeaderBackground");
			}
		}
		
		private string _headerTextColor;
		[System.Runtime.CompilerServices.ClientName("headerTextColor")]
		public string HeaderTextColor
		{
			get
			{
				return this._headerTextColor;
			}
			set
			{
				this._headerTextColor = value;
				this.MarkDirty("HeaderTextColor");
			}
		}
		
		/// <summary>
		/// Among the first six properties, Label is the only one tagged String in the metadata; the
		/// other five are tagged Brush.
		/// </summary>
		private string _label;
		[System.Runtime.CompilerServices.ClientName("label")]
		public string Label
		{
			get
			{
				return this._label;
			}
			set
			{
				this._label = value;
				this.MarkDirty("Label");
			}
		}
		
		private string _textColor;
		[System.Runtime.CompilerServices.ClientName("textColor")]
		public string TextColor
		{
			get
			{
				return this._textColor;
			}
			set
			{
				this._textColor = value;
				this.MarkDirty("TextColor");
			}
		}
		
		private string _headerHoverTextColor;
		[System.Runtime.CompilerServices.ClientName("headerHoverTextColor")]
		public string HeaderHoverTextColor
		{
			get
			{
				return this._headerHoverTextColor;
			}
			set
			{
				this._headerHoverTextColor = value;
				this.MarkDirty("HeaderHoverTextColor");
			}
		}
		
		/// <summary>
		/// The eight margins run Left, Top, Right, Bottom, first for the header label and then for
		/// the label. Each is a Number:double that reads 0 until set.
		/// </summary>
		private double _headerLabelLeftMargin;
		[System.Runtime.CompilerServices.ClientName("headerLabelLeftMargin")]
		public double HeaderLabelLeftMargin
		{
			get
			{
				return this._headerLabelLeftMargin;
			}
			set
			{
				this._headerLabelLeftMargin = value;
				this.MarkDirty("HeaderLabelLeftMargin");
			}
		}
		
		private double _headerLabelTopMargin;
		[System.Runtime.CompilerServices.ClientName("headerLabelTopMargin")]
		public double HeaderLabelTopMargin
		{
			get
			{
				return this._headerLabelTopMargin;
			}
			set
			{
				this._headerLabelTopMargin = value;
				this.MarkDirty("HeaderLabelTopMargin");
			}
		}
		
		private double _headerLabelRightMargin;
		[System.Runtime.CompilerServices.ClientName("headerLabelRightMargin")]
		public double HeaderLabelRightMargin
		{
			get
			{
				return this._headerLabelRightMargin;
			}
			set
			{
				this._headerLabelRightMargin = value;
				this.MarkDirty("HeaderLabelRightMargin");
			}
		}
		
		private double _headerLabelBottomMargin;
		[System.Runtime.CompilerServices.ClientName("headerLabelBottomMargin")]
		public double HeaderLabelBottomMargin
		{
			get
			{
				return this._headerLabelBottomMargin;
			}
			set
			{
				this._headerLabelBottomMargin = value;
				this.MarkDirty("HeaderLabelBottomMargin");
			}
		}
		
		private double _labelLeftMargin;
		[System.Runtime.CompilerServices.ClientName("labelLeftMargin")]
		public double LabelLeftMargin
		{
			get
			{
				return this._labelLeftMargin;
			}
			set
			{
				this._labelLeftMargin = value;
				this.MarkDirty("LabelLeftMargin");
			}
		}
		
		private double _labelTopMargin;
		[System.Runtime.CompilerServices.ClientName("labelTopMargin")]
		public double LabelTopMargin
		{
			get
			{
				return this._labelTopMargin;
			}
			set
			{
				this._labelTopMargin = value;
				this.MarkDirty("LabelTopMargin");
			}
		}
		
		private double _labelRightMargin;
		[System.Runtime.CompilerServices.ClientName("labelRightMargin")]
		public double LabelRightMargin
		{
			get
			{
				return this._labelRightMargin;
			}
			set
			{
				this._labelRightMargin = value;
				this.MarkDirty("LabelRightMargin");
			}
		}
		
		private double _labelBottomMargin;
		[System.Runtime.CompilerServices.ClientName("labelBottomMargin")]
		public double LabelBottomMargin
		{
			get
			{
				return this._labelBottomMargin;
			}
			set
			{
				this._labelBottomMargin = value;
				this.MarkDirty("LabelBottomMargin");
			}
		}
		
		/// <summary>
		/// The setter has no range check, so negative or NaN heights are stored as given.
		/// </summary>
		private double _headerHeight;
		[System.Runtime.CompilerServices.ClientName("headerHeight")]
		public double HeaderHeight
		{
			get
			{
				return this._headerHeight;
			}
			set
			{
				this._headerHeight = value;
				this.MarkDirty("HeaderHeight");
			}
		}
		
		private string _labelHorizontalAlignment;
		[System.Runtime.CompilerServices.ClientName("labelHorizontalAlignment")]
		public string LabelHorizontalAlignment
		{
			get
			{
				return this._labelHorizontalAlignment;
			}
			set
			{
				this._labelHorizontalAlignment = value;
				this.MarkDirty("LabelHorizontalAlignment");
			}
		}
		
		private string _labelVerticalAlignment;
		[System.Runtime.CompilerServices.ClientName("labelVerticalAlignment")]
		public string LabelVerticalAlignment
		{
			get
			{
				return this._labelVerticalAlignment;
			}
			set
			{
				this._labelVerticalAlignment = value;
				this.MarkDirty("LabelVerticalAlignment");
			}
		}
		
		private string _fill;
		[System.Runtime.CompilerServices.ClientName("fill")]
		public string Fill
		{
			get
			{
				return this._fill;
			}
			set
			{
				this._fill = value;
				this.MarkDirty("Fill");
			}
		}
		
		private string _outline;
		[System.Runtime.CompilerServices.ClientName("outline")]
		public string Outline
		{
			get
			{
				return this._outline;
			}
			set
			{
				this._outline = value;
				this.MarkDirty("Outline");
			}
		}
		
		private double _strokeThickness;
		[System.Runtime.CompilerServices.ClientName("strokeThickness")]
		public double StrokeThickness
		{
			get
			{
				return this._strokeThickness;
			}
			set
			{
				this._strokeThickness = value;
				this.MarkDirty("StrokeThickness");
			}
		}
		
		/// <summary>
		/// Opacity and FadeOpacity are separate Number:double keys. Like every double here, they
		/// read 0 before their first set.
		/// </summary>
		private double _opacity;
		[System.Runtime.CompilerServices.ClientName("opacity")]
		public double Opacity
		{
			get
			{
				return this._opacity;
			}
			set
			{
				this._opacity = value;
				this.MarkDirty("Opacity");
			}
		}
		
		private double _fadeOpacity;
		[System.Runtime.CompilerServices.ClientName("fadeOpacity")]
		public double FadeOpacity
		{
			get
			{
				return this._fadeOpacity;
			}
			set
			{
				this._fadeOpacity = value;
				this.MarkDirty("FadeOpacity");
			}
		}
		
		/// <summary>
		/// The only bool in the class; it reads false until set.
		/// </summary>
		private bool _highlightingHandled;
		[System.Runtime.CompilerServices.ClientName("highlightingHandled")]
		public bool HighlightingHandled
		{
			get
			{
				return this._highlightingHandled;
			}
			set
			{
				this._highlightingHandled = value;
				this.MarkDirty("HighlightingHandled");
			}
		}
		
	}
}
