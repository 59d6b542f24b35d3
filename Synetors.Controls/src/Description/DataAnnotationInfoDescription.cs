/*
 * Holds the values that describe one data annotation's label and axis badges as a plain property
 * bag. Each property stores into its backing field and then calls MarkDirty with its own name,
 * which matches a key in DataAnnotationInfoDescriptionMetadata. Most values come in X and Y axis
 * pairs: positions, labels, badge styling and nested user annotations. Alongside them sit single
 * label-style settings and placement flags. Colors are held as strings, while the metadata types
 * them as Brush.
 */
using System;
using Synetors.Controls.Charts;
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	[DontObfuscate()]
	[DontHide()]
	public class DataAnnotationInfoDescription : Description
	{
		/// <summary>
		/// Pixel, window and value coordinates are separate doubles for each axis, and the metadata
		/// types each one as Number:double.
		/// </summary>
		private double _xAxisPixel;
		private double _yAxisPixel;
		private double _xAxisWindow;
		private double _yAxisWindow;
		private double _xAxisValue;
		private double _yAxisValue;
		/// <summary>
		/// Declared double here, and the metadata also types DataIndex as Number:double, unlike the
		/// int index in DataAnnotationItemDescription.
		/// </summary>
		private double _dataIndex;
		private double _dataValueX;
		private double _dataValueY;
		private string _dataLabelX;
		private string _dataLabelY;
		private string _xAxisLabel;
		private string _yAxisLabel;
		/// <summary>
		/// Three independent flags; nothing in this class stops more than one of them from being
		/// true at the same time.
		/// </summary>
		private bool _isStartLabel;
		private bool _isEndLabel;
		private bool _isCenterLabel;
		/// <summary>
		/// Colors are stored as strings, while the metadata types these three as Brush.
		/// </summary>
		private string _textColor;
		private string _background;
		private string _borderColor;
		private double _borderRadius;
		private double _borderThickness;
		/// <summary>
		/// Each axis has its own set of badge settings, so changing one axis's badge leaves the
		/// other axis's fields untouched.
		/// </summary>
		private string _xAxisBadgeBackground;
		private string _yAxisBadgeBackground;
		private string _xAxisBadgeOutline;
		private string _yAxisBadgeOutline;
		private double _xAxisBadgeRadius;
		private double _yAxisBadgeRadius;
		private double _xAxisBadgeOutlineThickness;
		private double _yAxisBadgeOutlineThickness;
		private double _xAxisBadgeMargin;
		private double _yAxisBadgeMargin;
		private double _xAxisBadgeSize;
		private double _yAxisBadgeSize;
		private string _xAxisBadgeImagePath;
		private string _yAxisBadgeImagePath;
		private bool _isXAxisBadgeEnabled;
		private bool _isYAxisBadgeEnabled;
		/// <summary>
		/// Nested descriptions. The metadata types both as ExportedType:UserBaseAnnotation, and
		/// registering this type's metadata also registers UserBaseAnnotationDescriptionMetadata.
		/// </summary>
		private UserBaseAnnotationDescription _xAxisUserAnnotation;
		private UserBaseAnnotationDescription _yAxisUserAnnotation;
		/// <summary>
		/// Returns the same name that DataAnnotationInfoDescriptionMetadata.Register uses as its
		/// key, which ties this class to its constructor and metadata.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "DataAnnotationInfo";
			}
		}

		/// <summary>
		/// The ClientName is the camelCase form of the property name; the dirty name passed in the
		/// setter is the PascalCase name used as the metadata key.
		/// </summary>
		[ClientName("xAxisPixel")]
		public double XAxisPixel
		{
			get
			{
				return this._xAxisPixel;
			}
			set
			{
				this._xAxisPixel = value;
				// MarkDirty runs on every set with no comparison, so assigning the same value
				// again still marks the property dirty.
				this.MarkDirty("XAxisPixel");
			}
		}

		[ClientName("yAxisPixel")]
		public double YAxisPixel
		{
			get
			{
				return this._yAxisPixel;
			}
			set
			{
				this._yAxisPixel = value;
				this.MarkDirty("YAxisPixel");
			}
		}

		[ClientName("xAxisWindow")]
		public double XAxisWindow
		{
			get
			{
				return this._xAxisWindow;
			}
			set
			{
				this._xAxisWindow = value;
				this.MarkDirty("XAxisWindow");
			}
		}

		[ClientName("yAxisWindow")]
		public double YAxisWindow
		{
			get
			{
				return this._yAxisWindow;
			}
			set
			{
				this._yAxisWindow = value;
				this.MarkDirty("YAxisWindow");
			}
		}

		[ClientName("xAxisValue")]
		public double XAxisValue
		{
			get
			{
				return this._xAxisValue;
			}
			set
			{
				this._xAxisValue = value;
				this.MarkDirty("XAxisValue");
			}
		}

		[ClientName("yAxisValue")]
		public double YAxisValue
		{
			get
			{
				return this._yAxisValue;
			}
			set
			{
				this._yAxisValue = value;
				this.MarkDirty("YAxisValue");
			}
		}

		/// <summary>
		/// Takes any double, including fractions and negatives; the setter checks no range.
		/// </summary>
		[ClientName("dataIndex")]
		public double DataIndex
		{
			get
			{
				return this._dataIndex;
			}
			set
			{
				this._dataIndex = value;
				this.MarkDirty("DataIndex");
			}
		}

		[ClientName("dataValueX")]
		public double DataValueX
		{
			get
			{
				return this._dataValueX;
			}
			set
			{
				this._dataValueX = value;
				this.MarkDirty("DataValueX");
			}
		}

		[ClientName("dataValueY")]
		public double DataValueY
		{
			get
			{
				return this._dataValueY;
			}
			set
			{
				this._dataValueY = value;
				this.MarkDirty("DataValueY");
			}
		}

		/// <summary>
		/// Data labels are free strings, and null is stored as is.
		/// </summary>
		[ClientName("dataLabelX")]
		public string DataLabelX
		{
			get
			{
				return this._dataLabelX;
			}
			set
			{
				this._dataLabelX = value;
				this.MarkDirty("DataLabelX");
			}
		}

		[ClientName("dataLabelY")]
		public string DataLabelY
		{
			get
			{
				return this._dataLabelY;
			}
			set
			{
				this._dataLabelY = value;
				this.MarkDirty("DataLabelY");
			}
		}

		[ClientName("xAxisLabel")]
		public string XAxisLabel
		{
			get
			{
				return this._xAxisLabel;
			}
			set
			{
				this._xAxisLabel = value;
				this.MarkDirty("XAxisLabel");
			}
		}

		[ClientName("yAxisLabel")]
		public string YAxisLabel
		{
			get
			{
				return this._yAxisLabel;
			}
			set
			{
				this._yAxisLabel = value;
				this.MarkDirty("YAxisLabel");
			}
		}

		/// <summary>
		/// Setting one placement flag does not clear the others.
		/// </summary>
		[ClientName("isStartLabel")]
		public bool IsStartLabel
		{
			get
			{
				return this._isStartLabel;
			}
			set
			{
				this._isStartLabel = value;
				this.MarkDirty("IsStartLabel");
			}
		}

		[ClientName("isEndLabel")]
		public bool IsEndLabel
		{
			get
			{
				return this._isEndLabel;
			}
			set
			{
				this._isEndLabel = value;
				this.MarkDirty("IsEndLabel");
			}
		}

		[ClientName("isCenterLabel")]
		public bool IsCenterLabel
		{
			get
			{
				return this._isCenterLabel;
			}
			set
			{
				this._isCenterLabel = value;
				this.MarkDirty("IsCenterLabel");
			}
		}

		/// <summary>
		/// The string is stored unparsed; the setter does no color validation.
		/// </summary>
		[ClientName("textColor")]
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

		[ClientName("background")]
		public string Background
		{
			get
			{
				return this._background;
			}
			set
			{
				this._background = value;
				this.MarkDirty("Background");
			}
		}

		[ClientName("borderColor")]
		public string BorderColor
		{
			get
			{
				return this._borderColor;
			}
			set
			{
				this._borderColor = value;
				this.MarkDirty("BorderColor");
			}
		}

		/// <summary>
		/// Radius and thickness take any double; the setter does not reject negative values.
		/// </summary>
		[ClientName("borderRadius")]
		public double BorderRadius
		{
			get
			{
				return this._borderRadius;
			}
			set
			{
				this._borderRadius = value;
				this.MarkDirty("BorderRadius");
			}
		}

		[ClientName("borderThickness")]
		public double BorderThickness
		{
			get
			{
				return this._borderThickness;
			}
			set
			{
				this._borderThickness = value;
				this.MarkDirty("BorderThickness");
			}
		}

		/// <summary>
		/// Badge background and outline are strings like the other colors, one per axis.
		/// </summary>
		[ClientName("xAxisBadgeBackground")]
		public string XAxisBadgeBackground
		{
			get
			{
				return this._xAxisBadgeBackground;
			}
			set
			{
				this._xAxisBadgeBackground = value;
				this.MarkDirty("XAxisBadgeBackground");
			}
		}

		[ClientName("yAxisBadgeBackground")]
		public string YAxisBadgeBackground
		{
			get
			{
				return this._yAxisBadgeBackground;
			}
			set
			{
				this._yAxisBadgeBackground = value;
				this.MarkDirty("YAxisBadgeBackground");
			}
		}

		[ClientName("xAxisBadgeOutline")]
		public string XAxisBadgeOutline
		{
			get
			{
				return this._xAxisBadgeOutline;
			}
			set
			{
				this._xAxisBadgeOutline = value;
				this.MarkDirty("XAxisBadgeOutline");
			}
		}

		[ClientName("yAxisBadgeOutline")]
		public string YAxisBadgeOutline
		{
			get
			{
				return this._yAxisBadgeOutline;
			}
			set
			{
				this._yAxisBadgeOutline = value;
				this.MarkDirty("YAxisBadgeOutline");
			}
		}

		/// <summary>
		/// The per-axis key here is XAxisBadgeRadius, whereas the axis-layer metadata uses
		/// AnnotationBadgeCornerRadius, so the names do not line up one to one.
		/// </summary>
		[ClientName("xAxisBadgeRadius")]
		public double XAxisBadgeRadius
		{
			get
			{
				return this._xAxisBadgeRadius;
			}
			set
			{
				this._xAxisBadgeRadius = value;
				this.MarkDirty("XAxisBadgeRadius");
			}
		}

		[ClientName("yAxisBadgeRadius")]
		public double YAxisBadgeRadius
		{
			get
			{
				return this._yAxisBadgeRadius;
			}
			set
			{
				this._yAxisBadgeRadius = value;
				this.MarkDirty("YAxisBadgeRadius");
			}
		}

		[ClientName("xAxisBadgeOutlineThickness")]
		public double XAxisBadgeOutlineThickness
		{
			get
			{
				return this._xAxisBadgeOutlineThickness;
			}
			set
			{
				this._xAxisBadgeOutlineThickness = value;
				this.MarkDirty("XAxisBadgeOutlineThickness");
			}
		}

		[ClientName("yAxisBadgeOutlineThickness")]
		public double YAxisBadgeOutlineThickness
		{
			get
			{
				return this._yAxisBadgeOutlineThickness;
			}
			set
			{
				this._yAxisBadgeOutlineThickness = value;
				this.MarkDirty("YAxisBadgeOutlineThickness");
			}
		}

		[ClientName("xAxisBadgeMargin")]
		public double XAxisBadgeMargin
		{
			get
			{
				return this._xAxisBadgeMargin;
			}
			set
			{
				this._xAxisBadgeMargin = value;
				this.MarkDirty("XAxisBadgeMargin");
			}
		}

		[ClientName("yAxisBadgeMargin")]
		public double YAxisBadgeMargin
		{
			get
			{
				return this._yAxisBadgeMargin;
			}
			set
			{
				this._yAxisBadgeMargin = value;
				this.MarkDirty("YAxisBadgeMargin");
			}
		}

		[ClientName("xAxisBadgeSize")]
		public double XAxisBadgeSize
		{
			get
			{
				return this._xAxisBadgeSize;
			}
			set
			{
				this._xAxisBadgeSize = value;
				this.MarkDirty("XAxisBadgeSize");
			}
		}

		[ClientName("yAxisBadgeSize")]
		public double YAxisBadgeSize
		{
			get
			{
				return this._yAxisBadgeSize;
			}
			set
			{
				this._yAxisBadgeSize = value;
				this.MarkDirty("YAxisBadgeSize");
			}
		}

		/// <summary>
		/// Image path strings are stored without any check that they resolve to anything.
		/// </summary>
		[ClientName("xAxisBadgeImagePath")]
		public string XAxisBadgeImagePath
		{
			get
			{
				return this._xAxisBadgeImagePath;
			}
			set
			{
				this._xAxisBadgeImagePath = value;
				this.MarkDirty("XAxisBadgeImagePath");
			}
		}

		[ClientName("yAxisBadgeImagePath")]
		public string YAxisBadgeImagePath
		{
			get
			{
				return this._yAxisBadgeImagePath;
			}
			set
			{
				this._yAxisBadgeImagePath = value;
				this.MarkDirty("YAxisBadgeImagePath");
			}
		}

		/// <summary>
		/// Each axis has its own enable flag; the other badge fields keep their values whether or
		/// not it is set.
		/// </summary>
		[ClientName("isXAxisBadgeEnabled")]
		public bool IsXAxisBadgeEnabled
		{
			get
			{
				return this._isXAxisBadgeEnabled;
			}
			set
			{
				this._isXAxisBadgeEnabled = value;
				this.MarkDirty("IsXAxisBadgeEnabled");
			}
		}

		[ClientName("isYAxisBadgeEnabled")]
		public bool IsYAxisBadgeEnabled
		{
			get
			{
				return this._isYAxisBadgeEnabled;
			}
			set
			{
				this._isYAxisBadgeEnabled = value;
				this.MarkDirty("IsYAxisBadgeEnabled");
			}
		}

		/// <summary>
		/// Replacing the nested annotation marks only XAxisUserAnnotation dirty; this setter does
		/// not report changes made inside the nested description.
		/// </summary>
		[ClientName("xAxisUserAnnotation")]
		public UserBaseAnnotationDescription XAxisUserAnnotation
		{
			get
			{
				return this._xAxisUserAnnotation;
			}
			set
			{
				this._xAxisUserAnnotation = value;
				this.MarkDirty("XAxisUserAnnotation");
			}
		}

		/// <summary>
		/// Follows the same rules as the X-axis annotation; nothing here stops both properties from
		/// holding the same instance.
		/// </summary>
		[ClientName("yAxisUserAnnotation")]
		public UserBaseAnnotationDescription YAxisUserAnnotation
		{
			get
			{
				return this._yAxisUserAnnotation;
			}
			set
			{
				this._yAxisUserAnnotation = value;
				this.MarkDirty("YAxisUserAnnotation");
			}
		}
	}
}
