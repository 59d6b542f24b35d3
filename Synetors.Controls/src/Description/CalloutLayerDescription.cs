/*
 * Describes a callout layer as a set of settings and records how each property is typed for a
 * TypeDescriptionContext. CalloutLayerDescription keeps each setting in a private field. Every
 * setter writes its field and then calls the inherited MarkDirty with the property's own name, and
 * the Type getter reports "CalloutLayer". CalloutLayerDescriptionMetadata keeps one static
 * dictionary that maps property names to type-descriptor strings, filled first with the base
 * annotation-layer entries and then with this layer's. Register must run before a context can
 * build the layer: it registers the base layer, makes sure the dictionary exists, then registers a
 * constructor and the dictionary under the same "CalloutLayer" key.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Charts;
using Synetors.Framework.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// [Undocumented]
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class CalloutLayerDescription:
		AnnotationLayerDescription
	{



		/// <summary>
		/// Each field backs exactly one public property below. The constructor sets none of them,
		/// so until a setter runs they hold the CLR defaults: false for bools, 0 for numbers, and
		/// null for strings and arrays.
		/// </summary>
		private bool _calloutExpandsAxisBufferEnabled;
		 
		private bool _calloutExpandsAxisBufferOnlyWhenVisible;
		 
		private bool _calloutExpandsAxisBufferOnInitialVisibility;
		 
		private bool _calloutSuspendedWhenShiftingToVisible;
		 
		/// <summary>
		/// The four axis-buffer size limits are stored independently. Nothing in this class keeps a
		/// minimum at or below its maximum, so MinHeight 50 with MaxHeight 20 is kept exactly as
		/// given.
		/// </summary>
		private double _calloutExpandsAxisBufferMinHeight;
		 
		private double _calloutExpandsAxisBufferMaxHeight;
		 
		private double _calloutExpandsAxisBufferMinWidth;
		 
		private double _calloutExpandsAxisBufferMaxWidth;
		 
		/// <summary>
		/// Member-path fields hold names as plain strings; nothing in this class resolves them or
		/// checks them against any data.
		/// </summary>
		private string _labelMemberPath;
		 
		private string _xMemberPath;
		 
		private string _yMemberPath;
		 
		private string _keyMemberPath;
		 
		private bool _isCalloutOffsettingEnabled;
		 
		private string _labelFormat;
		 
		/// <summary>
		/// Held by reference: the setter stores the caller's array as is. Later edits to its
		/// elements pass through no setter and lead to no MarkDirty call; only assigning an array
		/// through the property does.
		/// </summary>
		private FormatSpecifierDescription[] _labelFormatSpecifiers;
		 
		private string _contentMemberPath;
		 
		/// <summary>
		/// TargetSeriesName and TargetSeriesRef are separate strings, and neither setter reads or
		/// clears the other.
		/// </summary>
		private string _targetSeriesName;
		 
		private string _targetSeriesRef;
		 
		private string _collisionChannel;
		 
		/// <summary>
		/// Position names kept as strings. The metadata lists eight accepted names, but the setter
		/// stores whatever array it receives, including null or one with duplicates.
		/// </summary>
		private string[] _allowedPositions;
		 
		/// <summary>
		/// IsAutoCalloutBehaviorEnabled, the two Use...ForAutoCalloutLabels flags and
		/// AutoCalloutLabelPrecision are independent fields; setting one leaves the others
		/// unchanged.
		/// </summary>
		private bool _isAutoCalloutBehaviorEnabled;
		 
		private bool _useInterpolatedValueForAutoCalloutLabels;
		 
		private bool _useSeriesColorForOutline;
		 
		private bool _useAutoContrastingLabelColors;
		 
		private bool _useItemColorForFill;
		 
		private bool _useItemColorForOutline;
		 
		private bool _useValueForAutoCalloutLabels;
		 
		private string _highlightedValueLabelMode;
		 
		private string _autoCalloutVisibilityMode;
		 
		private double _calloutCornerRadius;
		 
		private bool _calloutBadgeVisible;
		 
		private double _calloutBadgeWidth;
		 
		private double _calloutBadgeHeight;
		 
		private double _calloutBadgeThickness;
		 
		/// <summary>
		/// Colour and brush settings are strings here, while FillMetadata types them as Brush. No
		/// conversion of the text happens in this class.
		/// </summary>
		private string _calloutBadgeOutline;
		 
		private string _calloutBadgeBackground;
		 
		private bool _calloutBadgeMatchSeries;
		 
		private double _calloutBadgeGap;
		 
		private double _calloutBadgeCorner;
		 
		private string _calloutBadgeImageMemberPath;
		 
		/// <summary>
		/// The two custom-style flags are plain bools with no link in this class to the handler
		/// reference fields below; each is stored and marked dirty on its own.
		/// </summary>
		private bool _isCustomCalloutStyleEnabled;
		 
		private bool _isCustomCalloutRenderStyleEnabled;
		 
		/// <summary>
		/// The precision settings are ints, and the metadata types them as Number:int, unlike the
		/// other numeric settings, which are Number:double.
		/// </summary>
		private int _autoCalloutLabelPrecision;
		 
		private string _calloutTextColor;
		 
		private string _calloutLightTextColor;
		 
		private string _calloutDarkTextColor;
		 
		private string _calloutBackground;
		 
		private bool _shouldTruncateOnBoundaryCollisions;
		 
		private int _calloutInterpolatedValuePrecision;
		 
		private string _calloutOutline;
		 
		private string _calloutLeaderBrush;
		 
		private double _calloutPaddingLeft;
		 
		private double _calloutPaddingTop;
		 
		private double _calloutPaddingRight;
		 
		private double _calloutPaddingBottom;
		 
		private string _calloutCollisionMode;
		 
		private double _calloutPositionPadding;
		 
		private double _calloutStrokeThickness;
		 
		private string _textStyle;
		 
		/// <summary>
		/// The five handler fields lack the Ref suffix that their properties and MarkDirty names
		/// carry, so a search for a name such as CalloutStyleUpdatingRef finds the property but not
		/// its field.
		/// </summary>
		private string _calloutStyleUpdating;
		 
		private string _calloutRenderStyleUpdating;
		 
		private string _calloutContentUpdating;
		 
		private string _calloutLabelUpdating;
		 
		private string _calloutSeriesSelecting;

		/// <summary>
		/// [Undocumented]
		/// </summary>
		public override string Type
		{
			get
			{
				// This text equals the key Register uses for both the constructor and the
				// metadata. Changing one without the others separates the layer's type name from
				// its registration.
				return "CalloutLayer";
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		public CalloutLayerDescription()
		{
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutExpandsAxisBufferEnabled")]
		public bool CalloutExpandsAxisBufferEnabled
		{
			get
			{
				return _calloutExpandsAxisBufferEnabled;
			}

			set
			{
				// Assignment comes before MarkDirty, so the new value is already readable when
				// MarkDirty runs. There is no equality check: writing the current value again
				// still calls MarkDirty.
				_calloutExpandsAxisBufferEnabled = value;
				// The string passed is the C# property name, not the lower-camel name from
				// ClientNameAttribute, and it matches this property's key in FillMetadata.
				// Renaming the property means updating the property, this string and that key
				// together.
				MarkDirty("CalloutExpandsAxisBufferEnabled");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutExpandsAxisBufferOnlyWhenVisible")]
		public bool CalloutExpandsAxisBufferOnlyWhenVisible
		{
			get
			{
				return _calloutExpandsAxisBufferOnlyWhenVisible;
			}

			set
			{
				_calloutExpandsAxisBufferOnlyWhenVisible = value;
				MarkDirty("CalloutExpandsAxisBufferOnlyWhenVisible");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutExpandsAxisBufferOnInitialVisibility")]
		public bool CalloutExpandsAxisBufferOnInitialVisibility
		{
			get
			{
				return _calloutExpandsAxisBufferOnInitialVisibility;
			}

			set
			{
				_calloutExpandsAxisBufferOnInitialVisibility = value;
				MarkDirty("CalloutExpandsAxisBufferOnInitialVisibility");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutSuspendedWhenShiftingToVisible")]
		public bool CalloutSuspendedWhenShiftingToVisible
		{
			get
			{
				return _calloutSuspendedWhenShiftingToVisible;
			}

			set
			{
				_calloutSuspendedWhenShiftingToVisible = value;
				MarkDirty("CalloutSuspendedWhenShiftingToVisible");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutExpandsAxisBufferMinHeight")]
		public double CalloutExpandsAxisBufferMinHeight
		{
			get
			{
				return _calloutExpandsAxisBufferMinHeight;
			}

			set
			{
				// Any double is accepted, including negative, infinite or NaN values; no range
				// check runs before the value is stored.
				_calloutExpandsAxisBufferMinHeight = value;
				MarkDirty("CalloutExpandsAxisBufferMinHeight");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutExpandsAxisBufferMaxHeight")]
		public double CalloutExpandsAxisBufferMaxHeight
		{
			get
			{
				return _calloutExpandsAxisBufferMaxHeight;
			}

			set
			{
				_calloutExpandsAxisBufferMaxHeight = value;
				MarkDirty("CalloutExpandsAxisBufferMaxHeight");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutExpandsAxisBufferMinWidth")]
		public double CalloutExpandsAxisBufferMinWidth
		{
			get
			{
				return _calloutExpandsAxisBufferMinWidth;
			}

			set
			{
				_calloutExpandsAxisBufferMinWidth = value;
				MarkDirty("CalloutExpandsAxisBufferMinWidth");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutExpandsAxisBufferMaxWidth")]
		public double CalloutExpandsAxisBufferMaxWidth
		{
			get
			{
				return _calloutExpandsAxisBufferMaxWidth;
			}

			set
			{
				_calloutExpandsAxisBufferMaxWidth = value;
				MarkDirty("CalloutExpandsAxisBufferMaxWidth");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("labelMemberPath")]
		public string LabelMemberPath
		{
			get
			{
				return _labelMemberPath;
			}

			set
			{
				// Null and empty strings are stored and marked dirty like any other value.
				_labelMemberPath = value;
				MarkDirty("LabelMemberPath");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("xMemberPath")]
		public string XMemberPath
		{
			get
			{
				return _xMemberPath;
			}

			set
			{
				_xMemberPath = value;
				MarkDirty("XMemberPath");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("yMemberPath")]
		public string YMemberPath
		{
			get
			{
				return _yMemberPath;
			}

			set
			{
				_yMemberPath = value;
				MarkDirty("YMemberPath");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("keyMemberPath")]
		public string KeyMemberPath
		{
			get
			{
				return _keyMemberPath;
			}

			set
			{
				_keyMemberPath = value;
				MarkDirty("KeyMemberPath");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isCalloutOffsettingEnabled")]
		public bool IsCalloutOffsettingEnabled
		{
			get
			{
				return _isCalloutOffsettingEnabled;
			}

			set
			{
				_isCalloutOffsettingEnabled = value;
				MarkDirty("IsCalloutOffsettingEnabled");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("labelFormat")]
		public string LabelFormat
		{
			get
			{
				return _labelFormat;
			}

			set
			{
				// LabelFormat is a single string, separate from LabelFormatSpecifiers; neither
				// setter touches the other's field.
				_labelFormat = value;
				MarkDirty("LabelFormat");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("labelFormatSpecifiers")]
		public FormatSpecifierDescription[] LabelFormatSpecifiers
		{
			get
			{
				return _labelFormatSpecifiers;
			}

			set
			{
				// Because no comparison is made, assigning the same array instance again still
				// calls MarkDirty.
				_labelFormatSpecifiers = value;
				MarkDirty("LabelFormatSpecifiers");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("contentMemberPath")]
		public string ContentMemberPath
		{
			get
			{
				return _contentMemberPath;
			}

			set
			{
				_contentMemberPath = value;
				MarkDirty("ContentMemberPath");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("targetSeriesName")]
		public string TargetSeriesName
		{
			get
			{
				return _targetSeriesName;
			}

			set
			{
				_targetSeriesName = value;
				MarkDirty("TargetSeriesName");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("targetSeriesRef")]
		public string TargetSeriesRef
		{
			get
			{
				return _targetSeriesRef;
			}

			set
			{
				// The value is stored as text here, although FillMetadata describes this property
				// as a DataRef of object.
				_targetSeriesRef = value;
				MarkDirty("TargetSeriesRef");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("collisionChannel")]
		public string CollisionChannel
		{
			get
			{
				return _collisionChannel;
			}

			set
			{
				_collisionChannel = value;
				MarkDirty("CollisionChannel");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("allowedPositions")]
		public string[] AllowedPositions
		{
			get
			{
				return _allowedPositions;
			}

			set
			{
				// The array is neither copied nor checked against the eight position names in the
				// metadata.
				_allowedPositions = value;
				MarkDirty("AllowedPositions");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isAutoCalloutBehaviorEnabled")]
		public bool IsAutoCalloutBehaviorEnabled
		{
			get
			{
				return _isAutoCalloutBehaviorEnabled;
			}

			set
			{
				_isAutoCalloutBehaviorEnabled = value;
				MarkDirty("IsAutoCalloutBehaviorEnabled");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("useInterpolatedValueForAutoCalloutLabels")]
		public bool UseInterpolatedValueForAutoCalloutLabels
		{
			get
			{
				return _useInterpolatedValueForAutoCalloutLabels;
			}

			set
			{
				_useInterpolatedValueForAutoCalloutLabels = value;
				MarkDirty("UseInterpolatedValueForAutoCalloutLabels");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("useSeriesColorForOutline")]
		public bool UseSeriesColorForOutline
		{
			get
			{
				return _useSeriesColorForOutline;
			}

			set
			{
				_useSeriesColorForOutline = value;
				MarkDirty("UseSeriesColorForOutline");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("useAutoContrastingLabelColors")]
		public bool UseAutoContrastingLabelColors
		{
			get
			{
				return _useAutoContrastingLabelColors;
			}

			set
			{
				_useAutoContrastingLabelColors = value;
				MarkDirty("UseAutoContrastingLabelColors");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("useItemColorForFill")]
		public bool UseItemColorForFill
		{
			get
			{
				return _useItemColorForFill;
			}

			set
			{
				_useItemColorForFill = value;
				MarkDirty("UseItemColorForFill");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("useItemColorForOutline")]
		public bool UseItemColorForOutline
		{
			get
			{
				return _useItemColorForOutline;
			}

			set
			{
				_useItemColorForOutline = value;
				MarkDirty("UseItemColorForOutline");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("useValueForAutoCalloutLabels")]
		public bool UseValueForAutoCalloutLabels
		{
			get
			{
				return _useValueForAutoCalloutLabels;
			}

			set
			{
				_useValueForAutoCalloutLabels = value;
				MarkDirty("UseValueForAutoCalloutLabels");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedValueLabelMode")]
		public string HighlightedValueLabelMode
		{
			get
			{
				return _highlightedValueLabelMode;
			}

			set
			{
				// No check ties the text to the four names in HighlightedValueLabelMode@names, so
				// an unknown name is stored unchanged.
				_highlightedValueLabelMode = value;
				MarkDirty("HighlightedValueLabelMode");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("autoCalloutVisibilityMode")]
		public string AutoCalloutVisibilityMode
		{
			get
			{
				return _autoCalloutVisibilityMode;
			}

			set
			{
				_autoCalloutVisibilityMode = value;
				MarkDirty("AutoCalloutVisibilityMode");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutCornerRadius")]
		public double CalloutCornerRadius
		{
			get
			{
				return _calloutCornerRadius;
			}

			set
			{
				_calloutCornerRadius = value;
				MarkDirty("CalloutCornerRadius");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeVisible")]
		public bool CalloutBadgeVisible
		{
			get
			{
				return _calloutBadgeVisible;
			}

			set
			{
				_calloutBadgeVisible = value;
				MarkDirty("CalloutBadgeVisible");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeWidth")]
		public double CalloutBadgeWidth
		{
			get
			{
				return _calloutBadgeWidth;
			}

			set
			{
				// Badge width, height, thickness, gap and corner are independent doubles with no
				// minimum; a zero or negative width is stored as given.
				_calloutBadgeWidth = value;
				MarkDirty("CalloutBadgeWidth");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeHeight")]
		public double CalloutBadgeHeight
		{
			get
			{
				return _calloutBadgeHeight;
			}

			set
			{
				_calloutBadgeHeight = value;
				MarkDirty("CalloutBadgeHeight");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeThickness")]
		public double CalloutBadgeThickness
		{
			get
			{
				return _calloutBadgeThickness;
			}

			set
			{
				_calloutBadgeThickness = value;
				MarkDirty("CalloutBadgeThickness");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeOutline")]
		public string CalloutBadgeOutline
		{
			get
			{
				return _calloutBadgeOutline;
			}

			set
			{
				_calloutBadgeOutline = value;
				MarkDirty("CalloutBadgeOutline");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeBackground")]
		public string CalloutBadgeBackground
		{
			get
			{
				return _calloutBadgeBackground;
			}

			set
			{
				_calloutBadgeBackground = value;
				MarkDirty("CalloutBadgeBackground");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeMatchSeries")]
		public bool CalloutBadgeMatchSeries
		{
			get
			{
				return _calloutBadgeMatchSeries;
			}

			set
			{
				_calloutBadgeMatchSeries = value;
				MarkDirty("CalloutBadgeMatchSeries");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeGap")]
		public double CalloutBadgeGap
		{
			get
			{
				return _calloutBadgeGap;
			}

			set
			{
				_calloutBadgeGap = value;
				MarkDirty("CalloutBadgeGap");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeCorner")]
		public double CalloutBadgeCorner
		{
			get
			{
				return _calloutBadgeCorner;
			}

			set
			{
				_calloutBadgeCorner = value;
				MarkDirty("CalloutBadgeCorner");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBadgeImageMemberPath")]
		public string CalloutBadgeImageMemberPath
		{
			get
			{
				return _calloutBadgeImageMemberPath;
			}

			set
			{
				_calloutBadgeImageMemberPath = value;
				MarkDirty("CalloutBadgeImageMemberPath");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isCustomCalloutStyleEnabled")]
		public bool IsCustomCalloutStyleEnabled
		{
			get
			{
				return _isCustomCalloutStyleEnabled;
			}

			set
			{
				_isCustomCalloutStyleEnabled = value;
				MarkDirty("IsCustomCalloutStyleEnabled");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isCustomCalloutRenderStyleEnabled")]
		public bool IsCustomCalloutRenderStyleEnabled
		{
			get
			{
				return _isCustomCalloutRenderStyleEnabled;
			}

			set
			{
				_isCustomCalloutRenderStyleEnabled = value;
				MarkDirty("IsCustomCalloutRenderStyleEnabled");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("autoCalloutLabelPrecision")]
		public int AutoCalloutLabelPrecision
		{
			get
			{
				return _autoCalloutLabelPrecision;
			}

			set
			{
				// Any int is kept, including negatives, because the setter does no clamping.
				_autoCalloutLabelPrecision = value;
				MarkDirty("AutoCalloutLabelPrecision");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutTextColor")]
		public string CalloutTextColor
		{
			get
			{
				return _calloutTextColor;
			}

			set
			{
				_calloutTextColor = value;
				MarkDirty("CalloutTextColor");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutLightTextColor")]
		public string CalloutLightTextColor
		{
			get
			{
				return _calloutLightTextColor;
			}

			set
			{
				_calloutLightTextColor = value;
				MarkDirty("CalloutLightTextColor");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutDarkTextColor")]
		public string CalloutDarkTextColor
		{
			get
			{
				return _calloutDarkTextColor;
			}

			set
			{
				_calloutDarkTextColor = value;
				MarkDirty("CalloutDarkTextColor");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutBackground")]
		public string CalloutBackground
		{
			get
			{
				return _calloutBackground;
			}

			set
			{
				// Stored as the caller's text. FillMetadata types it as Brush, and this class does
				// no parsing.
				_calloutBackground = value;
				MarkDirty("CalloutBackground");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shouldTruncateOnBoundaryCollisions")]
		public bool ShouldTruncateOnBoundaryCollisions
		{
			get
			{
				return _shouldTruncateOnBoundaryCollisions;
			}

			set
			{
				_shouldTruncateOnBoundaryCollisions = value;
				MarkDirty("ShouldTruncateOnBoundaryCollisions");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutInterpolatedValuePrecision")]
		public int CalloutInterpolatedValuePrecision
		{
			get
			{
				return _calloutInterpolatedValuePrecision;
			}

			set
			{
				_calloutInterpolatedValuePrecision = value;
				MarkDirty("CalloutInterpolatedValuePrecision");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutOutline")]
		public string CalloutOutline
		{
			get
			{
				return _calloutOutline;
			}

			set
			{
				_calloutOutline = value;
				MarkDirty("CalloutOutline");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutLeaderBrush")]
		public string CalloutLeaderBrush
		{
			get
			{
				return _calloutLeaderBrush;
			}

			set
			{
				_calloutLeaderBrush = value;
				MarkDirty("CalloutLeaderBrush");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutPaddingLeft")]
		public double CalloutPaddingLeft
		{
			get
			{
				return _calloutPaddingLeft;
			}

			set
			{
				// The four padding sides are separate properties, each marked dirty on its own, so
				// setting all four produces four MarkDirty calls.
				_calloutPaddingLeft = value;
				MarkDirty("CalloutPaddingLeft");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutPaddingTop")]
		public double CalloutPaddingTop
		{
			get
			{
				return _calloutPaddingTop;
			}

			set
			{
				_calloutPaddingTop = value;
				MarkDirty("CalloutPaddingTop");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutPaddingRight")]
		public double CalloutPaddingRight
		{
			get
			{
				return _calloutPaddingRight;
			}

			set
			{
				_calloutPaddingRight = value;
				MarkDirty("CalloutPaddingRight");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutPaddingBottom")]
		public double CalloutPaddingBottom
		{
			get
			{
				return _calloutPaddingBottom;
			}

			set
			{
				_calloutPaddingBottom = value;
				MarkDirty("CalloutPaddingBottom");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutCollisionMode")]
		public string CalloutCollisionMode
		{
			get
			{
				return _calloutCollisionMode;
			}

			set
			{
				// Stored unchecked; the metadata lists eight accepted names for this mode.
				_calloutCollisionMode = value;
				MarkDirty("CalloutCollisionMode");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutPositionPadding")]
		public double CalloutPositionPadding
		{
			get
			{
				return _calloutPositionPadding;
			}

			set
			{
				_calloutPositionPadding = value;
				MarkDirty("CalloutPositionPadding");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutStrokeThickness")]
		public double CalloutStrokeThickness
		{
			get
			{
				return _calloutStrokeThickness;
			}

			set
			{
				_calloutStrokeThickness = value;
				MarkDirty("CalloutStrokeThickness");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("textStyle")]
		public string TextStyle
		{
			get
			{
				return _textStyle;
			}

			set
			{
				// TextStyle is a plain string both here and in its metadata entry.
				_textStyle = value;
				MarkDirty("TextStyle");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutStyleUpdatingRef")]
		public string CalloutStyleUpdatingRef
		{
			get
			{
				return _calloutStyleUpdating;
			}

			set
			{
				// The field name lacks the Ref suffix, but MarkDirty receives the property name
				// with it, which matches the CalloutStyleUpdatingRef key in FillMetadata.
				_calloutStyleUpdating = value;
				MarkDirty("CalloutStyleUpdatingRef");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutRenderStyleUpdatingRef")]
		public string CalloutRenderStyleUpdatingRef
		{
			get
			{
				return _calloutRenderStyleUpdating;
			}

			set
			{
				_calloutRenderStyleUpdating = value;
				MarkDirty("CalloutRenderStyleUpdatingRef");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutContentUpdatingRef")]
		public string CalloutContentUpdatingRef
		{
			get
			{
				return _calloutContentUpdating;
			}

			set
			{
				_calloutContentUpdating = value;
				MarkDirty("CalloutContentUpdatingRef");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutLabelUpdatingRef")]
		public string CalloutLabelUpdatingRef
		{
			get
			{
				return _calloutLabelUpdating;
			}

			set
			{
				_calloutLabelUpdating = value;
				MarkDirty("CalloutLabelUpdatingRef");
			}
		}

		/// <summary>
		/// [Undocumented]
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutSeriesSelectingRef")]
		public string CalloutSeriesSelectingRef
		{
			get
			{
				return _calloutSeriesSelecting;
			}

			set
			{
				// This is the last of the five handler references. EnsureMetadata registers the
				// matching CalloutSeriesSelectingEventArgs metadata together with the other four.
				_calloutSeriesSelecting = value;
				MarkDirty("CalloutSeriesSelectingRef");
			}
		}
	}

	/// <summary>
	/// [Undocumented]
	/// </summary>
	public class CalloutLayerDescriptionMetadata
	{
		/// <summary>
		/// Static, so one dictionary is shared by every context. It is built on the first
		/// EnsureMetadata call and reused afterwards, and this same instance is passed to
		/// HasMetadata, MarkSeen and context.Register.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Builds the dictionary once, then registers the five callout event-args metadata types
		/// unless the context already reports having this dictionary. Trace: the first call with
		/// context A finds _metadata null, builds and fills it, and then marks it and registers the
		/// five if A has not seen it. A later call with context B skips the build and goes straight
		/// to the HasMetadata check for B.
		/// </summary>
		private static void EnsureMetadata( TypeDescriptionContext context)
		{
			// Null only before the first call. After that, FillMetadata never runs again for the
			// lifetime of the static field.
			if ( _metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Returns before MarkSeen and the event-args registrations whenever the context
			// reports this dictionary, so those steps are skipped for it.
			if ( context.HasMetadata(_metadata) )
				return;

			// MarkSeen runs before the five Register calls, so the context already records this
			// dictionary while those calls run.
			context.MarkSeen(_metadata);
			// One Register call for each handler reference property, each for the event-args type
			// named in that property's @args entry.
			CalloutStyleUpdatingEventArgsDescriptionMetadata.Register(context);
			CalloutRenderStyleUpdatingEventArgsDescriptionMetadata.Register(context);
			CalloutContentUpdatingEventArgsDescriptionMetadata.Register(context);
			CalloutLabelUpdatingEventArgsDescriptionMetadata.Register(context);
			CalloutSeriesSelectingEventArgsDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Values follow a few shapes: Boolean, String, Brush, Number:double or Number:int for
		/// simple settings; ExportedType or Collection for named choices; and EventRef for
		/// handlers. A key with an @ suffix carries extra data for the key before the @. The
		/// dictionary indexer overwrites, so for any key written both by the base and here, the
		/// value set here is the one kept.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata) 
		{
			// This call must stay first. Moving it after the assignments below would let base
			// values overwrite this layer's entries for any shared key.
			AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
			metadata["CalloutExpandsAxisBufferEnabled"] = "Boolean";
			metadata["CalloutExpandsAxisBufferOnlyWhenVisible"] = "Boolean";
			metadata["CalloutExpandsAxisBufferOnInitialVisibility"] = "Boolean";
			metadata["CalloutSuspendedWhenShiftingToVisible"] = "Boolean";
			// Sizes and other measures use Number:double; the two precision settings further down
			// use Number:int, matching their int properties.
			metadata["CalloutExpandsAxisBufferMinHeight"] = "Number:double";
			metadata["CalloutExpandsAxisBufferMaxHeight"] = "Number:double";
			metadata["CalloutExpandsAxisBufferMinWidth"] = "Number:double";
			metadata["CalloutExpandsAxisBufferMaxWidth"] = "Number:double";
			metadata["LabelMemberPath"] = "String";
			
			metadata["XMemberPath"] = "String";
			
			metadata["YMemberPath"] = "String";
			
			metadata["KeyMemberPath"] = "String";
			
			metadata["IsCalloutOffsettingEnabled"] = "Boolean";
			metadata["LabelFormat"] = "String";
			
			// Besides the FormatSpecifier collection and item types, the parenthesised prefix
			// names a transform for each of three short tags. The next line adds an @mustSetInCode
			// entry holding a semicolon-separated list for this key.
			metadata["LabelFormatSpecifiers"] = "(w:LabelFormatSpecifiers/ObjectArrayTransform,xam:LabelFormatSpecifiers/ObjectArrayTransform,wf:LabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["LabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			
			metadata["ContentMemberPath"] = "String";
			
			metadata["TargetSeriesName"] = "String";
			
			// Unlike the plain String entry for TargetSeriesName, this key is typed as a DataRef
			// of object, with a parenthesised prefix that names TargetSeries for two tags.
			metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
			
			metadata["CollisionChannel"] = "String";
			
			// The collection holds strings, and the @names entry gives the eight allowed position
			// names as a semicolon-separated list.
			metadata["AllowedPositions"] = "Collection:string:CalloutPlacementPositionsCollection:CalloutPlacementPositions";
			metadata["AllowedPositions@names"] = "Top;Left;Right;Bottom;TopLeft;TopRight;BottomLeft;BottomRight";
			
			metadata["IsAutoCalloutBehaviorEnabled"] = "Boolean";
			metadata["UseInterpolatedValueForAutoCalloutLabels"] = "Boolean";
			metadata["UseSeriesColorForOutline"] = "Boolean";
			metadata["UseAutoContrastingLabelColors"] = "Boolean";
			metadata["UseItemColorForFill"] = "Boolean";
			metadata["UseItemColorForOutline"] = "Boolean";
			metadata["UseValueForAutoCalloutLabels"] = "Boolean";
			
			// ExportedType entries pair with an @names list: four names here, three for
			// AutoCalloutVisibilityMode and eight for CalloutCollisionMode below.
			metadata["HighlightedValueLabelMode"] = "ExportedType:string:HighlightedValueLabelMode";
			metadata["HighlightedValueLabelMode@names"] = "Auto;PreferOriginal;PreferHighlighted;LabelBoth";
			
			metadata["AutoCalloutVisibilityMode"] = "ExportedType:string:AutoCalloutVisibilityMode";
			metadata["AutoCalloutVisibilityMode@names"] = "Auto;Normal;DedicatedLanes";
			
			metadata["CalloutCornerRadius"] = "Number:double";
			metadata["CalloutBadgeVisible"] = "Boolean";
			metadata["CalloutBadgeWidth"] = "Number:double";
			metadata["CalloutBadgeHeight"] = "Number:double";
			metadata["CalloutBadgeThickness"] = "Number:double";
			
			// This is the first of eight Brush-typed keys in this method; each belongs to a
			// property that the description stores as a string.
			metadata["CalloutBadgeOutline"] = "Brush";
			
			metadata["CalloutBadgeBackground"] = "Brush";
			metadata["CalloutBadgeMatchSeries"] = "Boolean";
			metadata["CalloutBadgeGap"] = "Number:double";
			metadata["CalloutBadgeCorner"] = "Number:double";
			metadata["CalloutBadgeImageMemberPath"] = "String";
			metadata["IsCustomCalloutStyleEnabled"] = "Boolean";
			metadata["IsCustomCalloutRenderStyleEnabled"] = "Boolean";
			// AutoCalloutLabelPrecision and CalloutInterpolatedValuePrecision are the only
			// Number:int entries this method adds.
			metadata["AutoCalloutLabelPrecision"] = "Number:int";
			
			metadata["CalloutTextColor"] = "Brush";
			
			metadata["CalloutLightTextColor"] = "Brush";
			
			metadata["CalloutDarkTextColor"] = "Brush";
			
			metadata["CalloutBackground"] = "Brush";
			metadata["ShouldTruncateOnBoundaryCollisions"] = "Boolean";
			metadata["CalloutInterpolatedValuePrecision"] = "Number:int";
			
			metadata["CalloutOutline"] = "Brush";
			
			metadata["CalloutLeaderBrush"] = "Brush";
			metadata["CalloutPaddingLeft"] = "Number:double";
			metadata["CalloutPaddingTop"] = "Number:double";
			metadata["CalloutPaddingRight"] = "Number:double";
			metadata["CalloutPaddingBottom"] = "Number:double";
			
			// Eight collision-mode names. The property setter accepts any string, so this list is
			// the only record of valid values in this file.
			metadata["CalloutCollisionMode"] = "ExportedType:string:CalloutCollisionMode";
			metadata["CalloutCollisionMode@names"] = "Auto;SimulatedAnnealing;Greedy;GreedyCenterOfMass;RadialBestFit;RadialInsideEnd;RadialOutsideEnd;RadialCenter";
			
			metadata["CalloutPositionPadding"] = "Number:double";
			metadata["CalloutStrokeThickness"] = "Number:double";
			metadata["TextStyle"] = "String";
			
			// Each EventRef value gives the handler type and then, after the second colon, the
			// lower-camel event name. The @args key names the event-args type whose metadata
			// EnsureMetadata registers.
			metadata["CalloutStyleUpdatingRef"] = "EventRef:CalloutStyleUpdatingEventHandler:calloutStyleUpdating";
			metadata["CalloutStyleUpdatingRef@args"] = "CalloutStyleUpdatingEventArgs";
			
			metadata["CalloutRenderStyleUpdatingRef"] = "EventRef:CalloutRenderStyleUpdatingEventHandler:calloutRenderStyleUpdating";
			metadata["CalloutRenderStyleUpdatingRef@args"] = "CalloutRenderStyleUpdatingEventArgs";
			
			metadata["CalloutContentUpdatingRef"] = "EventRef:CalloutContentUpdatingEventHandler:calloutContentUpdating";
			metadata["CalloutContentUpdatingRef@args"] = "CalloutContentUpdatingEventArgs";
			
			metadata["CalloutLabelUpdatingRef"] = "EventRef:CalloutLabelUpdatingEventHandler:calloutLabelUpdating";
			metadata["CalloutLabelUpdatingRef@args"] = "CalloutLabelUpdatingEventArgs";
			
			// The five EventRef keys match one-to-one with the five Register calls in
			// EnsureMetadata, so the two lists have to stay in step.
			metadata["CalloutSeriesSelectingRef"] = "EventRef:CalloutSeriesSelectingEventHandler:calloutSeriesSelecting";
			metadata["CalloutSeriesSelectingRef@args"] = "CalloutSeriesSelectingEventArgs";
		}

		/// <summary>
		/// Order matters here. The base layer is registered first. EnsureMetadata then makes sure
		/// _metadata is non-null and filled before it reaches context.Register. The constructor and
		/// the metadata share the "CalloutLayer" key that the Type property also returns.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Runs before everything else, so the base layer's registrations are made in the
			// context before this layer's.
			AnnotationLayerDescriptionMetadata.Register(context);
			// Without this call, _metadata would still be null at the context.Register call below
			// on the first registration.
			EnsureMetadata(context);
			// The lambda builds a new CalloutLayerDescription on every call, so no instance is
			// shared between uses, and each one starts with all fields at their defaults.
			context.RegisterDescriptionConstructor("CalloutLayer", () =>
			{
				return new CalloutLayerDescription();
			});
			// Passes the shared static dictionary itself, not a copy.
			context.Register("CalloutLayer", _metadata);
		}
  }
}
