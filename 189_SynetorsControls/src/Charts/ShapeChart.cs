using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.Charts.DataAdapters.Rules;
using Synetors.Controls.Charts.VisualData;
using Synetors.Controls.Maps;
using Synetors.Windows.Utilities;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides a chart for displaying shape and scatter series (e.g. points, lines, polygons, contours, etc).
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// <b>XamShapeChart</b> provides the means to visualize flat data representing various non-temporal geographic entities.</para>
	/// <para class="body">
	/// To populate <b>XamShapeChart</b> with relatable content there are two
	/// means - manual and automatic.</para>
	/// <para class="body">
	/// The first one, manual, is reserved for users looking for an immense level of control over the <b>XamShapeChart</b>'s
	/// visual representation. The user should handle the settings and operations for all its aspects - series, axes, brushes, 
	/// markers, outlines, axis title, label settings and so on. Although such an approach
	/// provides for a complete freedom, it requires a well-substantiated and broad knowledge related to chart building. For users without such prerequisites, the automatic approach is recommended.
	/// </para>
	/// </remarks>
	[WpfWidget("XamShapeChart")]
	[WidgetElement]
	[XamWidget("ShapeChartView")]
	[WidgetDependencyProperty]
	internal class ShapeChart : IWidgetInternalObject, INotifyPropertyChanged
	{
		internal XamShapeChart ExternalObject;

		#region External Object

		internal virtual XamShapeChart CreateExternalObject()
		{
			XamShapeChart externalChart = new XamShapeChart(this);
			externalChart.OnImplementation_PropertyChanged(string.Empty);
			return externalChart;
		}

		object IWidgetInternalObject.ExternalObject
		{
			get { return ExternalObject ?? CreateExternalObject(); }
		}

		#endregion // External Object

		#region Public Properties

		private const string TitleForegroundPropertyName = "TitleForeground";
		private Brush _TitleForeground;

		/// <summary>
		/// Gets/sets the brush used for the chart title.
		/// </summary>
		public Brush TitleForeground
		{
			get { return _TitleForeground; }
			set
			{
				Brush oldValue = TitleForeground;
				if (value != oldValue)
				{
					_TitleForeground = value;
					OnPropertyUpdated(TitleForegroundPropertyName, oldValue, TitleForeground);
				}
			}
		}

		private const string ToolTipStylePropertyName = "ToolTipStyle";
		private Style _ToolTipStyle;

		/// <summary>
		/// Gets/sets the style of the chart tooltips.
		/// </summary>
		public Style ToolTipStyle
		{
			get { return _ToolTipStyle; }
			set
			{
				Style oldValue = ToolTipStyle;
				if (value != oldValue)
				{
					_ToolTipStyle = value;
					OnPropertyUpdated(ToolTipStylePropertyName, oldValue, ToolTipStyle);
				}
			}
		}

		private const string XAxisLabelFontFamilyPropertyName = "XAxisLabelFontFamily";
		private FontFamily _XAxisLabelFontFamily;

		/// <summary>
		/// Gets/sets the font family of the x-Axis labels.
		/// </summary>
		public FontFamily XAxisLabelFontFamily
		{
			get { return _XAxisLabelFontFamily; }
			set
			{
				FontFamily oldValue = XAxisLabelFontFamily;
				if (value != oldValue)
				{
					_XAxisLabelFontFamily = value;
					OnPropertyUpdated(XAxisLabelFontFamilyPropertyName, oldValue, XAxisLabelFontFamily);
				}
			}
		}

		private const string YAxisLabelFontFamilyPropertyName = "YAxisLabelFontFamily";
		private FontFamily _YAxisLabelFontFamily;

		/// <summary>
		/// Gets/sets the font family of the y-Axis labels.
		/// </summary>
		public FontFamily YAxisLabelFontFamily
		{
			get { return _YAxisLabelFontFamily; }
			set
			{
				FontFamily oldValue = YAxisLabelFontFamily;
				if (value != oldValue)
				{
					_YAxisLabelFontFamily = value;
					OnPropertyUpdated(YAxisLabelFontFamilyPropertyName, oldValue, YAxisLabelFontFamily);
				}
			}
		}

		private const string XAxisLabelFontStretchPropertyName = "XAxisLabelFontStretch";
		private FontStretch _XAxisLabelFontStretch;

		/// <summary>
		/// Gets/sets the font stretch of the x-Axis labels.
		/// </summary>
		public FontStretch XAxisLabelFontStretch
		{
			get { return _XAxisLabelFontStretch; }
			set
			{
				FontStretch oldValue = XAxisLabelFontStretch;
				if (value != oldValue)
				{
					_XAxisLabelFontStretch = value;
					OnPropertyUpdated(XAxisLabelFontStretchPropertyName, oldValue, XAxisLabelFontStretch);
				}
			}
		}

		private const string YAxisLabelFontStretchPropertyName = "YAxisLabelFontStretch";
		private FontStretch _YAxisLabelFontStretch;

		/// <summary>
		/// Gets/sets the font stretch of the y-Axis labels.
		/// </summary>
		public FontStretch YAxisLabelFontStretch
		{
			get { return _YAxisLabelFontStretch; }
			set
			{
				FontStretch oldValue = YAxisLabelFontStretch;
				if (value != oldValue)
				{
					_YAxisLabelFontStretch = value;
					OnPropertyUpdated(YAxisLabelFontStretchPropertyName, oldValue, YAxisLabelFontStretch);
				}
			}
		}

		private const string XAxisLabelFontStylePropertyName = "XAxisLabelFontStyle";
		private FontStyle _XAxisLabelFontStyle;

		/// <summary>
		/// Gets/sets the font style of the x-Axis labels.
		/// </summary>
		public FontStyle XAxisLabelFontStyle
		{
			get { return _XAxisLabelFontStyle; }
			set
			{
				FontStyle oldValue = XAxisLabelFontStyle;
				if (value != oldValue)
				{
					_XAxisLabelFontStyle = value;
					OnPropertyUpdated(XAxisLabelFontStylePropertyName, oldValue, XAxisLabelFontStyle);
				}
			}
		}

		private const string YAxisLabelFontStylePropertyName = "YAxisLabelFontStyle";
		private FontStyle _YAxisLabelFontStyle;

		/// <summary>
		/// Gets/sets the font style of the y-Axis labels.
		/// </summary>
		public FontStyle YAxisLabelFontStyle
		{
			get { return _YAxisLabelFontStyle; }
			set
			{
				FontStyle oldValue = YAxisLabelFontStyle;
				if (value != oldValue)
				{
					_YAxisLabelFontStyle = value;
					OnPropertyUpdated(YAxisLabelFontStylePropertyName, oldValue, YAxisLabelFontStyle);
				}
			}
		}

		private const string XAxisLabelFontWeightPropertyName = "XAxisLabelFontWeight";
		private FontWeight _XAxisLabelFontWeight;

		/// <summary>
		/// Gets/sets the font weight of the x-Axis labels.
		/// </summary>
		public FontWeight XAxisLabelFontWeight
		{
			get { return _XAxisLabelFontWeight; }
			set
			{
				FontWeight oldValue = XAxisLabelFontWeight;
				if (value != oldValue)
				{
					_XAxisLabelFontWeight = value;
					OnPropertyUpdated(XAxisLabelFontWeightPropertyName, oldValue, XAxisLabelFontWeight);
				}
			}
		}

		private const string YAxisLabelFontWeightPropertyName = "YAxisLabelFontWeight";
		private FontWeight _YAxisLabelFontWeight;

		/// <summary>
		/// Gets/sets the font weight of the y-Axis labels.
		/// </summary>
		public FontWeight YAxisLabelFontWeight
		{
			get { return _YAxisLabelFontWeight; }
			set
			{
				FontWeight oldValue = YAxisLabelFontWeight;
				if (value != oldValue)
				{
					_YAxisLabelFontWeight = value;
					OnPropertyUpdated(YAxisLabelFontWeightPropertyName, oldValue, YAxisLabelFontWeight);
				}
			}
		}

		private const string XAxisLabelForegroundPropertyName = "XAxisLabelForeground";
		private Brush _XAxisLabelForeground;

		/// <summary>
		/// Gets/sets the foreground brush of the x-Axis labels.
		/// </summary>
		public Brush XAxisLabelForeground
		{
			get { return _XAxisLabelForeground; }
			set
			{
				Brush oldValue = XAxisLabelForeground;
				if (value != oldValue)
				{
					_XAxisLabelForeground = value;
					OnPropertyUpdated(XAxisLabelForegroundPropertyName, oldValue, XAxisLabelForeground);
				}
			}
		}

		private const string YAxisLabelForegroundPropertyName = "YAxisLabelForeground";
		private Brush _YAxisLabelForeground;

		/// <summary>
		/// Gets/sets the foreground brush of the y-Axis labels.
		/// </summary>
		public Brush YAxisLabelForeground
		{
			get { return _YAxisLabelForeground; }
			set
			{
				Brush oldValue = YAxisLabelForeground;
				if (value != oldValue)
				{
					_YAxisLabelForeground = value;
					OnPropertyUpdated(YAxisLabelForegroundPropertyName, oldValue, YAxisLabelForeground);
				}
			}
		}

		private const string XAxisLabelMarginPropertyName = "XAxisLabelMargin";
		private System.Windows.Thickness _XAxisLabelMargin;

		/// <summary>
		/// Gets/sets the margin of the x-Axis labels.
		/// </summary>
		public System.Windows.Thickness XAxisLabelMargin
		{
			get { return _XAxisLabelMargin; }
			set
			{
				System.Windows.Thickness oldValue = XAxisLabelMargin;
				if (value != oldValue)
				{
					_XAxisLabelMargin = value;
					OnPropertyUpdated(XAxisLabelMarginPropertyName, oldValue, XAxisLabelMargin);
				}
			}
		}

		private const string YAxisLabelMarginPropertyName = "YAxisLabelMargin";
		private System.Windows.Thickness _YAxisLabelMargin;

		/// <summary>
		/// Gets/sets the margin of the y-Axis labels.
		/// </summary>
		public System.Windows.Thickness YAxisLabelMargin
		{
			get { return _YAxisLabelMargin; }
			set
			{
				System.Windows.Thickness oldValue = YAxisLabelMargin;
				if (value != oldValue)
				{
					_YAxisLabelMargin = value;
					OnPropertyUpdated(YAxisLabelMarginPropertyName, oldValue, YAxisLabelMargin);
				}
			}
		}

		private const string XAxisLabelOpacityPropertyName = "XAxisLabelOpacity";
		private double _XAxisLabelOpacity;

		/// <summary>
		/// Gets/sets the opacity of the x-Axis labels.
		/// </summary>
		public double XAxisLabelOpacity
		{
			get { return _XAxisLabelOpacity; }
			set
			{
				var oldValue = XAxisLabelOpacity;
				if (value != oldValue)
				{
					_XAxisLabelOpacity = value;
					OnPropertyUpdated(XAxisLabelOpacityPropertyName, oldValue, XAxisLabelOpacity);
				}
			}
		}

		private const string YAxisLabelOpacityPropertyName = "YAxisLabelOpacity";
		private double _YAxisLabelOpacity;

		/// <summary>
		/// Gets/sets the opacity of the y-Axis labels.
		/// </summary>
		public double YAxisLabelOpacity
		{
			get { return _YAxisLabelOpacity; }
			set
			{
				var oldValue = YAxisLabelOpacity;
				if (value != oldValue)
				{
					_YAxisLabelOpacity = value;
					OnPropertyUpdated(YAxisLabelOpacityPropertyName, oldValue, YAxisLabelOpacity);
				}
			}
		}

		private const string XAxisLabelPaddingPropertyName = "XAxisLabelPadding";
		private System.Windows.Thickness _XAxisLabelPadding;

		/// <summary>
		/// Gets/sets the padding of the x-Axis labels.
		/// </summary>
		public System.Windows.Thickness XAxisLabelPadding
		{
			get { return _XAxisLabelPadding; }
			set
			{
				System.Windows.Thickness oldValue = XAxisLabelPadding;
				if (value != oldValue)
				{
					_XAxisLabelPadding = value;
					OnPropertyUpdated(XAxisLabelPaddingPropertyName, oldValue, XAxisLabelPadding);
				}
			}
		}

		private const string YAxisLabelPaddingPropertyName = "YAxisLabelPadding";
		private System.Windows.Thickness _YAxisLabelPadding;

		/// <summary>
		/// Gets/sets the padding of the y-Axis labels.
		/// </summary>
		public System.Windows.Thickness YAxisLabelPadding
		{
			get { return _YAxisLabelPadding; }
			set
			{
				System.Windows.Thickness oldValue = YAxisLabelPadding;
				if (value != oldValue)
				{
					_YAxisLabelPadding = value;
					OnPropertyUpdated(YAxisLabelPaddingPropertyName, oldValue, YAxisLabelPadding);
				}
			}
		}

		private const string XAxisLabelTextDecorationsPropertyName = "XAxisLabelTextDecorations";
		private TextDecorationCollection _XAxisLabelTextDecorations;

		/// <summary>
		/// Gets/sets the text decorations of the x-Axis labels.
		/// </summary>
		public TextDecorationCollection XAxisLabelTextDecorations
		{
			get { return _XAxisLabelTextDecorations; }
			set
			{
				TextDecorationCollection oldValue = XAxisLabelTextDecorations;
				if (value != oldValue)
				{
					_XAxisLabelTextDecorations = value;
					OnPropertyUpdated(XAxisLabelTextDecorationsPropertyName, oldValue, XAxisLabelTextDecorations);
				}
			}
		}

		private const string YAxisLabelTextDecorationsPropertyName = "YAxisLabelTextDecorations";
		private TextDecorationCollection _YAxisLabelTextDecorations;

		/// <summary>
		/// Gets/sets the text decorations of the y-Axis labels.
		/// </summary>
		public TextDecorationCollection YAxisLabelTextDecorations
		{
			get { return _YAxisLabelTextDecorations; }
			set
			{
				TextDecorationCollection oldValue = YAxisLabelTextDecorations;
				if (value != oldValue)
				{
					_YAxisLabelTextDecorations = value;
					OnPropertyUpdated(YAxisLabelTextDecorationsPropertyName, oldValue, YAxisLabelTextDecorations);
				}
			}
		}

		private const string XAxisLabelTextWrappingPropertyName = "XAxisLabelTextWrapping";
		private TextWrapping _XAxisLabelTextWrapping;

		/// <summary>
		/// Gets/sets the text wrapping of the x-Axis labels.
		/// </summary>
		public TextWrapping XAxisLabelTextWrapping
		{
			get { return _XAxisLabelTextWrapping; }
			set
			{
				TextWrapping oldValue = XAxisLabelTextWrapping;
				if (value != oldValue)
				{
					_XAxisLabelTextWrapping = value;
					OnPropertyUpdated(XAxisLabelTextWrappingPropertyName, oldValue, XAxisLabelTextWrapping);
				}
			}
		}

		private const string YAxisLabelTextWrappingPropertyName = "YAxisLabelTextWrapping";
		private TextWrapping _YAxisLabelTextWrapping;

		/// <summary>
		/// Gets/sets the text wrapping of the y-Axis labels.
		/// </summary>
		public TextWrapping YAxisLabelTextWrapping
		{
			get { return _YAxisLabelTextWrapping; }
			set
			{
				TextWrapping oldValue = YAxisLabelTextWrapping;
				if (value != oldValue)
				{
					_YAxisLabelTextWrapping = value;
					OnPropertyUpdated(YAxisLabelTextWrappingPropertyName, oldValue, YAxisLabelTextWrapping);
				}
			}
		}

		private const string XAxisLabelFontSizePropertyName = "XAxisLabelFontSize";
		private double _XAxisLabelFontSize;

		/// <summary>
		/// Gets/sets the font size of the x-Axis labels.
		/// </summary>
		public double XAxisLabelFontSize
		{
			get { return _XAxisLabelFontSize; }
			set
			{
				var oldValue = XAxisLabelFontSize;
				if (value != oldValue)
				{
					_XAxisLabelFontSize = value;
					OnPropertyUpdated(XAxisLabelFontSizePropertyName, oldValue, XAxisLabelFontSize);
				}
			}
		}

		private const string YAxisLabelFontSizePropertyName = "YAxisLabelFontSize";
		private double _YAxisLabelFontSize;

		/// <summary>
		/// Gets/sets the font size of the y-Axis labels.
		/// </summary>
		public double YAxisLabelFontSize
		{
			get { return _YAxisLabelFontSize; }
			set
			{
				var oldValue = YAxisLabelFontSize;
				if (value != oldValue)
				{
					_YAxisLabelFontSize = value;
					OnPropertyUpdated(YAxisLabelFontSizePropertyName, oldValue, YAxisLabelFontSize);
				}
			}
		}

		private const string XAxisTitleFontFamilyPropertyName = "XAxisTitleFontFamily";
		private FontFamily _XAxisTitleFontFamily;

		/// <summary>
		/// Gets/sets the font family of the x-Axis title.
		/// </summary>
		public FontFamily XAxisTitleFontFamily
		{
			get { return _XAxisTitleFontFamily; }
			set
			{
				FontFamily oldValue = XAxisTitleFontFamily;
				if (value != oldValue)
				{
					_XAxisTitleFontFamily = value;
					OnPropertyUpdated(XAxisTitleFontFamilyPropertyName, oldValue, XAxisTitleFontFamily);
				}
			}
		}

		private const string YAxisTitleFontFamilyPropertyName = "YAxisTitleFontFamily";
		private FontFamily _YAxisTitleFontFamily;

		/// <summary>
		/// Gets/sets the font family of the y-Axis title.
		/// </summary>
		public FontFamily YAxisTitleFontFamily
		{
			get { return _YAxisTitleFontFamily; }
			set
			{
				FontFamily oldValue = YAxisTitleFontFamily;
				if (value != oldValue)
				{
					_YAxisTitleFontFamily = value;
					OnPropertyUpdated(YAxisTitleFontFamilyPropertyName, oldValue, YAxisTitleFontFamily);
				}
			}
		}

		private const string XAxisTitleFontStretchPropertyName = "XAxisTitleFontStretch";
		private FontStretch _XAxisTitleFontStretch;

		/// <summary>
		/// Gets/sets the font stretch of the x-Axis title.
		/// </summary>
		public FontStretch XAxisTitleFontStretch
		{
			get { return _XAxisTitleFontStretch; }
			set
			{
				FontStretch oldValue = XAxisTitleFontStretch;
				if (value != oldValue)
				{
					_XAxisTitleFontStretch = value;
					OnPropertyUpdated(XAxisTitleFontStretchPropertyName, oldValue, XAxisTitleFontStretch);
				}
			}
		}

		private const string YAxisTitleFontStretchPropertyName = "YAxisTitleFontStretch";
		private FontStretch _YAxisTitleFontStretch;

		/// <summary>
		/// Gets/sets the font stretch of the y-Axis title.
		/// </summary>
		public FontStretch YAxisTitleFontStretch
		{
			get { return _YAxisTitleFontStretch; }
			set
			{
				FontStretch oldValue = YAxisTitleFontStretch;
				if (value != oldValue)
				{
					_YAxisTitleFontStretch = value;
					OnPropertyUpdated(YAxisTitleFontStretchPropertyName, oldValue, YAxisTitleFontStretch);
				}
			}
		}

		private const string XAxisTitleFontStylePropertyName = "XAxisTitleFontStyle";
		private FontStyle _XAxisTitleFontStyle;

		/// <summary>
		/// Gets/sets the font style of the x-Axis title.
		/// </summary>
		public FontStyle XAxisTitleFontStyle
		{
			get { return _XAxisTitleFontStyle; }
			set
			{
				FontStyle oldValue = XAxisTitleFontStyle;
				if (value != oldValue)
				{
					_XAxisTitleFontStyle = value;
					OnPropertyUpdated(XAxisTitleFontStylePropertyName, oldValue, XAxisTitleFontStyle);
				}
			}
		}

		private const string YAxisTitleFontStylePropertyName = "YAxisTitleFontStyle";
		private FontStyle _YAxisTitleFontStyle;

		/// <summary>
		/// Gets/sets the font style of the y-Axis title.
		/// </summary>
		public FontStyle YAxisTitleFontStyle
		{
			get { return _YAxisTitleFontStyle; }
			set
			{
				FontStyle oldValue = YAxisTitleFontStyle;
				if (value != oldValue)
				{
					_YAxisTitleFontStyle = value;
					OnPropertyUpdated(YAxisTitleFontStylePropertyName, oldValue, YAxisTitleFontStyle);
				}
			}
		}

		private const string XAxisTitleFontWeightPropertyName = "XAxisTitleFontWeight";
		private FontWeight _XAxisTitleFontWeight;

		/// <summary>
		/// Gets/sets the font weight of the x-Axis title.
		/// </summary>
		public FontWeight XAxisTitleFontWeight
		{
			get { return _XAxisTitleFontWeight; }
			set
			{
				FontWeight oldValue = XAxisTitleFontWeight;
				if (value != oldValue)
				{
					_XAxisTitleFontWeight = value;
					OnPropertyUpdated(XAxisTitleFontWeightPropertyName, oldValue, XAxisTitleFontWeight);
				}
			}
		}

		private const string YAxisTitleFontWeightPropertyName = "YAxisTitleFontWeight";
		private FontWeight _YAxisTitleFontWeight;

		/// <summary>
		/// Gets/sets the font weight of the y-Axis title.
		/// </summary>
		public FontWeight YAxisTitleFontWeight
		{
			get { return _YAxisTitleFontWeight; }
			set
			{
				FontWeight oldValue = YAxisTitleFontWeight;
				if (value != oldValue)
				{
					_YAxisTitleFontWeight = value;
					OnPropertyUpdated(YAxisTitleFontWeightPropertyName, oldValue, YAxisTitleFontWeight);
				}
			}
		}

		private const string XAxisTitleForegroundPropertyName = "XAxisTitleForeground";
		private Brush _XAxisTitleForeground;

		/// <summary>
		/// Gets/sets the foreground brush of the x-Axis title.
		/// </summary>
		public Brush XAxisTitleForeground
		{
			get { return _XAxisTitleForeground; }
			set
			{
				Brush oldValue = XAxisTitleForeground;
				if (value != oldValue)
				{
					_XAxisTitleForeground = value;
					OnPropertyUpdated(XAxisTitleForegroundPropertyName, oldValue, XAxisTitleForeground);
				}
			}
		}

		private const string YAxisTitleForegroundPropertyName = "YAxisTitleForeground";
		private Brush _YAxisTitleForeground;

		/// <summary>
		/// Gets/sets the foreground brush of the y-Axis title.
		/// </summary>
		public Brush YAxisTitleForeground
		{
			get { return _YAxisTitleForeground; }
			set
			{
				Brush oldValue = YAxisTitleForeground;
				if (value != oldValue)
				{
					_YAxisTitleForeground = value;
					OnPropertyUpdated(YAxisTitleForegroundPropertyName, oldValue, YAxisTitleForeground);
				}
			}
		}

		private const string XAxisTitleMarginPropertyName = "XAxisTitleMargin";
		private System.Windows.Thickness _XAxisTitleMargin;

		/// <summary>
		/// Gets/sets the margin of the x-Axis title.
		/// </summary>
		public System.Windows.Thickness XAxisTitleMargin
		{
			get { return _XAxisTitleMargin; }
			set
			{
				System.Windows.Thickness oldValue = XAxisTitleMargin;
				if (value != oldValue)
				{
					_XAxisTitleMargin = value;
					OnPropertyUpdated(XAxisTitleMarginPropertyName, oldValue, XAxisTitleMargin);
				}
			}
		}

		private const string YAxisTitleMarginPropertyName = "YAxisTitleMargin";
		private System.Windows.Thickness _YAxisTitleMargin;

		/// <summary>
		/// Gets/sets the margin of the y-Axis title.
		/// </summary>
		public System.Windows.Thickness YAxisTitleMargin
		{
			get { return _YAxisTitleMargin; }
			set
			{
				System.Windows.Thickness oldValue = YAxisTitleMargin;
				if (value != oldValue)
				{
					_YAxisTitleMargin = value;
					OnPropertyUpdated(YAxisTitleMarginPropertyName, oldValue, YAxisTitleMargin);
				}
			}
		}

		private const string XAxisTitleOpacityPropertyName = "XAxisTitleOpacity";
		private double _XAxisTitleOpacity;

		/// <summary>
		/// Gets/sets the opacity of the x-Axis title.
		/// </summary>
		public double XAxisTitleOpacity
		{
			get { return _XAxisTitleOpacity; }
			set
			{
				var oldValue = XAxisTitleOpacity;
				if (value != oldValue)
				{
					_XAxisTitleOpacity = value;
					OnPropertyUpdated(XAxisTitleOpacityPropertyName, oldValue, XAxisTitleOpacity);
				}
			}
		}

		private const string YAxisTitleOpacityPropertyName = "YAxisTitleOpacity";
		private double _YAxisTitleOpacity;

		/// <summary>
		/// Gets/sets the opacity of the y-Axis title.
		/// </summary>
		public double YAxisTitleOpacity
		{
			get { return _YAxisTitleOpacity; }
			set
			{
				var oldValue = YAxisTitleOpacity;
				if (value != oldValue)
				{
					_YAxisTitleOpacity = value;
					OnPropertyUpdated(YAxisTitleOpacityPropertyName, oldValue, YAxisTitleOpacity);
				}
			}
		}

		private const string XAxisTitleFontSizePropertyName = "XAxisTitleFontSize";
		private double _XAxisTitleFontSize;

		/// <summary>
		/// Gets/sets the font size of the x-Axis title.
		/// </summary>
		public double XAxisTitleFontSize
		{
			get { return _XAxisTitleFontSize; }
			set
			{
				var oldValue = XAxisTitleFontSize;
				if (value != oldValue)
				{
					_XAxisTitleFontSize = value;
					OnPropertyUpdated(XAxisTitleFontSizePropertyName, oldValue, XAxisTitleFontSize);
				}
			}
		}

		private const string YAxisTitleFontSizePropertyName = "YAxisTitleFontSize";
		private double _YAxisTitleFontSize;

		/// <summary>
		/// Gets/sets the font size of the y-Axis title.
		/// </summary>
		public double YAxisTitleFontSize
		{
			get { return _YAxisTitleFontSize; }
			set
			{
				var oldValue = YAxisTitleFontSize;
				if (value != oldValue)
				{
					_YAxisTitleFontSize = value;
					OnPropertyUpdated(YAxisTitleFontSizePropertyName, oldValue, YAxisTitleFontSize);
				}
			}
		}

		private const string TitleFontFamilyPropertyName = "TitleFontFamily";
		private FontFamily _TitleFontFamily;

		/// <summary>
		/// Gets/sets the font family of the chart title.
		/// </summary>
		public FontFamily TitleFontFamily
		{
			get { return _TitleFontFamily; }
			set
			{
				FontFamily oldValue = TitleFontFamily;
				if (value != oldValue)
				{
					_TitleFontFamily = value;
					OnPropertyUpdated(TitleFontFamilyPropertyName, oldValue, TitleFontFamily);
				}
			}
		}

		private const string TitleFontSizePropertyName = "TitleFontSize";
		private double _TitleFontSize;

		/// <summary>
		/// Gets/sets the font size of the chart title.
		/// </summary>
		public double TitleFontSize
		{
			get { return _TitleFontSize; }
			set
			{
				var oldValue = TitleFontSize;
				if (value != oldValue)
				{
					_TitleFontSize = value;
					OnPropertyUpdated(TitleFontSizePropertyName, oldValue, TitleFontSize);
				}
			}
		}

		private const string TitleFontStretchPropertyName = "TitleFontStretch";
		private FontStretch _TitleFontStretch;

		/// <summary>
		/// Gets/sets the font stretch of the chart title.
		/// </summary>
		public FontStretch TitleFontStretch
		{
			get { return _TitleFontStretch; }
			set
			{
				FontStretch oldValue = TitleFontStretch;
				if (value != oldValue)
				{
					_TitleFontStretch = value;
					OnPropertyUpdated(TitleFontStretchPropertyName, oldValue, TitleFontStretch);
				}
			}
		}

		private const string TitleFontStylePropertyName = "TitleFontStyle";
		private FontStyle _TitleFontStyle;

		/// <summary>
		/// Gets/sets the font style of the chart title.
		/// </summary>
		public FontStyle TitleFontStyle
		{
			get { return _TitleFontStyle; }
			set
			{
				FontStyle oldValue = TitleFontStyle;
				if (value != oldValue)
				{
					_TitleFontStyle = value;
					OnPropertyUpdated(TitleFontStylePropertyName, oldValue, TitleFontStyle);
				}
			}
		}

		private const string TitleFontWeightPropertyName = "TitleFontWeight";
		private FontWeight _TitleFontWeight;

		/// <summary>
		/// Gets/sets the font weight of the chart title.
		/// </summary>
		public FontWeight TitleFontWeight
		{
			get { return _TitleFontWeight; }
			set
			{
				FontWeight oldValue = TitleFontWeight;
				if (value != oldValue)
				{
					_TitleFontWeight = value;
					OnPropertyUpdated(TitleFontWeightPropertyName, oldValue, TitleFontWeight);
				}
			}
		}

		private const string TitleMarginPropertyName = "TitleMargin";
		private System.Windows.Thickness _TitleMargin;

		/// <summary>
		/// Gets/sets the margin of the chart title.
		/// </summary>
		public System.Windows.Thickness TitleMargin
		{
			get { return _TitleMargin; }
			set
			{
				System.Windows.Thickness oldValue = TitleMargin;
				if (value != oldValue)
				{
					_TitleMargin = value;
					OnPropertyUpdated(TitleMarginPropertyName, oldValue, TitleMargin);
				}
			}
		}

		private const string SubtitleFontFamilyPropertyName = "SubtitleFontFamily";
		private FontFamily _SubtitleFontFamily;

		/// <summary>
		/// Gets/sets the font family of the chart subtitle.
		/// </summary>
		public FontFamily SubtitleFontFamily
		{
			get { return _SubtitleFontFamily; }
			set
			{
				FontFamily oldValue = SubtitleFontFamily;
				if (value != oldValue)
				{
					_SubtitleFontFamily = value;
					OnPropertyUpdated(SubtitleFontFamilyPropertyName, oldValue, SubtitleFontFamily);
				}
			}
		}

		private const string SubtitleFontSizePropertyName = "SubtitleFontSize";
		private double _SubtitleFontSize;

		/// <summary>
		/// Gets/sets the font size of the chart subtitle.
		/// </summary>
		public double SubtitleFontSize
		{
			get { return _SubtitleFontSize; }
			set
			{
				var oldValue = SubtitleFontSize;
				if (value != oldValue)
				{
					_SubtitleFontSize = value;
					OnPropertyUpdated(SubtitleFontSizePropertyName, oldValue, SubtitleFontSize);
				}
			}
		}

		private const string SubtitleFontStretchPropertyName = "SubtitleFontStretch";
		private FontStretch _SubtitleFontStretch;

		/// <summary>
		/// Gets/sets the font stretch of the chart subtitle.
		/// </summary>
		public FontStretch SubtitleFontStretch
		{
			get { return _SubtitleFontStretch; }
			set
			{
				FontStretch oldValue = SubtitleFontStretch;
				if (value != oldValue)
				{
					_SubtitleFontStretch = value;
					OnPropertyUpdated(SubtitleFontStretchPropertyName, oldValue, SubtitleFontStretch);
				}
			}
		}

		private const string SubtitleFontStylePropertyName = "SubtitleFontStyle";
		private FontStyle _SubtitleFontStyle;

		/// <summary>
		/// Gets/sets the font style of the chart subtitle.
		/// </summary>
		public FontStyle SubtitleFontStyle
		{
			get { return _SubtitleFontStyle; }
			set
			{
				FontStyle oldValue = SubtitleFontStyle;
				if (value != oldValue)
				{
					_SubtitleFontStyle = value;
					OnPropertyUpdated(SubtitleFontStylePropertyName, oldValue, SubtitleFontStyle);
				}
			}
		}

		private const string SubtitleFontWeightPropertyName = "SubtitleFontWeight";
		private FontWeight _SubtitleFontWeight;

		/// <summary>
		/// Gets/sets the font weight of the chart subtitle.
		/// </summary>
		public FontWeight SubtitleFontWeight
		{
			get { return _SubtitleFontWeight; }
			set
			{
				FontWeight oldValue = SubtitleFontWeight;
				if (value != oldValue)
				{
					_SubtitleFontWeight = value;
					OnPropertyUpdated(SubtitleFontWeightPropertyName, oldValue, SubtitleFontWeight);
				}
			}
		}

		private const string SubtitleMarginPropertyName = "SubtitleMargin";
		private System.Windows.Thickness _SubtitleMargin;

		/// <summary>
		/// Gets/sets the margin of the chart subtitle.
		/// </summary>
		public System.Windows.Thickness SubtitleMargin
		{
			get { return _SubtitleMargin; }
			set
			{
				System.Windows.Thickness oldValue = SubtitleMargin;
				if (value != oldValue)
				{
					_SubtitleMargin = value;
					OnPropertyUpdated(SubtitleMarginPropertyName, oldValue, SubtitleMargin);
				}
			}
		}

		private const string SubtitleForegroundPropertyName = "SubtitleForeground";
		private Brush _SubtitleForeground;

		/// <summary>
		/// Gets/sets the brush used for the chart subtitle.
		/// </summary>
		public Brush SubtitleForeground
		{
			get { return _SubtitleForeground; }
			set
			{
				Brush oldValue = SubtitleForeground;
				if (value != oldValue)
				{
					_SubtitleForeground = value;
					OnPropertyUpdated(SubtitleForegroundPropertyName, oldValue, SubtitleForeground);
				}
			}
		}

		#endregion // Public Properties

		#region Fields

		private const string ItemsSourcePropertyName = "ItemsSource";
		private IEnumerable _ItemsSource;
		private string[] _includedProperties;
		private string[] _excludedProperties;
		private const string ChartTypePropertyName = "ChartType";
		private ShapeChartType _ChartType;
		private const string BrushesPropertyName = "Brushes";
		private Synetors.BrushCollection _Brushes;
		private const string OutlinesPropertyName = "Outlines";
		private Synetors.BrushCollection _Outlines;
		private const string LegendPropertyName = "Legend";
		private Legend _Legend;
		private const string HorizontalZoomablePropertyName = "HorizontalZoomable";
		private bool _HorizontalZoomable;
		private const string VerticalZoomablePropertyName = "VerticalZoomable";
		private bool _VerticalZoomable;
		private const string WindowRectPropertyName = "WindowRect";
		private Rect _WindowRect;
		private const string TitlePropertyName = "Title";
		private string _Title;
		private const string SubtitlePropertyName = "Subtitle";
		private string _Subtitle;
		private const string TitleAlignmentPropertyName = "TitleAlignment";
		private HorizontalAlignment _TitleAlignment;
		private const string SubtitleAlignmentPropertyName = "SubtitleAlignment";
		private HorizontalAlignment _SubtitleAlignment;
		private const string UnknownValuePlottingPropertyName = "UnknownValuePlotting";
		private UnknownValuePlotting _UnknownValuePlotting;
		private const string XAxisIntervalPropertyName = "XAxisInterval";
		private double _XAxisInterval;
		private const string XAxisMinorIntervalPropertyName = "XAxisMinorInterval";
		private double _XAxisMinorInterval;
		private const string YAxisIntervalPropertyName = "YAxisInterval";
		private double _YAxisInterval;
		private const string YAxisIsLogarithmicPropertyName = "YAxisIsLogarithmic";
		private bool _YAxisIsLogarithmic;
		private const string YAxisLogarithmBasePropertyName = "YAxisLogarithmBase";
		private int _YAxisLogarithmBase;
		private const string YAxisMinimumValuePropertyName = "YAxisMinimumValue";
		private double _YAxisMinimumValue;
		private const string YAxisMaximumValuePropertyName = "YAxisMaximumValue";
		private double _YAxisMaximumValue;
		private const string YAxisMinorIntervalPropertyName = "YAxisMinorInterval";
		private double _YAxisMinorInterval;
		private const string XAxisLabelPropertyName = "XAxisLabel";
		private object _XAxisLabel;
		private const string YAxisLabelPropertyName = "YAxisLabel";
		private object _YAxisLabel;
		private const string XAxisMajorStrokePropertyName = "XAxisMajorStroke";
		private Brush _XAxisMajorStroke;
		private const string YAxisMajorStrokePropertyName = "YAxisMajorStroke";
		private Brush _YAxisMajorStroke;
		private const string XAxisMajorStrokeThicknessPropertyName = "XAxisMajorStrokeThickness";
		private double _XAxisMajorStrokeThickness;
		private const string YAxisMajorStrokeThicknessPropertyName = "YAxisMajorStrokeThickness";
		private double _YAxisMajorStrokeThickness;
		private const string XAxisMinorStrokeThicknessPropertyName = "XAxisMinorStrokeThickness";
		private double _XAxisMinorStrokeThickness;
		private const string YAxisMinorStrokeThicknessPropertyName = "YAxisMinorStrokeThickness";
		private double _YAxisMinorStrokeThickness;
		private const string XAxisStripPropertyName = "XAxisStrip";
		private Brush _XAxisStrip;
		private const string YAxisStripPropertyName = "YAxisStrip";
		private Brush _YAxisStrip;
		private const string XAxisStrokePropertyName = "XAxisStroke";
		private Brush _XAxisStroke;
		private const string YAxisStrokePropertyName = "YAxisStroke";
		private Brush _YAxisStroke;
		private const string XAxisStrokeThicknessPropertyName = "XAxisStrokeThickness";
		private double _XAxisStrokeThickness;
		private const string YAxisStrokeThicknessPropertyName = "YAxisStrokeThickness";
		private double _YAxisStrokeThickness;
		private const string XAxisTickLengthPropertyName = "XAxisTickLength";
		private double _XAxisTickLength;
		private const string YAxisTickLengthPropertyName = "YAxisTickLength";
		private double _YAxisTickLength;
		private const string XAxisTickStrokePropertyName = "XAxisTickStroke";
		private Brush _XAxisTickStroke;
		private const string YAxisTickStrokePropertyName = "YAxisTickStroke";
		private Brush _YAxisTickStroke;
		private const string XAxisTickStrokeThicknessPropertyName = "XAxisTickStrokeThickness";
		private double _XAxisTickStrokeThickness;
		private const string YAxisTickStrokeThicknessPropertyName = "YAxisTickStrokeThickness";
		private double _YAxisTickStrokeThickness;
		private const string XAxisTitlePropertyName = "XAxisTitle";
		private string _XAxisTitle;
		private const string YAxisTitlePropertyName = "YAxisTitle";
		private string _YAxisTitle;
		private const string XAxisMinorStrokePropertyName = "XAxisMinorStroke";
		private Brush _XAxisMinorStroke;
		private const string YAxisMinorStrokePropertyName = "YAxisMinorStroke";
		private Brush _YAxisMinorStroke;
		private const string XAxisLabelAnglePropertyName = "XAxisLabelAngle";
		private double _XAxisLabelAngle;
		private const string YAxisLabelAnglePropertyName = "YAxisLabelAngle";
		private double _YAxisLabelAngle;
		private const string XAxisExtentPropertyName = "XAxisExtent";
		private double _XAxisExtent;
		private const string YAxisExtentPropertyName = "YAxisExtent";
		private double _YAxisExtent;
		private const string XAxisTitleAnglePropertyName = "XAxisTitleAngle";
		private double _XAxisTitleAngle;
		private const string YAxisTitleAnglePropertyName = "YAxisTitleAngle";
		private double _YAxisTitleAngle;
		private const string ResolutionPropertyName = "Resolution";
		private double _Resolution;
		private const string ThicknessPropertyName = "Thickness";
		private double _Thickness;
		private const string MarkerTypesPropertyName = "MarkerTypes";
		private MarkerTypeCollection _MarkerTypes;
		private const string MarkerBrushesPropertyName = "MarkerBrushes";
		private Synetors.BrushCollection _MarkerBrushes;
		private const string MarkerOutlinesPropertyName = "MarkerOutlines";
		private Synetors.BrushCollection _MarkerOutlines;
		private const string XAxisInvertedPropertyName = "XAxisInverted";
		private bool _XAxisInverted;
		private const string YAxisInvertedPropertyName = "YAxisInverted";
		private bool _YAxisInverted;
		private const string XAxisTitleAlignmentPropertyName = "XAxisTitleAlignment";
		private HorizontalAlignment _XAxisTitleAlignment;
		private const string YAxisTitleAlignmentPropertyName = "YAxisTitleAlignment";
		private VerticalAlignment _YAxisTitleAlignment;
		private const string XAxisLabelHorizontalAlignmentPropertyName = "XAxisLabelHorizontalAlignment";
		private HorizontalAlignment _XAxisLabelHorizontalAlignment;
		private const string YAxisLabelHorizontalAlignmentPropertyName = "YAxisLabelHorizontalAlignment";
		private HorizontalAlignment _YAxisLabelHorizontalAlignment;
		private const string XAxisLabelVerticalAlignmentPropertyName = "XAxisLabelVerticalAlignment";
		/// <summary>
		/// This is not set in the constructor. default(VerticalAlignment) is Top, which matches the
		/// WidgetDefaultString("top") on the property.
		/// </summary>
		private VerticalAlignment _XAxisLabelVerticalAlignment;
		private const string YAxisLabelVerticalAlignmentPropertyName = "YAxisLabelVerticalAlignment";
		private VerticalAlignment _YAxisLabelVerticalAlignment;
		private const string XAxisLabelVisibilityPropertyName = "XAxisLabelVisibility";
		/// <summary>
		/// This is not set in the constructor. default(Visibility) is Visible, so labels show
		/// unless this is changed.
		/// </summary>
		private Visibility _XAxisLabelVisibility;
		private const string YAxisLabelVisibilityPropertyName = "YAxisLabelVisibility";
		private Visibility _YAxisLabelVisibility;
		private const string XAxisIsLogarithmicPropertyName = "XAxisIsLogarithmic";
		private bool _XAxisIsLogarithmic;
		private const string XAxisLogarithmBasePropertyName = "XAxisLogarithmBase";
		private int _XAxisLogarithmBase;
		private const string XAxisMinimumValuePropertyName = "XAxisMinimumValue";
		private double _XAxisMinimumValue;
		private const string XAxisMaximumValuePropertyName = "XAxisMaximumValue";
		private double _XAxisMaximumValue;
		private const string DataChartPropertyName = "DataChart";
		private XamDataChart _DataChart;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeChart"/> class.
		/// </summary>
		public ShapeChart()
		{
			// Label opacity starts at 1 because the default double, 0, would be copied to the axes
			// in InitializeAxes as fully transparent labels.
			_XAxisLabelOpacity = 1;
			_YAxisLabelOpacity = 1;
			_HorizontalZoomable = true;
			_VerticalZoomable = true;
			// The window starts as the unit rectangle, covering 0 to 1 in both directions.
			// InitializeDataChart copies it to the chart.
			_WindowRect = new Rect(0, 0, 1, 1);
			_TitleAlignment = HorizontalAlignment.Center;
			_SubtitleAlignment = HorizontalAlignment.Center;
			// Both logarithm bases start at 10 in the fields but reach the axes only on a change.
			// Assigning 10 again does nothing, since it equals the stored value.
			_YAxisLogarithmBase = 10;
			// The 50 extents are copied into the axis label settings by InitializeAxes.
			_XAxisExtent = 50;
			_YAxisExtent = 50;
			// Resolution and Thickness start at 1 and are copied onto every series by
			// InitializeSeries.
			_Resolution = 1;
			_Thickness = 1;
			// This is assigned to the field directly, so the MarkerTypes setter does not run and
			// no CollectionChanged handler is attached to this initial collection. In-place edits
			// to it reach the series only after MarkerTypes has been replaced once through the
			// setter.
			_MarkerTypes = new MarkerTypeCollection() { MarkerType.Circle };
			_YAxisTitleAlignment = VerticalAlignment.Center;
			_XAxisLabelHorizontalAlignment = HorizontalAlignment.Center;
			// The y-axis labels default to right alignment, matching the
			// WidgetDefaultString("right") on YAxisLabelHorizontalAlignment.
			_YAxisLabelHorizontalAlignment = HorizontalAlignment.Right;
			_YAxisLabelVerticalAlignment = VerticalAlignment.Center;
			
			_XAxisLogarithmBase = 10;

			// This call must follow the defaults above, because InitializeAxes copies the label
			// fields into the axis label settings at this point. Moving it earlier would push zero
			// opacity and unaligned labels.
			InitializeAxes();

			// The adapter is created once here and never replaced. Later changes to ItemsSource,
			// IncludedProperties and ExcludedProperties are forwarded to this same instance by
			// OnPropertyUpdated.
			DataAdapter = new DataSeriesAdapter().Implementation;

			if (IncludedProperties != null)
				DataAdapter.IncludedProperties = IncludedProperties;
			if (ExcludedProperties != null)
				DataAdapter.ExcludedProperties = ExcludedProperties;
			DataAdapter.SupportedSeriesTypes = ResolveSupportedSeriesTypes();
			// Whatever rules the adapter starts with are removed, and only these two apply, in
			// this order. The DataSeries cast below throws InvalidCastException if the adapter
			// exposes any other collection type.
			DataAdapter.Rules.Clear();
			DataAdapter.Rules.Add(new AdvancedScatterSeriesRule());
			DataAdapter.Rules.Add(new SubCollectionsRule());

			((ObservableCollection<DataSeries>)(DataAdapter.DataSeries)).CollectionChanged += OnDataSeriesChanged;
		}
		#endregion // Constructor

		#region InitializeDataChart

		/// <summary>
		/// Axes go in before RepopulateSeriesFromDataAdapter adds series that refer to them. Every
		/// chart-level property is copied here because OnPropertyUpdated skips those while
		/// DataChart is null.
		/// </summary>
		internal void InitializeDataChart()
		{
			DataChart.Axes.Add(XAxis);
			DataChart.Axes.Add(YAxis);
			DataChart.Brushes = Brushes;
			DataChart.Outlines = Outlines;
			DataChart.MarkerBrushes = MarkerBrushes;
			DataChart.MarkerOutlines = MarkerOutlines;
			DataChart.Legend = Legend;
			DataChart.HorizontalZoomable = HorizontalZoomable;
			DataChart.VerticalZoomable = VerticalZoomable;
			DataChart.WindowRect = WindowRect;
			DataChart.Title = Title;
			DataChart.TitleHorizontalAlignment = TitleAlignment;
			DataChart.Subtitle = Subtitle;
			DataChart.SubtitleHorizontalAlignment = SubtitleAlignment;
			
			RepopulateSeriesFromDataAdapter();

			ForEachSeries(InitializeSeries);

			InitializeDataChartOverridePlatform();
		}

		#region Override Platform

		/// <summary>
		/// Title, subtitle and tooltip styling is copied for the same reason: their change handlers
		/// do nothing until a chart exists.
		/// </summary>
		private void InitializeDataChartOverridePlatform()
		{
			DataChart.TitleForeground = TitleForeground;
			DataChart.TitleFontSize = TitleFontSize;
			DataChart.TitleFontStyle = TitleFontStyle;
			DataChart.TitleFontFamily = TitleFontFamily;
			DataChart.TitleFontWeight = TitleFontWeight;
			DataChart.TitleFontStretch = TitleFontStretch;

			DataChart.SubtitleForeground = SubtitleForeground;
			DataChart.SubtitleFontSize = SubtitleFontSize;
			DataChart.SubtitleFontStyle = SubtitleFontStyle;
			DataChart.SubtitleFontFamily = SubtitleFontFamily;
			DataChart.SubtitleFontWeight = SubtitleFontWeight;
			DataChart.SubtitleFontStretch = SubtitleFontStretch;

			DataChart.ToolTipStyle = ToolTipStyle; 
		} 

		#endregion //Override Platform
		#endregion //InitializeDataChart

		#region ReleaseDataChart
		/// <summary>
		/// Only the two shared axes are removed, and InitializeDataChart hands the same instances
		/// to the new chart. Series and other settings remain on the released chart. A null chart,
		/// such as on the first assignment, is ignored.
		/// </summary>
		private void ReleaseDataChart(XamDataChart releasedChart)
		{
			if (releasedChart == null)
				return;

			if (releasedChart.Axes != null)
			{
				if (releasedChart.Axes.Contains(XAxis))
					releasedChart.Axes.Remove(XAxis);
				if (releasedChart.Axes.Contains(YAxis))
					releasedChart.Axes.Remove(YAxis);
			}
		}
		#endregion //ReleaseDataChart 

		#region Property Implementations

		/// <summary>
		/// Gets/sets the data source.
		/// </summary>
		public IEnumerable ItemsSource
		{
			get { return _ItemsSource; }
			set
			{
				var oldValue = ItemsSource;
				if (oldValue != value)
				{
					_ItemsSource = value;
					OnPropertyUpdated("ItemsSource", oldValue, ItemsSource);
				}
			}
		}

		/// <summary>
		/// Gets/sets what properties (by name) are included in the
		/// series that are created.
		/// </summary>
		/// <remarks>
		/// Exact path value can also be used to representing target properties. If property is found in <see cref="ExcludedProperties"/> list, an <b>InvalidOperationException</b> is thrown.
		/// </remarks>
		public string[] IncludedProperties
		{
			get { return _includedProperties; }
			// The array is compared by reference. Assigning a new array with the same names still
			// notifies, but editing the current array in place raises nothing.
			set
			{
				string[] oldValue = _includedProperties;
				_includedProperties = value;
				if (oldValue != _includedProperties)
					OnPropertyUpdated(IncludedPropertiesPropertyName, oldValue, _includedProperties);
			}
		}
		internal const string IncludedPropertiesPropertyName = "IncludedProperties";

		/// <summary>
		/// Gets/sets what properties (by name) are excluded from the
		/// series that are created.
		/// </summary>
		/// <remarks>
		/// Exact path value can also be used to representing target properties. If property is found in <see cref="IncludedProperties"/> list, an <b>InvalidOperationException</b> is thrown.
		/// </remarks>
		public string[] ExcludedProperties
		{
			get { return _excludedProperties; }
			// This uses the same reference rule as IncludedProperties: a new array notifies, and
			// in-place edits do not.
			set
			{
				string[] oldValue = _excludedProperties;
				_excludedProperties = value;
				if (oldValue != _excludedProperties)
					OnPropertyUpdated(ExcludedPropertiesPropertyName, oldValue, _excludedProperties);
			}
		}
		internal const string ExcludedPropertiesPropertyName = "ExcludedProperties";

		/// <summary>
		/// Gets or sets the type of the chart.
		/// </summary>
		public ShapeChartType ChartType
		{
			get { return this._ChartType; }
			set
			{
				// The comparison comes before the old value is read, so an unchanged ChartType
				// never triggers a rebuild.
				if (value != _ChartType)
				{
					ShapeChartType oldValue = ChartType;
					_ChartType = value;
					OnPropertyUpdated(ChartTypePropertyName, oldValue, ChartType);
				}
			}
		}

		/// <summary>
		/// Gets/sets the brushes used to color the series.
		/// </summary>
		/// <value>A <see cref="Synetors.BrushCollection"/> object.</value>
		public Synetors.BrushCollection Brushes
		{
			get { return _Brushes; }
			set
			{
				var oldValue = Brushes;
				if (oldValue != value)
				{
					_Brushes = value;
					OnPropertyUpdated("Brushes", oldValue, Brushes);
				}
			}
		}

		/// <summary>
		/// Gets/sets the outline brushes used to color the series.
		/// </summary>
		/// <value>A <see cref="Synetors.BrushCollection"/> object.</value>
		public Synetors.BrushCollection Outlines
		{
			get { return _Outlines; }
			set
			{
				var oldValue = Outlines;
				if (oldValue != value)
				{
					_Outlines = value;
					OnPropertyUpdated("Outlines", oldValue, Outlines);
				}
			}
		}

		/// <summary>
		/// Gets/sets the <see cref="Legend"/> of the <see cref="ShapeChart"/>.
		/// </summary>
		public Legend Legend
		{
			get { return _Legend; }
			set
			{
				var oldValue = Legend;
				if (oldValue != value)
				{
					_Legend = value;
					OnPropertyUpdated("Legend", oldValue, Legend);
				}
			}
		}

		/// <summary>
		/// Gets/sets a value indicating whether render horizontal zooming.
		/// </summary>
		/// <value><c>true</c> if horizontal zooming is rendered; otherwise, <c>false</c>.</value>
		/// <returns>
		/// true if horizontal zooming is enabled; otherwise, false. The default is true
		/// </returns>
		public bool HorizontalZoomable
		{
			get { return _HorizontalZoomable; }
			set
			{
				var oldValue = HorizontalZoomable;
				if (value != oldValue)
				{
					_HorizontalZoomable = value;
					OnPropertyUpdated("HorizontalZoomable", oldValue, HorizontalZoomable);
				}
			}
		}

		/// <summary>
		/// Gets/sets a value indicating whether render vertical zooming.
		/// </summary>
		/// <value><c>true</c> if vertical zooming is rendered; otherwise, <c>false</c>.</value>
		/// <returns>
		/// true if vertical zooming is rendered; otherwise, false. The default is true
		/// </returns>
		public bool VerticalZoomable
		{
			get { return _VerticalZoomable; }
			set
			{
				var oldValue = VerticalZoomable;
				if (value != oldValue)
				{
					_VerticalZoomable = value;
					OnPropertyUpdated("VerticalZoomable", oldValue, VerticalZoomable);
				}
			}
		}

		/// <summary>
		/// Gets/sets the window rectangle component of the chart.
		/// </summary>
		/// <value>The <see cref="Rect"/> used by the window component of <see cref="ShapeChart"/>.</value>
		public Rect WindowRect
		{
			get { return this._WindowRect; }
			set
			{
				Rect oldValue = WindowRect;
				if (value != oldValue)
				{
					_WindowRect = value;
					OnPropertyUpdated(WindowRectPropertyName, oldValue, WindowRect);
				}
			}
		}

		/// <summary>
		/// Gets the visible viewport rectangle of <see cref="ShapeChart"/>.
		/// </summary>
		/// <value>The <see cref="Rect"/> used by the viewport of <see cref="ShapeChart"/>.</value>
		public Rect Viewport
		{
			get
			{
				// This returns Rect.Empty until a chart is attached. The conversion methods then
				// pass Rect.Empty into ScalerParams.
				if (DataChart == null) 
					return Rect.Empty;
				return DataChart.ViewportRect;
			}
		}

		/// <summary>
		/// Gets/sets the <see cref="Title"/> of the <see cref="ShapeChart"/>.
		/// </summary>
		public string Title
		{
			get { return _Title; }
			set
			{
				var oldValue = Title;
				if (value != oldValue)
				{
					_Title = value;
					OnPropertyUpdated(TitlePropertyName, oldValue, Title);
				}
			}
		}

		/// <summary>
		/// Gets/sets the <see cref="Subtitle"/> of the <see cref="ShapeChart"/>.
		/// </summary>
		public string Subtitle
		{
			get { return _Subtitle; }
			set
			{
				var oldValue = Subtitle;
				if (value != oldValue)
				{
					_Subtitle = value;
					OnPropertyUpdated(SubtitlePropertyName, oldValue, Subtitle);
				}
			}
		}

		/// <summary>
		/// Gets/sets the alignment of chart title.
		/// </summary>
		/// <value>The alignment of the chart title expressed as a <see cref="HorizontalAlignment"/> value.</value>
		public HorizontalAlignment TitleAlignment
		{
			get { return _TitleAlignment; }
			set
			{
				HorizontalAlignment oldValue = TitleAlignment;
				if (oldValue != value)
				{
					_TitleAlignment = value;
					OnPropertyUpdated(TitleAlignmentPropertyName, oldValue, TitleAlignment);
				}
			}
		}

		/// <summary>
		/// Gets/sets the alignment of chart subtitle.
		/// </summary>
		/// <value>The alignment of the chart subtitle expressed as a <see cref="HorizontalAlignment"/> value.</value>
		public HorizontalAlignment SubtitleAlignment
		{
			get { return _SubtitleAlignment; }
			set
			{
				HorizontalAlignment oldValue = SubtitleAlignment;
				if (oldValue != value)
				{
					_SubtitleAlignment = value;
					OnPropertyUpdated(SubtitleAlignmentPropertyName, oldValue, SubtitleAlignment);
				}
			}
		}

		/// <summary>
		/// Gets/sets a value determining how to treat unknown data events. Default is <see cref="UnknownValuePlotting.DontPlot"/>.
		/// </summary>
		public UnknownValuePlotting UnknownValuePlotting
		{
			get { return _UnknownValuePlotting; }
			set
			{
				var oldValue = UnknownValuePlotting;
				if (value != oldValue)
				{
					_UnknownValuePlotting = value;
					OnPropertyUpdated(UnknownValuePlottingPropertyName, oldValue, UnknownValuePlotting);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the interval value. <see cref="ShapeChart"/> uses this value to set the DataInterval on the underlying XAxis.
		/// </summary>
		/// <value>The X axis interval.</value>
		/// <remarks>
		/// Interval is the value in using the scale between axis labels.  When setting the value and an internal XAxis is in place, the
		/// value will be set on the internal XAxis object right away.
		/// </remarks>
		public double XAxisInterval
		{
			get { return _XAxisInterval; }
			set
			{
				var oldValue = XAxisInterval;
				if (value != oldValue)
				{
					_XAxisInterval = value;
					OnPropertyUpdated(XAxisIntervalPropertyName, oldValue, XAxisInterval);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the minor interval value. <see cref="ShapeChart"/> uses this value to set the MinorInterval on the underlying XAxis.
		/// </summary>
		/// <value>The X axis minor interval.</value>
		public double XAxisMinorInterval
		{
			get { return _XAxisMinorInterval; }
			set
			{
				var oldValue = XAxisMinorInterval;
				if (value != oldValue)
				{
					_XAxisMinorInterval = value;
					OnPropertyUpdated(XAxisMinorIntervalPropertyName, oldValue, XAxisMinorInterval);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the interval value. <see cref="ShapeChart"/> uses this value to set the DataInterval on the underlying YAxis.
		/// </summary>
		/// <value>The Y axis interval.</value>
		/// <remarks>
		/// Interval is the value in using the scale between axis labels.  When setting the value and an internal YAxis is in place, the
		/// value will be set on the internal YAxis object right away.
		/// </remarks>
		public double YAxisInterval
		{
			get { return _YAxisInterval; }
			set
			{
				var oldValue = YAxisInterval;
				if (value != oldValue)
				{
					_YAxisInterval = value;
					OnPropertyUpdated(YAxisIntervalPropertyName, oldValue, YAxisInterval);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the YAxis property should be logarithmic. <see cref="ShapeChart"/> uses this value to set 
		/// the IsLogarithmic on the underlying YAxis.
		/// </summary>
		/// <value><c>true</c> if [y axis is logarithmic]; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// Determines whether to display axis labels on a logarithmic scale or a standard linear scale.  Logarithmic scale requires that max and min
		/// values be greater than 0.
		/// </remarks>
		public bool YAxisIsLogarithmic
		{
			get { return _YAxisIsLogarithmic; }
			set
			{
				var oldValue = YAxisIsLogarithmic;
				if (value != oldValue)
				{
					_YAxisIsLogarithmic = value;
					OnPropertyUpdated(YAxisIsLogarithmicPropertyName, oldValue, YAxisIsLogarithmic);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the base for calculations pertaining to displaying the y axis labels.
		/// <see cref="ShapeChart"/> uses this value to set the LogarithmBase on the underlying YAxis.
		/// </summary>
		/// <value>The Y axis logarithm base.</value>
		public int YAxisLogarithmBase
		{
			get { return _YAxisLogarithmBase; }
			set
			{
				var oldValue = YAxisLogarithmBase;
				if (value != oldValue)
				{
					_YAxisLogarithmBase = value;
					OnPropertyUpdated(YAxisLogarithmBasePropertyName, oldValue, YAxisLogarithmBase);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the minimum value of the YAxis property.
		/// </summary>
		/// <value>The Y axis minimum value.</value>
		/// <remarks>
		/// The min value on the y axis.  By default the min and max values are determined by the underlying data.  This property allows the axis to 
		/// start at a certain value, provided that all the displayed values are at least as great as this number.
		/// </remarks>
		public double YAxisMinimumValue
		{
			get { return _YAxisMinimumValue; }
			set
			{
				var oldValue = YAxisMinimumValue;
				if (value != oldValue)
				{
					// The same NaN rule as XAxisMinimumValue applies: a repeated NaN always
					// notifies and is always pushed to YAxis.
					_YAxisMinimumValue = value;
					OnPropertyUpdated(YAxisMinimumValuePropertyName, oldValue, YAxisMinimumValue);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the maximum value of the YAxis property.
		/// </summary>
		/// <value>The Y axis maximum value.</value>
		/// <remarks>
		/// The max value on the y axis.  By default the min and max values are determined by the underlying data.  This property allows the axis to 
		/// start at a certain value, provided that all the displayed values are at least as great as this number.
		/// </remarks>
		public double YAxisMaximumValue
		{
			get { return _YAxisMaximumValue; }
			set
			{
				var oldValue = YAxisMaximumValue;
				if (value != oldValue)
				{
					_YAxisMaximumValue = value;
					OnPropertyUpdated(YAxisMaximumValuePropertyName, oldValue, YAxisMaximumValue);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the minor interval value. <see cref="ShapeChart"/> uses this value to set the MinorInterval on the underlying YAxis.
		/// </summary>
		/// <value>The Y axis minor interval.</value>
		public double YAxisMinorInterval
		{
			get { return _YAxisMinorInterval; }
			set
			{
				var oldValue = YAxisMinorInterval;
				if (value != oldValue)
				{
					_YAxisMinorInterval = value;
					OnPropertyUpdated(YAxisMinorIntervalPropertyName, oldValue, YAxisMinorInterval);
				}
			}
		}

		/// <summary>
		/// Gets/sets the axis label component of the x-Axis.
		/// </summary>
		/// <value>A value indicating the axis label component of the x-Axis</value>
		public object XAxisLabel
		{
			get { return _XAxisLabel; }
			set
			{
				object oldValue = XAxisLabel;
				if (value != oldValue)
				{
					_XAxisLabel = value;
					OnPropertyUpdated(XAxisLabelPropertyName, oldValue, XAxisLabel);
				}
			}
		}

		/// <summary>
		/// Gets/sets the axis label component of the y-Axis.
		/// </summary>
		/// <value>The axis label component of the y-Axis</value>
		public object YAxisLabel
		{
			get { return _YAxisLabel; }
			set
			{
				object oldValue = YAxisLabel;
				if (value != oldValue)
				{
					_YAxisLabel = value;
					OnPropertyUpdated(YAxisLabelPropertyName, oldValue, YAxisLabel);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the brush for the major gridline and tick stroke of the x-Axis.
		/// </summary>
		/// <value>The major gridline and tick stroke for the x-Axis.</value>
		public Brush XAxisMajorStroke
		{
			get { return _XAxisMajorStroke; }
			set
			{
				Brush oldValue = XAxisMajorStroke;
				if (value != oldValue)
				{
					_XAxisMajorStroke = value;
					OnPropertyUpdated(XAxisMajorStrokePropertyName, oldValue, XAxisMajorStroke);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the brush for the major gridline and tick stroke of the y-Axis.
		/// </summary>
		/// <value>The major gridline and tick stroke for the y-Axis.</value>
		public Brush YAxisMajorStroke
		{
			get { return _YAxisMajorStroke; }
			set
			{
				Brush oldValue = YAxisMajorStroke;
				if (value != oldValue)
				{
					_YAxisMajorStroke = value;
					OnPropertyUpdated(YAxisMajorStrokePropertyName, oldValue, YAxisMajorStroke);
				}
			}
		}

		/// <summary>
		/// Gets/sets the major gridline and tick thickness of the x-Axis.
		/// </summary>
		/// <value>The major gridline and tick thickness of the x-Axis.</value>
		public double XAxisMajorStrokeThickness
		{
			get { return _XAxisMajorStrokeThickness; }
			set
			{
				var oldValue = XAxisMajorStrokeThickness;
				if (value != oldValue)
				{
					_XAxisMajorStrokeThickness = value;
					OnPropertyUpdated(XAxisMajorStrokeThicknessPropertyName, oldValue, XAxisMajorStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the major gridline and tick thickness of the y-Axis.
		/// </summary>
		/// <value>The major gridline and tick thickness of the y-Axis.</value>
		public double YAxisMajorStrokeThickness
		{
			get { return _YAxisMajorStrokeThickness; }
			set
			{
				var oldValue = YAxisMajorStrokeThickness;
				if (value != oldValue)
				{
					_YAxisMajorStrokeThickness = value;
					OnPropertyUpdated(YAxisMajorStrokeThicknessPropertyName, oldValue, YAxisMajorStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the minor gridline and tick thickness of the x-Axis.
		/// </summary>
		/// <value>A value including the minor gridline and tick thickness of the x-Axis.</value>
		public double XAxisMinorStrokeThickness
		{
			get { return _XAxisMinorStrokeThickness; }
			set
			{
				var oldValue = XAxisMinorStrokeThickness;
				if (value != oldValue)
				{
					_XAxisMinorStrokeThickness = value;
					OnPropertyUpdated(XAxisMinorStrokeThicknessPropertyName, oldValue, XAxisMinorStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the minor gridline and tick thickness of the y-Axis.
		/// </summary>
		/// <value>A value representing the minor gridline and tick thickness of the y-Axis.</value>
		public double YAxisMinorStrokeThickness
		{
			get { return _YAxisMinorStrokeThickness; }
			set
			{
				var oldValue = YAxisMinorStrokeThickness;
				if (value != oldValue)
				{
					_YAxisMinorStrokeThickness = value;
					OnPropertyUpdated(YAxisMinorStrokeThicknessPropertyName, oldValue, YAxisMinorStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the interlacing brush background of the odd intervals of the x-Axis.
		/// </summary>
		/// <value>A value specifying the interlacing brush background of the odd intervals of the x-Axis.</value>
		public Brush XAxisStrip
		{
			get { return _XAxisStrip; }
			set
			{
				Brush oldValue = XAxisStrip;
				if (value != oldValue)
				{
					_XAxisStrip = value;
					OnPropertyUpdated(XAxisStripPropertyName, oldValue, XAxisStrip);
				}
			}
		}

		/// <summary>
		/// Gets/sets the interlacing brush background of the odd intervals of the y-Axis.
		/// </summary>
		/// <value>A value specifying the interlacing brush background of the odd intervals of the y-Axis.</value>
		public Brush YAxisStrip
		{
			get { return _YAxisStrip; }
			set
			{
				Brush oldValue = YAxisStrip;
				if (value != oldValue)
				{
					_YAxisStrip = value;
					OnPropertyUpdated(YAxisStripPropertyName, oldValue, YAxisStrip);
				}
			}
		}

		/// <summary>
		/// Gets/sets the stroke brush of the line of the x-Axis.
		/// </summary>
		/// <value>The stroke brush of the line of the x-Axis.</value>
		public Brush XAxisStroke
		{
			get { return _XAxisStroke; }
			set
			{
				Brush oldValue = XAxisStroke;
				if (value != oldValue)
				{
					_XAxisStroke = value;
					OnPropertyUpdated(XAxisStrokePropertyName, oldValue, XAxisStroke);
				}
			}
		}

		/// <summary>
		/// Gets/sets the stroke brush of the line of the y-Axis.
		/// </summary>
		/// <value>The stroke brush of the line of the y-Axis.</value>
		public Brush YAxisStroke
		{
			get { return _YAxisStroke; }
			set
			{
				Brush oldValue = YAxisStroke;
				if (value != oldValue)
				{
					_YAxisStroke = value;
					OnPropertyUpdated(YAxisStrokePropertyName, oldValue, YAxisStroke);
				}
			}
		}

		/// <summary>
		/// Gets/sets the thickness of the line of the x-Axis.
		/// </summary>
		/// <value>The thickness of the line of the x-Axis.</value>
		public double XAxisStrokeThickness
		{
			get { return _XAxisStrokeThickness; }
			set
			{
				var oldValue = XAxisStrokeThickness;
				if (value != oldValue)
				{
					_XAxisStrokeThickness = value;
					OnPropertyUpdated(XAxisStrokeThicknessPropertyName, oldValue, XAxisStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the thickness of the line of the y-Axis.
		/// </summary>
		/// <value>The thickness of the line of the y-Axis.</value>
		public double YAxisStrokeThickness
		{
			get { return _YAxisStrokeThickness; }
			set
			{
				var oldValue = YAxisStrokeThickness;
				if (value != oldValue)
				{
					_YAxisStrokeThickness = value;
					OnPropertyUpdated(YAxisStrokeThicknessPropertyName, oldValue, YAxisStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the length of the tick associated with the x-Axis.
		/// </summary>
		public double XAxisTickLength
		{
			get { return _XAxisTickLength; }
			set
			{
				var oldValue = XAxisTickLength;
				if (value != oldValue)
				{
					_XAxisTickLength = value;
					OnPropertyUpdated(XAxisTickLengthPropertyName, oldValue, XAxisTickLength);
				}
			}
		}

		/// <summary>
		/// Gets/sets the length of the tick associated with the y-Axis.
		/// </summary>
		public double YAxisTickLength
		{
			get { return _YAxisTickLength; }
			set
			{
				var oldValue = YAxisTickLength;
				if (value != oldValue)
				{
					_YAxisTickLength = value;
					OnPropertyUpdated(YAxisTickLengthPropertyName, oldValue, YAxisTickLength);
				}
			}
		}

		/// <summary>
		/// Gets/sets the stroke brush of the tick of the x-Axis.
		/// </summary>
		/// <value>The stroke brush of the tick of the x-Axis.</value>
		public Brush XAxisTickStroke
		{
			get { return _XAxisTickStroke; }
			set
			{
				Brush oldValue = XAxisTickStroke;
				if (value != oldValue)
				{
					_XAxisTickStroke = value;
					OnPropertyUpdated(XAxisTickStrokePropertyName, oldValue, XAxisTickStroke);
				}
			}
		}

		/// <summary>
		/// Gets/sets the stroke brush of the tick of the y-Axis.
		/// </summary>
		/// <value>The stroke brush of the tick of the y-Axis.</value>
		public Brush YAxisTickStroke
		{
			get { return _YAxisTickStroke; }
			set
			{
				Brush oldValue = YAxisTickStroke;
				if (value != oldValue)
				{
					_YAxisTickStroke = value;
					OnPropertyUpdated(YAxisTickStrokePropertyName, oldValue, YAxisTickStroke);
				}
			}
		}

		/// <summary>
		/// Gets/sets the thickness of the tick of the x-Axis.
		/// </summary>
		/// <value>The thickness of the tick of the x-Axis.</value>
		public double XAxisTickStrokeThickness
		{
			get { return _XAxisTickStrokeThickness; }
			set
			{
				var oldValue = XAxisTickStrokeThickness;
				if (value != oldValue)
				{
					_XAxisTickStrokeThickness = value;
					OnPropertyUpdated(XAxisTickStrokeThicknessPropertyName, oldValue, XAxisTickStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the thickness of the tick of the y-Axis.
		/// </summary>
		/// <value>The thickness of the tick of the y-Axis.</value>
		public double YAxisTickStrokeThickness
		{
			get { return _YAxisTickStrokeThickness; }
			set
			{
				var oldValue = YAxisTickStrokeThickness;
				if (value != oldValue)
				{
					_YAxisTickStrokeThickness = value;
					OnPropertyUpdated(YAxisTickStrokeThicknessPropertyName, oldValue, YAxisTickStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Gets/sets the title of the x-Axis.
		/// </summary>
		/// <value>The title of the x-Axis.</value>
		public string XAxisTitle
		{
			get { return _XAxisTitle; }
			set
			{
				var oldValue = XAxisTitle;
				if (value != oldValue)
				{
					_XAxisTitle = value;
					OnPropertyUpdated(XAxisTitlePropertyName, oldValue, XAxisTitle);
				}
			}
		}

		/// <summary>
		/// Gets/sets the title of the y-Axis.
		/// </summary>
		/// <value>The title of the y-Axis.</value>
		public string YAxisTitle
		{
			get { return _YAxisTitle; }
			set
			{
				var oldValue = YAxisTitle;
				if (value != oldValue)
				{
					_YAxisTitle = value;
					OnPropertyUpdated(YAxisTitlePropertyName, oldValue, YAxisTitle);
				}
			}
		}

		/// <summary>
		/// Gets/sets a brush that describes the stroke of the line between the major intervals of the x-Axis.
		/// </summary>
		/// <value>A brush that describes the stroke of the line between the major intervals of the x-Axis.</value>
		public Brush XAxisMinorStroke
		{
			get { return _XAxisMinorStroke; }
			set
			{
				Brush oldValue = XAxisMinorStroke;
				if (value != oldValue)
				{
					_XAxisMinorStroke = value;
					OnPropertyUpdated(XAxisMinorStrokePropertyName, oldValue, XAxisMinorStroke);
				}
			}
		}

		/// <summary>
		/// Gets/sets a brush that describes the stroke of the line between the major intervals of the y-Axis.
		/// </summary>
		/// <value>A brush that describes the stroke of the line between the major intervals of the y-Axis</value>
		public Brush YAxisMinorStroke
		{
			get { return _YAxisMinorStroke; }
			set
			{
				Brush oldValue = YAxisMinorStroke;
				if (value != oldValue)
				{
					_YAxisMinorStroke = value;
					OnPropertyUpdated(YAxisMinorStrokePropertyName, oldValue, YAxisMinorStroke);
				}
			}
		}

		/// <summary>
		/// Gets/sets the angle of the label display for the x-Axis.
		/// </summary>
		/// <value>The angle of the label display for the x-Axis.</value>
		public double XAxisLabelAngle
		{
			get { return _XAxisLabelAngle; }
			set
			{
				var oldValue = XAxisLabelAngle;
				if (value != oldValue)
				{
					_XAxisLabelAngle = value;
					OnPropertyUpdated(XAxisLabelAnglePropertyName, oldValue, XAxisLabelAngle);
				}
			}
		}

		/// <summary>
		/// Gets/sets the angle of the label display for the y-Axis.
		/// </summary>
		/// <value>The angle of the label display for the y-Axis.</value>
		public double YAxisLabelAngle
		{
			get { return _YAxisLabelAngle; }
			set
			{
				var oldValue = YAxisLabelAngle;
				if (value != oldValue)
				{
					_YAxisLabelAngle = value;
					OnPropertyUpdated(YAxisLabelAnglePropertyName, oldValue, YAxisLabelAngle);
				}
			}
		}

		/// <summary>
		/// Gets/sets the extent of the label display for the x-Axis.
		/// </summary>
		/// <value>The extent of the label display for the x-Axis.</value>
		public double XAxisExtent
		{
			get { return _XAxisExtent; }
			set
			{
				var oldValue = XAxisExtent;
				if (value != oldValue)
				{
					_XAxisExtent = value;
					OnPropertyUpdated(XAxisExtentPropertyName, oldValue, XAxisExtent);
				}
			}
		}

		/// <summary>
		/// Gets/sets the extent of the label display for the y-Axis.
		/// </summary>
		/// <value>The extent of the label display for the y-Axis.</value>
		public double YAxisExtent
		{
			get { return _YAxisExtent; }
			set
			{
				var oldValue = YAxisExtent;
				if (value != oldValue)
				{
					_YAxisExtent = value;
					OnPropertyUpdated(YAxisExtentPropertyName, oldValue, YAxisExtent);
				}
			}
		}

		/// <summary>
		/// Gets/sets the angle of the title of the x-Axis.
		/// </summary>
		/// <value>The angle of the title of the x-Axis.</value>
		public double XAxisTitleAngle
		{
			get { return _XAxisTitleAngle; }
			set
			{
				var oldValue = XAxisTitleAngle;
				if (value != oldValue)
				{
					_XAxisTitleAngle = value;
					OnPropertyUpdated(XAxisTitleAnglePropertyName, oldValue, XAxisTitleAngle);
				}
			}
		}

		/// <summary>
		/// Gets/sets the angle of the title of the y-Axis.
		/// </summary>
		/// <value>The angle of the title of the y-Axis.</value>
		public double YAxisTitleAngle
		{
			get { return _YAxisTitleAngle; }
			set
			{
				var oldValue = YAxisTitleAngle;
				if (value != oldValue)
				{
					_YAxisTitleAngle = value;
					OnPropertyUpdated(YAxisTitleAnglePropertyName, oldValue, YAxisTitleAngle);
				}
			}
		}

		/// <summary>
		/// Gets the actual min value on the XAxis.
		/// </summary>
		/// <remarks>
		/// The actual min value on the  x axis selected to be displayed by the axis for rendering purposes.
		/// </remarks>
		public double XAxisActualMinimum
		{
			// The value is read live from the axis. Change notification comes from
			// HandleXAxisPropertyChanged relaying ActualMinimumValue.
			get { return this.XAxis.ActualMinimumValue; }
		}

		/// <summary>
		/// Gets the actual max value on the XAxis.
		/// </summary>
		/// <remarks>
		/// The actual max value on the  x axis selected to be displayed by the axis for rendering purposes.
		/// </remarks>
		public double XAxisActualMaximum
		{
			get { return this.XAxis.ActualMaximumValue; }
		}

		/// <summary>
		/// Gets the actual min value on the YAxis.
		/// </summary>
		/// <remarks>
		/// The actual min value on the  y axis selected to be displayed by the axis for rendering purposes.
		/// </remarks>
		public double YAxisActualMinimum
		{
			// The value is read live from YAxis. HandleYAxisPropertyChanged relays its change
			// notifications.
			get { return this.YAxis.ActualMinimumValue; }
		}

		/// <summary>
		/// Gets the actual max value on the YAxis.
		/// </summary>
		/// <remarks>
		/// The actual max value on the  y axis selected to be displayed by the axis for rendering purposes.
		/// </remarks>
		public double YAxisActualMaximum
		{
			get { return this.YAxis.ActualMaximumValue; }
		}

		/// <summary>
		/// A value that indicates levels of details to be drawn in the series segments.
		/// </summary>
		/// <remarks>
		/// Use this property of a series to have direct control over the level of details drawn in the series segments.
		/// </remarks>
		public double Resolution 
		{ 
			get
			{
				return _Resolution;
			}
			set
			{
				var oldValue = Resolution;
				if (value != oldValue)
				{
					_Resolution = value;
					OnPropertyUpdated(ResolutionPropertyName, oldValue, Resolution);
				}
			}
		}

		/// <summary>
		/// A value that indicates the series' outline thickness, also known as border thickness.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use this property of a series to have direct control over the thickness of the series' outline thickness.
		/// This property is applicable to XamScatterLineSeries and XamScatterSplineSeries independently, on the other hand for
		/// XamScatterAreaSeries, Outline property also being applicable its corresponding visual feature represents both inner and outer
		/// colors. Additionally, the transparency of the Outline and Thickness range both from Min to Max double values.
		/// </p>
		/// <para class="body">
		/// When the Thickness property is set, it affects both the inner and outer colors of the XamScatterAreaSeries. Additionally,
		/// the transparency of both the Outline and Thickness properties range from 0.0 to 1.0.
		/// </para>
		/// <para class="note"><span class="note">Note: </span>In order for this property to have a value different from 0,
		/// <b>Outline</b> property must have a corresponding valid color. Otherwise the <b>Thickness</b> is not applied.
		/// </para>
		/// </remarks>
		public double Thickness { 
			get
			{
				return _Thickness;
			}
			set
			{
				var oldValue = Thickness;
				if (value != oldValue)
				{
					_Thickness = value;
					OnPropertyUpdated(ThicknessPropertyName, oldValue, Thickness);
				}
			}
		}
		
		/// <summary>
		/// When used, chart series (e.g point zeries) having multiple internal MarkerTypes may be visualized in different ways.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When an series has more than one markers, the first one is used as a default <see cref="MarkerType"/>. In the case of scatter point series,
		/// each point of the series is visualized with the same marker type, which is the first member of the collection. On the other hand, if more than one <see cref="MarkerType"/>
		/// is present in the <see cref="MarkerTypes"/> collection, the different marker type for each point of the series should be used. To accomplish
		/// this the corresponding series internally uses the <see cref="Synetors.ArrayUtil"/>.<see cref="Synetors.ArrayUtil.ElementAtMod{T}"/> method.
		/// </para>
		/// </remarks>
		public MarkerTypeCollection MarkerTypes
		{
			get { return _MarkerTypes; }
			set
			{
				var oldValue = MarkerTypes;
				if (value != oldValue)
				{
					_MarkerTypes = value;
					OnPropertyUpdated(MarkerTypesPropertyName, oldValue, MarkerTypes);
				}
			}
		}

		/// <summary>
		/// Gets/sets the marker fill brush collection of the chart.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>MarkerBrushes</b> accommodates a collection of Brush-derived objects to be
		/// used to fill the corresponding series markers. The number of elements is not limited and they are 
		/// resolved cyclically.</p>
		/// <para>
		/// <seealso cref="MarkerOutlines"/>
		/// </para>
		/// </remarks>
		/// <value>A <see cref="Synetors.BrushCollection"/> value containing the markers fill brushes for series.</value>
		public Synetors.BrushCollection MarkerBrushes
		{
			get
			{
				return _MarkerBrushes;
			}
			set
			{
				var oldValue = MarkerBrushes;
				if (value != oldValue)
				{
					_MarkerBrushes = value;
					OnPropertyUpdated(MarkerBrushesPropertyName, oldValue, MarkerBrushes);
				}
			}
		}

		/// <summary>
		/// Gets/sets the marker outline brush collection of the chart.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>MarkerOutlines</b> accommodates a collection of Brush-derived objects to be
		/// used to fill the outline of corresponding series markers. The number of elements is not limited and they are 
		/// resolved cyclically.</p>
		/// <para>
		/// <seealso cref="MarkerBrushes"/>
		/// </para>
		/// </remarks>
		/// <value>A <see cref="Synetors.BrushCollection"/> value containing the markers outline brushes for series.</value>
		public Synetors.BrushCollection MarkerOutlines
		{
			get
			{
				return _MarkerOutlines;
			}
			set
			{
				var oldValue = MarkerOutlines;
				// object.Equals treats two nulls as equal and otherwise defers to the collection's
				// Equals, so whether this notifies depends on that override.
				if (!object.Equals(value, oldValue))
				{
					_MarkerOutlines = value;
					OnPropertyUpdated(MarkerOutlinesPropertyName, oldValue, MarkerOutlines);
				}
			}
		}

		/// <summary>
		/// Gets/sets the x-Axis inversion.
		/// </summary>
		/// <value>
		/// <c>true</c> if x-Axis scale is inverted; otherwise, <c>false</c>.
		/// </value>
		public bool XAxisInverted
		{
			get
			{
				return _XAxisInverted;
			}
			set
			{
				var oldValue = XAxisInverted;
				if (value != oldValue)
				{
					_XAxisInverted = value;
					OnPropertyUpdated(XAxisInvertedPropertyName, oldValue, XAxisInverted);
				}
			}
		}

		/// <summary>
		/// Gets/sets the y-Axis inversion.
		/// </summary>
		/// <value>
		/// <c>true</c> if y-Axis scale is inverted; otherwise, <c>false</c>.
		/// </value>
		public bool YAxisInverted
		{
			get
			{
				return _YAxisInverted;
			}
			set
			{
				var oldValue = YAxisInverted;
				if (value != oldValue)
				{
					_YAxisInverted = value;
					OnPropertyUpdated(YAxisInvertedPropertyName, oldValue, YAxisInverted);
				}
			}
		}

		/// <summary>
		/// Gets/sets the horizontal alignment for the x-Axis title.
		/// </summary>
		[WidgetDefaultString("center")]
		public HorizontalAlignment XAxisTitleAlignment
		{
			get
			{
				return _XAxisTitleAlignment;
			}
			set
			{
				HorizontalAlignment oldValue = XAxisTitleAlignment;
				if (value != oldValue)
				{
					_XAxisTitleAlignment = value;
					OnPropertyUpdated(XAxisTitleAlignmentPropertyName, oldValue, XAxisTitleAlignment);
				}
			}
		}

		/// <summary>
		/// Gets/sets the vertical alignment for the y-Axis title.
		/// </summary>
		[WidgetDefaultString("center")]
		public VerticalAlignment YAxisTitleAlignment
		{
			get
			{
				return _YAxisTitleAlignment;
			}
			set
			{
				VerticalAlignment oldValue = YAxisTitleAlignment;
				if (value != oldValue)
				{
					_YAxisTitleAlignment = value;
					OnPropertyUpdated(YAxisTitleAlignmentPropertyName, oldValue, YAxisTitleAlignment);
				}
			}
		}

		/// <summary>
		/// Gets/sets the horizontal alignment for the labels of the x-axis.
		/// </summary>
		/// <value>
		/// The horizontal alignment of the labels on the x-Axis.
		/// </value>
		[WidgetDefaultString("center")]
		public HorizontalAlignment XAxisLabelHorizontalAlignment
		{
			get
			{
				return _XAxisLabelHorizontalAlignment;
			}
			set
			{
				HorizontalAlignment oldValue = XAxisLabelHorizontalAlignment;
				if (value != oldValue)
				{
					_XAxisLabelHorizontalAlignment = value;
					OnPropertyUpdated(XAxisLabelHorizontalAlignmentPropertyName, oldValue, XAxisLabelHorizontalAlignment);
				}
			}
		}

		/// <summary>
		/// Gets/sets the horizontal alignment for the labels of the y-axis.
		/// </summary>
		/// <value>
		/// The horizontal alignment of the labels of the y-Axis.
		/// </value>
		[WidgetDefaultString("right")]
		public HorizontalAlignment YAxisLabelHorizontalAlignment
		{
			get
			{
				return _YAxisLabelHorizontalAlignment;
			}
			set
			{
				HorizontalAlignment oldValue = YAxisLabelHorizontalAlignment;
				if (value != oldValue)
				{
					_YAxisLabelHorizontalAlignment = value;
					OnPropertyUpdated(YAxisLabelHorizontalAlignmentPropertyName, oldValue, YAxisLabelHorizontalAlignment);
				}
			}
		}

		/// <summary>
		/// Gets/sets the vertical alignment for the labels of the x-axis.
		/// </summary>
		/// <value>
		/// The vertical alignment of the labels of the x-axis.
		/// </value>
		[WidgetDefaultString("top")]
		public VerticalAlignment XAxisLabelVerticalAlignment
		{
			get
			{
				return _XAxisLabelVerticalAlignment;
			}
			set
			{
				VerticalAlignment oldValue = XAxisLabelVerticalAlignment;
				if (value != oldValue)
				{
					_XAxisLabelVerticalAlignment = value;
					OnPropertyUpdated(XAxisLabelVerticalAlignmentPropertyName, oldValue, XAxisLabelVerticalAlignment);
				}
			}
		}

		/// <summary>
		/// Gets/sets the vertical alignment for the labels of the y-axis.
		/// </summary>
		/// <value>
		/// The vertical alignment of the labels of the y-axis.
		/// </value>
		[WidgetDefaultString("center")]
		public VerticalAlignment YAxisLabelVerticalAlignment
		{
			get
			{
				return _YAxisLabelVerticalAlignment;
			}
			set
			{
				VerticalAlignment oldValue = YAxisLabelVerticalAlignment;
				if (value != oldValue)
				{
					_YAxisLabelVerticalAlignment = value;
					OnPropertyUpdated(YAxisLabelVerticalAlignmentPropertyName, oldValue, YAxisLabelVerticalAlignment);
				}
			}
		}

		/// <summary>
		/// Determines the visibility of the x-Axis labels.
		/// Gets/sets the visibility for the labels of the x-axis.
		/// </summary>
		/// <value>
		/// The visibility of the labels.
		/// </value>
		public Visibility XAxisLabelVisibility
		{
			get
			{
				return _XAxisLabelVisibility;
			}
			set
			{
				Visibility oldValue = XAxisLabelVisibility;
				if (value != oldValue)
				{
					_XAxisLabelVisibility = value;
					OnPropertyUpdated(XAxisLabelVisibilityPropertyName, oldValue, XAxisLabelVisibility);
				}
			}
		}

		/// <summary>
		/// Determines the visibility of the y-Axis labels.
		/// Gets/sets the visibility for the labels of the y-axis.
		/// </summary>
		/// <value>
		/// The visibility of the labels.
		/// </value>
		public Visibility YAxisLabelVisibility
		{
			get
			{
				return _YAxisLabelVisibility;
			}
			set
			{
				Visibility oldValue = YAxisLabelVisibility;
				if (value != oldValue)
				{
					_YAxisLabelVisibility = value;
					OnPropertyUpdated(YAxisLabelVisibilityPropertyName, oldValue, YAxisLabelVisibility);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the XAxis property should be logarithmic. <see cref="ShapeChart"/> uses this value to set 
		/// the IsLogarithmic on the underlying XAxis.
		/// </summary>
		/// <value><c>true</c> if [x axis is logarithmic]; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// Determines whether to display axis labels on a logarithmic scale or a standard linear scale.  Logarithmic scale requires that max and min
		/// values be greater than 0.
		/// </remarks>
		public bool XAxisIsLogarithmic
		{
			get { return this._XAxisIsLogarithmic; }
			set
			{
				var oldValue = XAxisIsLogarithmic;
				if (value != oldValue)
				{
					_XAxisIsLogarithmic = value;
					OnPropertyUpdated(XAxisIsLogarithmicPropertyName, oldValue, XAxisIsLogarithmic);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the base for calculations pertaining to displaying the x axis labels.
		/// <see cref="ShapeChart"/> uses this value to set the LogarithmBase on the underlying XAxis.
		/// </summary>
		/// <value>
		/// The X axis logarithm base.
		/// </value>
		public int XAxisLogarithmBase
		{
			get { return this._XAxisLogarithmBase; }
			set
			{
				var oldValue = XAxisLogarithmBase;
				if (value != oldValue)
				{
					_XAxisLogarithmBase = value;
					OnPropertyUpdated(XAxisLogarithmBasePropertyName, oldValue, XAxisLogarithmBase);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the minimum value of the XAxis property.
		/// </summary>
		/// <value>
		/// The X axis minimum value.
		/// </value>
		/// <remarks>
		/// The min value on the x axis.  By default the min and max values are determined by the underlying data.  This property allows the axis to 
		/// start at a certain value, provided that all the displayed values are at least as great as this number.
		/// </remarks>
		public double XAxisMinimumValue
		{
			get { return this._XAxisMinimumValue; }
			set
			{
				var oldValue = XAxisMinimumValue;
				// double.NaN != double.NaN is true, so assigning NaN notifies and pushes to the
				// axis every time, even when NaN is already stored.
				if (value != oldValue)
				{
					_XAxisMinimumValue = value;
					OnPropertyUpdated(XAxisMinimumValuePropertyName, oldValue, XAxisMinimumValue);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the maximum value of the XAxis property.
		/// </summary>
		/// <value>
		/// The X axis maximum value.
		/// </value>
		/// <remarks>
		/// The max value on the x axis.  By default the min and max values are determined by the underlying data.  This property allows the axis to 
		/// start at a certain value, provided that all the displayed values are at least as great as this number.
		/// </remarks>
		public double XAxisMaximumValue
		{
			get { return this._XAxisMaximumValue; }
			set
			{
				var oldValue = XAxisMaximumValue;
				if (value != oldValue)
				{
					_XAxisMaximumValue = value;
					OnPropertyUpdated(XAxisMaximumValuePropertyName, oldValue, XAxisMaximumValue);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the XamDataChart to use in the main panel.  This property is not meant to be user settable,
		/// but is provided in the case where a custom style will be supplied.
		/// </summary>
		/// <value>
		/// A value indicating the custom XamDataChart to use in the main panel
		/// </value>
		/// <remarks>
		/// This is an area provided in case a custom ControlTemplate is applied.  Typically this path will not be used by a user of ShapeChart.
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[WpfSuppressWidgetMember]
		public XamDataChart DataChart
		{
			// Assigning a different chart releases the previous one and initializes the new one
			// through OnPropertyUpdated. Reassigning the same instance does nothing.
			get { return this._DataChart; }
			internal set
			{
				var oldValue = DataChart;
				if (oldValue != value)
				{
					_DataChart = value;
					OnPropertyUpdated(DataChartPropertyName, oldValue, DataChart);
				}
			}
		}
		#endregion //Property Implementations

		#region Axes

		internal NumericXAxis XAxis { get; set; }

		internal NumericYAxis YAxis { get; set; }

		#endregion

		#region Miscellaneous

		public void NotifyResized()
		{
		}

		/// <summary>
		/// The adapter is assigned only in the constructor. It turns ItemsSource into the
		/// DataSeries collection that drives every rebuild.
		/// </summary>
		private DataAdapters.Implementation.DataSeriesAdapter DataAdapter { get; set; }

		#endregion // Miscellaneous
		#region INotifyPropertyChanged implementation

		public event PropertyChangedEventHandler PropertyChanged;
		void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion	// INotifyPropertyChanged implementation

		#region Virtuals

		/// <summary>
		/// Any ChartType other than Chart applies to every data series, whatever the adapter
		/// suggested. Chart means follow each data series' suggestion. A suggestion without a
		/// branch falls back to ScatterPoint, so in that mode this never returns Chart.
		/// </summary>
		internal virtual ShapeChartType GetActualChartType(DataSeries ds)
		{
			if (ChartType != ShapeChartType.Chart)
				return ChartType;

			if (ds.SuggestedSeries == DataSeriesType.Point)
				return ShapeChartType.ScatterPoint;

			if (ds.SuggestedSeries == DataSeriesType.Line)
				return ShapeChartType.ScatterLine;

			if (ds.SuggestedSeries == DataSeriesType.Spline)
				return ShapeChartType.ScatterSpline;

			if (ds.SuggestedSeries == DataSeriesType.Bubble)
				return ShapeChartType.ScatterBubble;

			if (ds.SuggestedSeries == DataSeriesType.HDScatter)
				return ShapeChartType.ScatterHighDensity;
			
			if (ds.SuggestedSeries == DataSeriesType.Area)
				return ShapeChartType.ScatterArea;

			if (ds.SuggestedSeries == DataSeriesType.Contour)
				return ShapeChartType.ScatterContour;

			if (ds.SuggestedSeries == DataSeriesType.Polygon)
				return ShapeChartType.ShapePolygon;

			if (ds.SuggestedSeries == DataSeriesType.Polyline)
				return ShapeChartType.ShapePolyline;

			// nothing matched? then just fallback
			return ShapeChartType.ScatterPoint;

		}


		/// <summary>
		/// This returns null when the resolved type has no branch below.
		/// RepopulateSeriesFromDataAdapter then adds nothing for that data series.
		/// </summary>
		Series CreateSeries(DataSeries ds)
		{

			ShapeChartType chartType = GetActualChartType(ds);

			if (chartType == ShapeChartType.ScatterPoint || 
				chartType == ShapeChartType.ScatterLine ||
				chartType == ShapeChartType.ScatterSpline)
				return CreateScatterBasicSeries(ds, chartType);
			
			
			if (chartType == ShapeChartType.ScatterBubble )
				return CreateScatterBubbleSeries(ds);

			if (chartType == ShapeChartType.ScatterHighDensity)
				return CreateScatterHDSeries(ds);

			if (chartType == ShapeChartType.ScatterArea)
				return CreateScatterArea(ds);

			if (chartType == ShapeChartType.ScatterContour)
				return CreateContourSeries(ds);

			if (chartType == ShapeChartType.ShapePolygon ||
				chartType == ShapeChartType.ShapePolyline)
				return CreateShapeSeries(ds, chartType);

			
			return null;
		}

		/// <summary>
		/// Point, line and spline series share the same X and Y member mapping and differ only in
		/// the concrete class. They start with a 1000-marker cap, which ApplyMarkerTypes raises to
		/// 2000 whenever marker types are reapplied.
		/// </summary>
		Series CreateScatterBasicSeries(DataSeries ds, ShapeChartType chartType)
		{

			ScatterBase scatter;
			if (chartType == ShapeChartType.ScatterPoint)
				scatter = new ScatterSeries();
			else if (chartType == ShapeChartType.ScatterLine)
				scatter = new ScatterLineSeries();
			else if (chartType == ShapeChartType.ScatterSpline)
				scatter = new ScatterSplineSeries();
			else
				scatter = new ScatterSeries();

			// find settings for the targeted properties for the current context (XY)
			scatter.XMemberPath = ds.FindMatchingHint(DataSeriesIntent.X).Path;
			scatter.YMemberPath = ds.FindMatchingHint(DataSeriesIntent.Y).Path;

			scatter.MaximumMarkers = 1000;
			scatter.MarkerCollisionAvoidance = CollisionAvoidanceType.None;
			scatter.XAxis = XAxis;
			scatter.YAxis = YAxis;

			return scatter;
		}

		/// <summary>
		/// Bubble size comes from the Radius hint through a SizeScale bounded by 10 and 50. Fill
		/// comes from the Z hint through a ValueBrushScale whose Brushes are left unset. Labels
		/// come from the Label hint.
		/// </summary>
		Series CreateScatterBubbleSeries(DataSeries ds)
		{
			// basic rules
			ValueBrushScale fillScale = new ValueBrushScale();

			// create series
			BubbleSeries bubble = new BubbleSeries();
			bubble.XMemberPath = ds.FindMatchingHint(DataSeriesIntent.X).Path;
			bubble.YMemberPath = ds.FindMatchingHint(DataSeriesIntent.Y).Path;
			bubble.FillMemberPath = ds.FindMatchingHint(DataSeriesIntent.Z).Path;
			bubble.LabelMemberPath = ds.FindMatchingHint(DataSeriesIntent.Label).Path;
			bubble.RadiusMemberPath = ds.FindMatchingHint(DataSeriesIntent.Radius).Path;
			bubble.FillScale = fillScale;
			bubble.MaximumMarkers = 1000;
			bubble.MarkerCollisionAvoidance = CollisionAvoidanceType.None;
			bubble.RadiusScale = new SizeScale()
			{
				MinimumValue = 10,
				MaximumValue = 50
			};
			bubble.XAxis = XAxis;
			bubble.YAxis = YAxis;
			return bubble;
		}

		/// <summary>
		/// The point extent is fixed at 4 for every high-density series and is not exposed as a
		/// chart property.
		/// </summary>
		Series CreateScatterHDSeries(DataSeries ds)
		{
			HighDensityScatterSeries scatterHD = new HighDensityScatterSeries();
			scatterHD.XMemberPath = ds.FindMatchingHint(DataSeriesIntent.X).Path;
			scatterHD.YMemberPath = ds.FindMatchingHint(DataSeriesIntent.Y).Path;
			scatterHD.PointExtent = 4;
			scatterHD.XAxis = XAxis;
			scatterHD.YAxis = YAxis;
			return scatterHD;
		}

		/// <summary>
		/// The color scale uses ColorPallets[0], the Traffic palette of green, orange and red, with
		/// HSV interpolation selected. The Z hint supplies the color values.
		/// </summary>
		Series CreateScatterArea(DataSeries ds)
		{
			// basic rules
			CustomPaletteColorScale colorScale = new CustomPaletteColorScale();

			// ColorPallets builds a new list on every read. Each area series therefore gets its
			// own ObservableCollection, and editing one series' palette does not reach another.
			colorScale.Palette = ColorPallets[0];
			colorScale.InterpolationMode = ColorScaleInterpolationMode.InterpolateHSV;
			ScatterAreaSeries area = new ScatterAreaSeries()
			{
				XMemberPath = ds.FindMatchingHint(DataSeriesIntent.X).Path,
				YMemberPath = ds.FindMatchingHint(DataSeriesIntent.Y).Path,
				ColorMemberPath = ds.FindMatchingHint(DataSeriesIntent.Z).Path
			};
			// Area series are drawn at 60% opacity. This is fixed here and not taken from any
			// chart property.
			area.Opacity = 0.6;
			area.ColorScale = colorScale;
			area.XAxis = XAxis;
			area.YAxis = YAxis;
			return area;
		}

		Series CreateContourSeries(DataSeries ds)
		{

			ValueBrushScale fillScale = new ValueBrushScale();

			// BrushPallets[0] is the Traffic palette, built as three new SolidColorBrush instances
			// per read, so contour series never share brush objects.
			fillScale.Brushes = BrushPallets[0];

			ContourLineSeries contour = new ContourLineSeries()
			{
				XMemberPath = ds.FindMatchingHint(DataSeriesIntent.X).Path,
				YMemberPath = ds.FindMatchingHint(DataSeriesIntent.Y).Path,
				ValueMemberPath = ds.FindMatchingHint(DataSeriesIntent.Value).Path,
				FillScale = fillScale,
				XAxis = XAxis,
				YAxis = YAxis
			};

			return contour;
		}

		/// <summary>
		/// Polygon and polyline series read their whole geometry from the Child hint. No X or Y
		/// member path is mapped for them.
		/// </summary>
		Series CreateShapeSeries(DataSeries ds, ShapeChartType chartType)
		{
			ShapeSeriesBase shape = null;
			if (chartType == ShapeChartType.ShapePolygon)
				shape = new ShapeSeries();
			else if (chartType == ShapeChartType.ShapePolyline)
				shape = new PolylineSeries();
			else
				shape = new ShapeSeries();

			shape.ShapeMemberPath = ds.FindMatchingHint(DataSeriesIntent.Child).Path;
			shape.XAxis = XAxis;
			shape.YAxis = YAxis;

			return shape;
		}

		/// <summary>
		/// Both overloads do nothing without a chart, so earlier property changes are not applied
		/// to series. Series built later take Resolution, Thickness, unknown value plotting and
		/// marker type from InitializeSeries instead.
		/// </summary>
		void ForEachSeries(Action<Series> action)
		{
			// If chart is null, skip.
			if (DataChart == null)
				return;

			// Iterate all series on the chart.
			ForEachSeries((series, index) => action(series));
		}

		/// <summary>
		/// The index is the position in DataChart.Series, and it drives marker type cycling in
		/// InitializeSeries and ApplyMarkerTypes.
		/// </summary>
		void ForEachSeries(Action<Series, int> action)
		{
			// If chart is null, skip.
			if (DataChart == null)
				return;
			// Iterate all series on the chart, action with index.
			for (int i = 0; i < DataChart.Series.Count; i++)
				action(DataChart.Series[i], i);
		}

		/// <summary>
		/// The axes exist from construction, but this still does nothing until a chart is attached.
		/// </summary>
		void ForEachAxis(Action<NumericAxisBase> action)
		{
			// If chart is null, skip.
			if (DataChart == null)
				return;

			// Action on axes if not null.
			if (XAxis != null)
				action(XAxis);
			if (YAxis != null)
				action(YAxis);
		}

		/// <summary>
		/// This only ever turns logarithmic on. With several data series, one that suggests a
		/// logarithmic primary axis makes XAxis logarithmic for all of them. The primary axis maps
		/// to XAxis and the secondary axis to YAxis. ResetChart returns both to XAxisIsLogarithmic
		/// and YAxisIsLogarithmic before each rebuild, so a setting from a previous source does not
		/// carry over.
		/// </summary>
		void UpdateAxes(DataSeries ds)
		{
			// Configure property logarithmic of axes when required.
			if (ds.SuggestedPrimaryAxis == DataSeriesAxisType.LogarithmicNumeric)
				XAxis.IsLogarithmic = true;

			if (ds.SuggestedSecondaryAxis == DataSeriesAxisType.LogarithmicNumeric)
				YAxis.IsLogarithmic = true;
		}

		#endregion

		#region Utility

		/// <summary>
		/// One generator is shared by every chart instance. It only picks the leading letter of
		/// series names and plays no part in their uniqueness.
		/// </summary>
		private static readonly Random Randomizer = new Random();

		#endregion // Utility

		#region Methods

		/// <summary>
		/// Converts the specified unscaled value to scaled value by <see cref="XAxis"/>.
		/// </summary>
		/// <param name="unscaledValue">A unscaled value to be converted.</param>
		/// <returns>A scaled value by <see cref="XAxis"/>.</returns>
		public double GetScaledValueX(double unscaledValue)
		{
			// This uses the axis's own IsInverted, which XAxisInverted keeps in step, together
			// with the current WindowRect and Viewport. The result therefore changes when the
			// chart zooms or resizes.
			return this.XAxis.GetScaledValue(
				unscaledValue,
				new ScalerParams(this.WindowRect, this.Viewport, this.XAxis.IsInverted));
		}

		/// <summary>
		/// Converts the specified scaled value to unscaled value by <see cref="XAxis"/>.
		/// </summary>
		/// <param name="scaledValue">A scaled value to be converted.</param>
		/// <returns>An unscaled value by <see cref="XAxis"/>.</returns>
		public double GetUnscaledValueX(double scaledValue)
		{
			// This method is the inverse of GetScaledValueX and is built from the same three
			// inputs, so both must be read under the same window and viewport.
			return this.XAxis.GetUnscaledValue(
				scaledValue,
				new ScalerParams(this.WindowRect, this.Viewport,  this.XAxis.IsInverted));
		}

		/// <summary>
		/// Converts the specified unscaled value to scaled value by <see cref="YAxis"/>.
		/// </summary>
		/// <param name="unscaledValue">A unscaled value to be converted.</param>
		/// <returns>A scaled value by <see cref="YAxis"/>.</returns>
		public double GetScaledValueY(double unscaledValue)
		{
			// This is the y-axis counterpart of GetScaledValueX. It reads YAxis.IsInverted, which
			// YAxisInverted keeps in step.
			return this.YAxis.GetScaledValue(
				unscaledValue,
				new ScalerParams(this.WindowRect, this.Viewport, this.YAxis.IsInverted));
		}

		/// <summary>
		/// Converts the specified scaled value to unscaled value by <see cref="YAxis"/>.
		/// </summary>
		/// <param name="scaledValue">A scaled value to be converted.</param>
		/// <returns>An unscaled value by <see cref="YAxis"/>.</returns>
		public double GetUnscaledValueY(double scaledValue)
		{
			return this.YAxis.GetUnscaledValue(
				scaledValue,
				new ScalerParams(this.WindowRect, this.Viewport, this.YAxis.IsInverted));
		}

		/// <summary>
		/// Exports the visual data of the chart.
		/// </summary>
		public ChartVisualData ExportVisualData()
		{
			// This returns null, rather than throwing, when no chart is attached.
			if (DataChart == null)
				return null;
			return DataChart.ExportVisualData();
		}

		protected internal Brush GetBrushByIndex(int index)
		{
			return GetBrushByIndex(index, Brushes);
		}

		/// <summary>
		/// This returns null for a null or empty collection instead of indexing it. Otherwise
		/// indexes wrap cyclically: with three brushes, index 4 gets the second brush.
		/// </summary>
		Brush GetBrushByIndex(int index, BrushCollection brushes)
		{
			if (brushes != null && brushes.Count > 0)
				return ArrayUtil.ElementAtMod(brushes, index);
			return null;
		}

		protected internal Brush GetOutlineByIndex(int index)
		{
			return GetBrushByIndex(index, Outlines);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Brush GetMarkerBrushByIndex(int index)
		{
			return GetBrushByIndex(index, MarkerBrushes);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Brush GetMarkerOutlineByIndex(int index)
		{
			return GetBrushByIndex(index, MarkerOutlines);
		}
		#endregion // Methods

		#region Override Platform

		/// <summary>
		/// The palettes are ordered Traffic, Blue, Red. The series builders use index 0 only, and
		/// each read creates new collections.
		/// </summary>
		internal List<ObservableCollection<Color>> ColorPallets
		{
			get
			{
				return new List<ObservableCollection<Color>>()
				{ 
					Pallet.Traffic.ToColors(),
					Pallet.Blue.ToColors(),
					Pallet.Red.ToColors() 
				};
			}
		}

		internal List<BrushCollection> BrushPallets
		{
			get
			{
				return new List<BrushCollection>()
				{ 
					Pallet.Traffic.ToBrushes(),
					Pallet.Blue.ToBrushes(),
					Pallet.Red.ToBrushes() 
				};
			}
		}

		/// <summary>
		/// The adapter receives an array built from a fresh list, so the supported set is fixed at
		/// construction.
		/// </summary>
		private DataSeriesType[] ResolveSupportedSeriesTypes()
		{
			return SupportedDataSeries.ToArray();
		}

		/// <summary>
		/// Gets a value indicating supported types of data series by the <see cref="ShapeChart"/>.
		/// </summary>
		List<DataSeriesType> SupportedDataSeries
		{
			// A new list is built on every read. The nine types here match the branches in
			// GetActualChartType and CreateSeries, and these three must change together.
			get
			{
				return new List<DataSeriesType>()
					{
						DataSeriesType.Point
						, DataSeriesType.Line
						, DataSeriesType.Spline
						, DataSeriesType.Bubble
						, DataSeriesType.HDScatter
						, DataSeriesType.Area
						, DataSeriesType.Contour
						, DataSeriesType.Polygon
						, DataSeriesType.Polyline
					};
			}
		}

		/// <summary>
		/// Returns a value indicating if specified series type is supported by the <see cref="ShapeChart"/>.
		/// </summary>
		/// <param name="seriesType"></param>
		/// <returns></returns>
		bool IsSupported(DataSeriesType seriesType)
		{
			// SupportedDataSeries builds a new list for each call, so every IsValid check
			// allocates one.
			return seriesType != DataSeriesType.Pie && SupportedDataSeries.Contains(seriesType);
		}

		/// <summary>
		/// This maps the axis property names to this class's property names, so bindings on
		/// XAxisActualMinimum and XAxisActualMaximum refresh. Other axis notifications are ignored.
		/// </summary>
		private void HandleXAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "ActualMinimumValue":
					this.RaisePropertyChanged("XAxisActualMinimum");
					break;
				case "ActualMaximumValue":
					this.RaisePropertyChanged("XAxisActualMaximum");
					break;
			}
		}

		private void HandleYAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "ActualMinimumValue":
					this.RaisePropertyChanged("YAxisActualMinimum");
					break;
				case "ActualMaximumValue":
					this.RaisePropertyChanged("YAxisActualMaximum");
					break;
			}
		}

		/// <summary>
		/// This does nothing without a chart. RepopulateSeriesFromDataAdapter calls it after each
		/// series is added.
		/// </summary>
		public void Flush()
		{
			if (this.DataChart == null)
				return;
			this.DataChart.Flush();
		}
		#endregion

		#region Implementation

		/// <summary>
		/// Every change notification from the adapter's DataSeries collection triggers a full
		/// rebuild. If three data series are added one at a time, the chart is rebuilt three times.
		/// </summary>
		void OnDataSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Changes that arrive before a chart is attached are dropped. The series are built
			// from the adapter's current state later, in InitializeDataChart.
			if (DataChart == null)
				return;

			RepopulateSeriesFromDataAdapter();
		}

		/// <summary>
		/// This rebuilds every series from scratch. ResetChart empties the chart first, so a null
		/// ItemsSource leaves the chart with no series rather than the previous ones. Beyond the
		/// XAxisIsLogarithmic and YAxisIsLogarithmic settings, axes become logarithmic only through
		/// UpdateAxes, for data series that suggest it.
		/// </summary>
		void RepopulateSeriesFromDataAdapter()
		{
			// Without a chart there is nothing to rebuild. InitializeDataChart calls this method
			// again once DataChart is assigned.
			if (DataChart == null)
				return;

			// Clear all series.
			ResetChart();

			// No data? So null.
			if (ItemsSource == null)
				return;

			// Crawl data series processed by adapter.
			foreach (var ds in DataAdapter.DataSeries)
			{
				// Series not valid to render? Skip.
				if (!IsValid(ds))
					continue;

				// Update axes if required.
				UpdateAxes(ds);

				// Create series and add to chart.
				var series = CreateSeries(ds);
				if (series != null)
				{
					// The name is one lowercase letter followed by the 32 hex digits of a GUID
					// with its hyphens removed, 33 characters in all. Random.Next(0, 25) excludes
					// its upper bound, so the letter runs from 'a' to 'y'. For example, a draw of
					// 3 and a GUID starting "1f2e..." give "d1f2e...". A bare GUID string can
					// start with a digit; the leading letter keeps the name from doing so, and the
					// GUID carries the uniqueness.
					string name = ((char)('a' + Randomizer.Next(0, 25))) + System.Guid.NewGuid().ToString().Replace("-", "");
					series.Name = name;
					series.ShowDefaultTooltip = true;
					// IsValid has already rejected data series whose Data is null or not
					// IEnumerable, so this cast yields the same non-null object.
					series.ItemsSource = ds.Data as System.Collections.IEnumerable;
					series.Title = series.GetType().Name;
					DataChart.Series.Add(series);
					// Flush runs once per added series. A source that yields four valid data
					// series therefore flushes the chart four times within one rebuild.
					this.Flush();
				}
			}

			// The caption is rewritten only when the legend already holds some content. A legend
			// whose Content is null keeps it null.
			if (Legend != null &&
				Legend.Content != null)
			{
				// The count is read from DataChart.Series after the loop, so data series rejected
				// by IsValid or producing a null series are not counted. Three added series give
				// "Legend (3 Series)".
				Legend.Content = "Legend (" + DataChart.Series.Count + " Series)";
			}

			// Initialize series after they've been created.
			ForEachSeries(InitializeSeries);
		}

		/// <summary>
		/// A data series must pass all four checks. Any other data series is skipped without an
		/// error and adds no series to the chart.
		/// </summary>
		bool IsValid(DataSeries ds)
		{
			// Series type not supported? Not valid.
			if (!this.IsSupported(ds.SuggestedSeries))
				return false;

			// Primary axis not linear or log? Not valid.
			if (ds.SuggestedPrimaryAxis != DataSeriesAxisType.LinearNumeric &&
				ds.SuggestedPrimaryAxis != DataSeriesAxisType.LogarithmicNumeric)
				return false;

			// Secondary axis not linear or log? Not valid.
			if (ds.SuggestedSecondaryAxis != DataSeriesAxisType.LinearNumeric &&
				ds.SuggestedSecondaryAxis != DataSeriesAxisType.LogarithmicNumeric)
				return false;

			// Data not enumerable? Not valid.
			if (!(ds.Data is IEnumerable))
				return false;

			// Valid object passing all previous checks.
			return true;
		}

		/// <summary>
		/// This reads DataChart.Series directly, so it must run only after DataChart has been
		/// checked for null. RepopulateSeriesFromDataAdapter is the only caller. Both axes go back
		/// to the XAxisIsLogarithmic and YAxisIsLogarithmic settings on every rebuild.
		/// </summary>
		void ResetChart()
		{
			// Reset axes.
			ForEachAxis(axis => axis.IsLogarithmic = axis == XAxis ? XAxisIsLogarithmic : YAxisIsLogarithmic);

			// Each old series is detached from its source and from the shared XAxis and YAxis
			// before removal, so removed series keep no reference to the axes the next series will
			// use.
			if (this.DataChart.Series.Count > 0)
			{
				//clear items source to unregister batch events
				foreach (var item in this.DataChart.Series)
				{
					item.ItemsSource = null;

					// These are independent ifs, not else-ifs. Each series family that
					// CreateSeries produces is cast to its own type to reach its XAxis and YAxis,
					// and a series matching more than one test is cleared once per match.
					if (item is ScatterBase)
					{
						((ScatterBase)item).XAxis = null;
						((ScatterBase)item).YAxis = null;
					}

					if (item is ShapeSeriesBase)
					{
						((ShapeSeriesBase)item).XAxis = null;
						((ShapeSeriesBase)item).YAxis = null;
					}

					if (item is XYTriangulatingSeries)
					{
						((XYTriangulatingSeries)item).XAxis = null;
						((XYTriangulatingSeries)item).YAxis = null;
					}
					if (item is HighDensityScatterSeries)
					{
						((HighDensityScatterSeries)item).XAxis = null;
						((HighDensityScatterSeries)item).YAxis = null;
					}
				}
			}
			// The series are cleared after the loop because removing items from a collection while
			// a foreach enumerates it would invalidate the enumerator.
			this.DataChart.Series.Clear();
		}

		/// <summary>
		/// Initializes a series with common properties.
		/// </summary>
		/// <param name="series"></param>
		/// <param name="index"></param>
		void InitializeSeries(Series series, int index)
		{
			series.Resolution = this.Resolution;
			series.Thickness = this.Thickness;
			if (series is IUnknownValuePlotting)
				((IUnknownValuePlotting)series).UnknownValuePlotting = this.UnknownValuePlotting;

			if (series is ScatterBase)
			{
				((ScatterBase)series).TrendLineType = Synetors.Controls.Charts.TrendLineType.None;
				((MarkerSeries)(ScatterBase)series).MarkerType = ResolveMarkerType(series, index);
			}

			InitializeSeriesOverridePlatform(series);
		}

		void InitializeSeriesOverridePlatform(Series series)
		{ 
		} 

		/// <summary>
		/// A null or empty MarkerTypes yields MarkerType.None instead of indexing an empty
		/// collection. Otherwise the choice cycles by index: with {Circle, Square}, series 0, 1 and
		/// 2 get Circle, Square and Circle. The default collection holds only Circle, so every
		/// scatter series gets Circle.
		/// </summary>
		private MarkerType ResolveMarkerType(Series series, int index)
		{
			// Resolve Marker
			if (MarkerTypes == null || MarkerTypes.Count == 0)
				return MarkerType.None;
			return ArrayUtil.ElementAtMod<MarkerType>(MarkerTypes, index);
		}

		/// <summary>
		/// This runs in the constructor, after the defaults are assigned. Only label settings are
		/// copied here. Interval, range, logarithm, stroke, inversion and title values reach the
		/// axes only when their property changes through OnPropertyUpdated.
		/// </summary>
		void InitializeAxes()
		{
			XAxis = new NumericXAxis();
			XAxis.Name = "xAxis";
			// Axis notifications are relayed so that XAxisActualMinimum and XAxisActualMaximum
			// raise their own PropertyChanged when the axis range moves.
			XAxis.PropertyChanged += this.HandleXAxisPropertyChanged;
			YAxis = new NumericYAxis();
			YAxis.Name = "yAxis";
			YAxis.PropertyChanged += this.HandleYAxisPropertyChanged;

			if (XAxis.LabelSettings == null)
				XAxis.LabelSettings = new AxisLabelSettings();
			if (YAxis.LabelSettings == null)
				YAxis.LabelSettings = new AxisLabelSettings();

			// angle
			ApplyLabelSetting(XAxis, settings => settings.Angle = XAxisLabelAngle);
			ApplyLabelSetting(YAxis, settings => settings.Angle = YAxisLabelAngle);
			
			// extent
			ApplyLabelSetting(XAxis, settings => settings.Extent = XAxisExtent);
			ApplyLabelSetting(YAxis, settings => settings.Extent = YAxisExtent);
			
			// horz alignment
			ApplyLabelSetting(XAxis, settings => settings.HorizontalAlignment = XAxisLabelHorizontalAlignment);
			ApplyLabelSetting(YAxis, settings => settings.HorizontalAlignment = YAxisLabelHorizontalAlignment);
			
			// vert alignment
			ApplyLabelSetting(XAxis, settings => settings.VerticalAlignment = XAxisLabelVerticalAlignment);
			ApplyLabelSetting(YAxis, settings => settings.VerticalAlignment = YAxisLabelVerticalAlignment);
			
			// visibility
			ApplyLabelSetting(XAxis, settings => settings.Visibility = XAxisLabelVisibility);
			ApplyLabelSetting(YAxis, settings => settings.Visibility = YAxisLabelVisibility);

			InitializeAxesOverride();
		}

		/// <summary>
		/// Label fields not set in the constructor go to the axes with their type defaults here,
		/// for example a font size of 0 and a null font family.
		/// </summary>
		void InitializeAxesOverride()
		{
			// label font family
			ApplyLabelSetting(XAxis, settings => settings.FontFamily = XAxisLabelFontFamily);
			ApplyLabelSetting(YAxis, settings => settings.FontFamily = YAxisLabelFontFamily);
			
			// label font stretch
			ApplyLabelSetting(XAxis, settings => settings.FontStretch = XAxisLabelFontStretch);
			ApplyLabelSetting(YAxis, settings => settings.FontStretch = YAxisLabelFontStretch);
			
			// label font style
			ApplyLabelSetting(XAxis, settings => settings.FontStyle = XAxisLabelFontStyle);
			ApplyLabelSetting(YAxis, settings => settings.FontStyle = YAxisLabelFontStyle);
			
			// label font weight
			ApplyLabelSetting(XAxis, settings => settings.FontWeight = XAxisLabelFontWeight);
			ApplyLabelSetting(YAxis, settings => settings.FontWeight = YAxisLabelFontWeight);
			
			// label foreground
			ApplyLabelSetting(XAxis, settings => settings.Foreground = XAxisLabelForeground);
			ApplyLabelSetting(YAxis, settings => settings.Foreground = YAxisLabelForeground);
			
			
			// label margin
			ApplyLabelSetting(XAxis, settings => settings.Margin = XAxisLabelMargin);
			ApplyLabelSetting(YAxis, settings => settings.Margin = YAxisLabelMargin);
			
			// label opacity
			ApplyLabelSetting(XAxis, settings => settings.Opacity = XAxisLabelOpacity);
			ApplyLabelSetting(YAxis, settings => settings.Opacity = YAxisLabelOpacity);
			
			// label padding
			ApplyLabelSetting(XAxis, settings => settings.Padding = XAxisLabelPadding);
			ApplyLabelSetting(YAxis, settings => settings.Padding = YAxisLabelPadding);
			
			
			// label text decorations
			ApplyLabelSetting(XAxis, settings => settings.TextDecorations = XAxisLabelTextDecorations);
			ApplyLabelSetting(YAxis, settings => settings.TextDecorations = YAxisLabelTextDecorations);
			
			// label text wrapping
			ApplyLabelSetting(XAxis, settings => settings.TextWrapping = XAxisLabelTextWrapping);
			ApplyLabelSetting(YAxis, settings => settings.TextWrapping = YAxisLabelTextWrapping);
			
			
			// label font size
			ApplyLabelSetting(XAxis, settings => settings.FontSize = XAxisLabelFontSize);
			ApplyLabelSetting(YAxis, settings => settings.FontSize = YAxisLabelFontSize);
		
		}
		#endregion //Implementation

		/// <summary>
		/// Each static getter returns a new Pallet, so callers may modify the result without
		/// affecting other series.
		/// </summary>
		internal class Pallet: List<Color>
		{
			internal static Pallet Red
			{
				get
				{
					return new Pallet()
					{
						Colors.Yellow,
						Colors.Orange,
						Colors.Red
					};
				}
			}

			internal static Pallet Blue
			{
				get
				{
					return new Pallet()
					{
						Colors.Green,
						Colors.MediumPurple,
						Colors.DodgerBlue
					};
				}
			}


			internal static Pallet Traffic
			{
				get
				{
					return new Pallet()
					{
						Colors.Green,
						Colors.Orange,
						Colors.Red
					};
				}
			}			

			/// <summary>
			/// This creates one new SolidColorBrush per color, in palette order.
			/// </summary>
			internal BrushCollection ToBrushes()
			{
				BrushCollection brushes = new BrushCollection();
				foreach (var color in this)
				{
					brushes.Add(new SolidColorBrush(color));
				}

				return brushes;
			}

			internal ObservableCollection<Color> ToColors()
			{
				ObservableCollection<Color> colors = new ObservableCollection<Color>();
				foreach (var color in this)
				{
					colors.Add(color);
				}

				return colors;
			}
		}

		#region Strict Binding Methods

		/// <summary>
		/// Every label property passes through here, both at construction and on change. Changing a
		/// frozen settings object would throw, so a modifiable clone replaces it on the axis before
		/// the action runs. A missing settings object is created first, so the action never
		/// receives null. A null axis is ignored.
		/// </summary>
		private void ApplyLabelSetting(Axis axis, Action<AxisLabelSettings> action)
		{
			if (axis == null)
				return;

			if (axis.LabelSettings == null)
				axis.LabelSettings = new AxisLabelSettings();

			if (axis.LabelSettings.IsFrozen)
				axis.LabelSettings = axis.LabelSettings.Clone() as AxisLabelSettings;

			action(axis.LabelSettings);
		}

		/// <summary>
		/// This follows the same rules as ApplyLabelSetting. Nothing calls it during construction,
		/// so an axis gets its TitleSettings only when the first title-related property changes.
		/// </summary>
		private void ApplyTitleSetting(Axis axis, Action<TitleSettings> action)
		{
			if (axis == null)
				return;

			if (axis.TitleSettings == null)
				axis.TitleSettings = new TitleSettings();

			if (axis.TitleSettings.IsFrozen)
				axis.TitleSettings = axis.TitleSettings.Clone() as TitleSettings;

			action(axis.TitleSettings);
		}

		/// <summary>
		/// This reapplies marker types to the scatter series now on the chart. It also raises their
		/// marker cap to 2000, above the 1000 set when they were created.
		/// </summary>
		private void ApplyMarkerTypes()
		{
			this.ForEachSeries((series, index) =>
			{
				if (series is ScatterBase)
				{
					((ScatterBase)series).MaximumMarkers = 2000;
					((MarkerSeries)(ScatterBase)series).MarkerType = ResolveMarkerType(series, index);
				}
			});
		}
		#endregion
		#region Internal Event Handlers

		/// <summary>
		/// In-place edits of the watched MarkerTypes collection reapply marker types to every
		/// scatter series.
		/// </summary>
		private void HandleMarkerTypesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ApplyMarkerTypes();
		}

		#endregion // Internal Event Handlers
		#region OnPropertyUpdated
		
		/// <summary>
		/// PropertyChanged is raised before the value is pushed on. A handler that reads the axes
		/// or chart in response still sees the old state. Chart-level properties are skipped while
		/// DataChart is null, and InitializeDataChart copies them later. Axis properties go
		/// straight to XAxis and YAxis, which exist from construction.
		/// </summary>
		protected virtual void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			// Notify external implementation so other framework framework components react.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

			// Handle custom logic when specific property has been updated.
			switch (propertyName)
			{									  
				// The old chart gives back the shared axes. The new chart then receives the axes,
				// every chart-level setting and a rebuilt set of series.
				case DataChartPropertyName:
					// Release previously used data chart.
					ReleaseDataChart(oldValue as XamDataChart);
					// Initialize newly provided chart.
					InitializeDataChart();
					break;	   
				// Series are not rebuilt here. Rebuilding happens in OnDataSeriesChanged when the
				// adapter's DataSeries collection changes.
				case ItemsSourcePropertyName:
					DataAdapter.ItemsSource = ItemsSource;
					break;	
				case IncludedPropertiesPropertyName:
					DataAdapter.IncludedProperties = IncludedProperties;
					break;	
				case ExcludedPropertiesPropertyName:
					DataAdapter.ExcludedProperties = ExcludedProperties;
					break;	
				case XAxisLabelPropertyName:
					// The label is pushed to the axis whether or not a chart is attached, because
					// the axes exist from construction.
					XAxis.Label = XAxisLabel;
					break;	
				// Every ChartType change rebuilds all series, since it decides the concrete series
				// class for each data series.
				case ChartTypePropertyName:
					this.RepopulateSeriesFromDataAdapter();
					break;
				case BrushesPropertyName:
					if (DataChart == null)
						break;
					DataChart.Brushes = this.Brushes;
					break;
				case OutlinesPropertyName:
					if (DataChart == null)
						break;
					DataChart.Outlines = this.Outlines;
					break;
				case LegendPropertyName:
					if (DataChart == null)
						break;
					DataChart.Legend = this.Legend;
					break;
				case HorizontalZoomablePropertyName:
					if (DataChart == null)
						break;
					DataChart.HorizontalZoomable = this.HorizontalZoomable;
					break;
				case VerticalZoomablePropertyName:
					if (DataChart == null)
						break;
					DataChart.VerticalZoomable = this.VerticalZoomable;
					break;
				case WindowRectPropertyName:
					if (DataChart == null)
						break;
					DataChart.WindowRect = this.WindowRect;
					break;
				case TitlePropertyName:
					if (DataChart == null)
						break;
					DataChart.Title = this.Title;
					break;
				case SubtitlePropertyName:
					if (DataChart == null)
						break;
					DataChart.Subtitle = this.Subtitle;
					break;
				case TitleAlignmentPropertyName:
					if (DataChart == null)
						break;
					DataChart.TitleHorizontalAlignment = TitleAlignment;
					break;
				case SubtitleAlignmentPropertyName:
					if (DataChart == null)
						break;
					DataChart.SubtitleHorizontalAlignment = SubtitleAlignment;
					break;
				// This reaches the series present now. InitializeSeries copies this value to
				// series created by a later rebuild.
				case UnknownValuePlottingPropertyName:
					this.ForEachSeries((series) =>
						{
							if (series is IUnknownValuePlotting)
								((IUnknownValuePlotting)series).UnknownValuePlotting = this.UnknownValuePlotting;
						});
					break;
				case XAxisIntervalPropertyName:
					// Interval values go straight to the axis with no chart check and no
					// validation, so 0 and negative values are passed on unchanged.
					this.XAxis.Interval = this.XAxisInterval;
					break;
				case XAxisMinorIntervalPropertyName:
					this.XAxis.MinorInterval = this.XAxisMinorInterval;
					break;
				case YAxisIntervalPropertyName:
					this.YAxis.Interval = this.YAxisInterval;
					break;
				case YAxisIsLogarithmicPropertyName:
					this.YAxis.IsLogarithmic = this.YAxisIsLogarithmic;
					break;
				case YAxisLogarithmBasePropertyName:
					this.YAxis.LogarithmBase = this.YAxisLogarithmBase;
					break;
				case YAxisMinimumValuePropertyName:
					this.YAxis.MinimumValue = this.YAxisMinimumValue;
					break;
				case YAxisMaximumValuePropertyName:
					this.YAxis.MaximumValue = this.YAxisMaximumValue;
					break;
				case YAxisMinorIntervalPropertyName:
					this.YAxis.MinorInterval = this.YAxisMinorInterval;
					break;
				case YAxisLabelPropertyName:
					YAxis.Label = YAxisLabel;
					break;
				case XAxisMajorStrokePropertyName:
					XAxis.MajorStroke = XAxisMajorStroke;
					break;
				case YAxisMajorStrokePropertyName:
					YAxis.MajorStroke = YAxisMajorStroke;
					break;
				case XAxisMajorStrokeThicknessPropertyName:
					XAxis.MajorStrokeThickness = XAxisMajorStrokeThickness;
					break;
				case YAxisMajorStrokeThicknessPropertyName:
					YAxis.MajorStrokeThickness = YAxisMajorStrokeThickness;
					break;
				case XAxisMinorStrokeThicknessPropertyName:
					XAxis.MinorStrokeThickness = XAxisMinorStrokeThickness;
					break;
				case YAxisMinorStrokeThicknessPropertyName:
					YAxis.MinorStrokeThickness = YAxisMinorStrokeThickness;
					break;
				case XAxisStripPropertyName:
					XAxis.Strip = XAxisStrip;
					break;
				case YAxisStripPropertyName:
					YAxis.Strip = YAxisStrip;
					break;
				case XAxisStrokePropertyName:
					XAxis.Stroke = XAxisStroke;
					break;
				case YAxisStrokePropertyName:
					YAxis.Stroke = YAxisStroke;
					break;
				case XAxisStrokeThicknessPropertyName:
					XAxis.StrokeThickness = XAxisStrokeThickness;
					break;
				case YAxisStrokeThicknessPropertyName:
					YAxis.StrokeThickness = YAxisStrokeThickness;
					break;
				case XAxisTickLengthPropertyName:
					XAxis.TickLength = XAxisTickLength;
					break;
				case YAxisTickLengthPropertyName:
					YAxis.TickLength = YAxisTickLength;
					break;
				case XAxisTickStrokePropertyName:
					XAxis.TickStroke = XAxisTickStroke;
					break;
				case YAxisTickStrokePropertyName:
					YAxis.TickStroke = YAxisTickStroke;
					break;
				case XAxisTickStrokeThicknessPropertyName:
					XAxis.TickStrokeThickness = XAxisTickStrokeThickness;
					break;
				case YAxisTickStrokeThicknessPropertyName:
					YAxis.TickStrokeThickness = YAxisTickStrokeThickness;
					break;
				case XAxisTitlePropertyName:
					XAxis.Title = XAxisTitle;
					break;
				case YAxisTitlePropertyName:
					YAxis.Title = YAxisTitle;
					break;
				case XAxisMinorStrokePropertyName:
					XAxis.MinorStroke = XAxisMinorStroke;
					break;
				case YAxisMinorStrokePropertyName:
					YAxis.MinorStroke = YAxisMinorStroke;
					break;
				case XAxisLabelAnglePropertyName:
					ApplyLabelSetting(XAxis, settings => settings.Angle = XAxisLabelAngle);
					break;
				case YAxisLabelAnglePropertyName:
					ApplyLabelSetting(YAxis, settings => settings.Angle = YAxisLabelAngle);
					break;
				case XAxisExtentPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.Extent = XAxisExtent);
					break;
				case YAxisExtentPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.Extent = YAxisExtent);
					break;
				case XAxisTitleAnglePropertyName:
					ApplyTitleSetting(XAxis, settings => settings.Angle = XAxisTitleAngle);
					break;
				case YAxisTitleAnglePropertyName:
					ApplyTitleSetting(YAxis, settings => settings.Angle = YAxisTitleAngle);
					break;
				case ResolutionPropertyName:
					this.ForEachSeries((series) =>
					{
						series.Resolution = this.Resolution;
					});
					break;
				case ThicknessPropertyName:
					this.ForEachSeries((series) =>
					{
						series.Thickness = this.Thickness;
					});
					break;
				// The handler moves from the old collection to the new one, so in-place edits of
				// the current collection keep reapplying marker types and a replaced collection no
				// longer triggers anything. A collection that is not an
				// ObservableCollection<MarkerType> is applied once here but not watched.
				case MarkerTypesPropertyName:
					var oldMarkerTypes = oldValue as ObservableCollection<MarkerType>;
					if (oldMarkerTypes != null)
						oldMarkerTypes.CollectionChanged -= HandleMarkerTypesCollectionChanged;

					var newMarkerTypes = newValue as ObservableCollection<MarkerType>;
					if (newMarkerTypes != null)
						newMarkerTypes.CollectionChanged += HandleMarkerTypesCollectionChanged;
					ApplyMarkerTypes();
					break;

				case MarkerBrushesPropertyName:
					if (DataChart == null)
						break;
					DataChart.MarkerBrushes = MarkerBrushes;
					break;

				case MarkerOutlinesPropertyName:
					if (DataChart == null)
						break;
					DataChart.MarkerOutlines = MarkerOutlines;
					break;
				
				case XAxisInvertedPropertyName:
					// This keeps the axis in step with XAxisInverted. The conversion methods read
					// the axis flag, not this property.
					this.XAxis.IsInverted = this.XAxisInverted;
					break;

				case YAxisInvertedPropertyName:
					this.YAxis.IsInverted = this.YAxisInverted;
					break;

				case XAxisTitleAlignmentPropertyName:
					// The first title-related change creates the axis TitleSettings through
					// ApplyTitleSetting. Before that, the axis keeps its own title settings.
					ApplyTitleSetting(XAxis, settings => settings.HorizontalAlignment = XAxisTitleAlignment);
					break;
				case YAxisTitleAlignmentPropertyName:
					ApplyTitleSetting(YAxis, settings => settings.VerticalAlignment = YAxisTitleAlignment);
					break;
				case XAxisLabelHorizontalAlignmentPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.HorizontalAlignment = XAxisLabelHorizontalAlignment);
					break;
				case YAxisLabelHorizontalAlignmentPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.HorizontalAlignment = YAxisLabelHorizontalAlignment);
					break;
				case XAxisLabelVerticalAlignmentPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.VerticalAlignment = XAxisLabelVerticalAlignment);
					break;
				case YAxisLabelVerticalAlignmentPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.VerticalAlignment = YAxisLabelVerticalAlignment);
					break;
				case XAxisLabelVisibilityPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.Visibility = XAxisLabelVisibility);
					break;
				case YAxisLabelVisibilityPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.Visibility = YAxisLabelVisibility);
					break;
				case XAxisIsLogarithmicPropertyName:
					this.XAxis.IsLogarithmic = this.XAxisIsLogarithmic;
					break;
				case XAxisLogarithmBasePropertyName:
					this.XAxis.LogarithmBase = this.XAxisLogarithmBase;
					break;
				case XAxisMinimumValuePropertyName:
					this.XAxis.MinimumValue = this.XAxisMinimumValue;
					break;
				case XAxisMaximumValuePropertyName:
					this.XAxis.MaximumValue = this.XAxisMaximumValue;
					break;
			}
			
			// Handle custom logic when specific property has been updated in OverridePlatform section.
			this.PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);
		}	

		#region OverridePlatform

		/// <summary>
		/// This runs for every property after the main switch, and names handled there match no
		/// case here. Title and tooltip styling waits for a chart. Axis label and title settings go
		/// straight to the axes.
		/// </summary>
		void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{ 
				case TitleForegroundPropertyName:
					if (DataChart == null)
						break;
					DataChart.TitleForeground = TitleForeground;
					break;

				case TitleFontSizePropertyName:
					if (DataChart == null)
						break;
					DataChart.TitleFontSize = TitleFontSize;
					break;

				case TitleFontFamilyPropertyName:
					if (DataChart == null)
						break;
					DataChart.TitleFontFamily = TitleFontFamily;
					break;

				case TitleFontStretchPropertyName:
					if (DataChart == null)
						break;
					DataChart.TitleFontStretch = TitleFontStretch;
					break;

				case TitleFontStylePropertyName:
					if (DataChart == null)
						break;
					DataChart.TitleFontStyle = TitleFontStyle;
					break;

				case TitleFontWeightPropertyName:
					if (DataChart == null)
						break;
					DataChart.TitleFontWeight = TitleFontWeight;
					break;

				case SubtitleForegroundPropertyName:
					if (DataChart == null)
						break;
					DataChart.SubtitleForeground = SubtitleForeground;
					break;

				case SubtitleFontSizePropertyName:
					if (DataChart == null)
						break;
					DataChart.SubtitleFontSize = SubtitleFontSize;
					break;

				case SubtitleFontFamilyPropertyName:
					if (DataChart == null)
						break;
					DataChart.SubtitleFontFamily = SubtitleFontFamily;
					break;

				case SubtitleFontStretchPropertyName:
					if (DataChart == null)
						break;
					DataChart.SubtitleFontStretch = SubtitleFontStretch;
					break;

				case SubtitleFontStylePropertyName:
					if (DataChart == null)
						break;
					DataChart.SubtitleFontStyle = SubtitleFontStyle;
					break;

				case SubtitleFontWeightPropertyName:
					if (DataChart == null)
						break;
					DataChart.SubtitleFontWeight = SubtitleFontWeight;
					break;

				case ToolTipStylePropertyName:
					if (DataChart == null)
						break;
					DataChart.ToolTipStyle = ToolTipStyle;
					break;
				
				// label font family
				case XAxisLabelFontFamilyPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.FontFamily = XAxisLabelFontFamily);
					break;
				case YAxisLabelFontFamilyPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.FontFamily = YAxisLabelFontFamily);
					break;
				
				// label font stretch
				case XAxisLabelFontStretchPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.FontStretch = XAxisLabelFontStretch);
					break;
				case YAxisLabelFontStretchPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.FontStretch = YAxisLabelFontStretch);
					break;
				
				// label font style
				case XAxisLabelFontStylePropertyName:
					ApplyLabelSetting(XAxis, settings => settings.FontStyle = XAxisLabelFontStyle);
					break;
				case YAxisLabelFontStylePropertyName:
					ApplyLabelSetting(YAxis, settings => settings.FontStyle = YAxisLabelFontStyle);
					break;
				
				// label font weight
				case XAxisLabelFontWeightPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.FontWeight = XAxisLabelFontWeight);
					break;
				case YAxisLabelFontWeightPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.FontWeight = YAxisLabelFontWeight);
					break;
				
				// label foreground
				case XAxisLabelForegroundPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.Foreground = XAxisLabelForeground);
					break;
				case YAxisLabelForegroundPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.Foreground = YAxisLabelForeground);
					break;
				
				
				// label margin
				case XAxisLabelMarginPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.Margin = XAxisLabelMargin);
					break;
				case YAxisLabelMarginPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.Margin = YAxisLabelMargin);
					break;
				
				// label opacity
				case XAxisLabelOpacityPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.Opacity = XAxisLabelOpacity);
					break;
				case YAxisLabelOpacityPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.Opacity = YAxisLabelOpacity);
					
					break;
				
				// label padding
				case XAxisLabelPaddingPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.Padding = XAxisLabelPadding);
					break;
				case YAxisLabelPaddingPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.Padding = YAxisLabelPadding);
					break;
				
				
				// label text decorations
				case XAxisLabelTextDecorationsPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.TextDecorations = XAxisLabelTextDecorations);
					break;
				case YAxisLabelTextDecorationsPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.TextDecorations = YAxisLabelTextDecorations);
					break;
				
				// label text wrapping
				case XAxisLabelTextWrappingPropertyName:
					ApplyLabelSetting(XAxis, settings => settings.TextWrapping = XAxisLabelTextWrapping);
					break;
				case YAxisLabelTextWrappingPropertyName:
					ApplyLabelSetting(YAxis, settings => settings.TextWrapping = YAxisLabelTextWrapping);
					break;
				
				
				// label font size
				case XAxisLabelFontSizePropertyName:
					ApplyLabelSetting(XAxis, settings => settings.FontSize = XAxisLabelFontSize);
					break;
				case YAxisLabelFontSizePropertyName:
					ApplyLabelSetting(YAxis, settings => settings.FontSize = YAxisLabelFontSize);
					break;
				
				
				// title font family
				case XAxisTitleFontFamilyPropertyName:
					ApplyTitleSetting(XAxis, settings => settings.FontFamily = XAxisTitleFontFamily);
					break;
				case YAxisTitleFontFamilyPropertyName:
					ApplyTitleSetting(YAxis, settings => settings.FontFamily = YAxisTitleFontFamily);
					break;
				
				// title font stretch
				case XAxisTitleFontStretchPropertyName:
					ApplyTitleSetting(XAxis, settings => settings.FontStretch = XAxisTitleFontStretch);
					break;
				case YAxisTitleFontStretchPropertyName:
					ApplyTitleSetting(YAxis, settings => settings.FontStretch = YAxisTitleFontStretch);
					break;
				
				// title font style
				case XAxisTitleFontStylePropertyName:
					ApplyTitleSetting(XAxis, settings => settings.FontStyle = XAxisTitleFontStyle);
					break;
				case YAxisTitleFontStylePropertyName:
					ApplyTitleSetting(YAxis, settings => settings.FontStyle = YAxisTitleFontStyle);
					break;
				
				// title font weight
				case XAxisTitleFontWeightPropertyName:
					ApplyTitleSetting(XAxis, settings => settings.FontWeight = XAxisTitleFontWeight);
					break;
				case YAxisTitleFontWeightPropertyName:
					ApplyTitleSetting(YAxis, settings => settings.FontWeight = YAxisTitleFontWeight);
					break;
				
				// title foreground
				case XAxisTitleForegroundPropertyName:
					ApplyTitleSetting(XAxis, settings => settings.Foreground = XAxisTitleForeground);
					break;
				case YAxisTitleForegroundPropertyName:
					ApplyTitleSetting(YAxis, settings => settings.Foreground = YAxisTitleForeground);
					break;
				
				
				// title margin
				case XAxisTitleMarginPropertyName:
					ApplyTitleSetting(XAxis, settings => settings.Margin = XAxisTitleMargin);
					break;
				case YAxisTitleMarginPropertyName:
					ApplyTitleSetting(YAxis, settings => settings.Margin = YAxisTitleMargin);
					break;
				
				// title opacity
				case XAxisTitleOpacityPropertyName:
					ApplyTitleSetting(XAxis, settings => settings.Opacity = XAxisTitleOpacity);
					break;
				case YAxisTitleOpacityPropertyName:
					ApplyTitleSetting(YAxis, settings => settings.Opacity = YAxisTitleOpacity);
					break;
				
				// title font size
				case XAxisTitleFontSizePropertyName:
					ApplyTitleSetting(XAxis, settings => settings.FontSize = XAxisTitleFontSize);
					break;
				case YAxisTitleFontSizePropertyName:
					ApplyTitleSetting(YAxis, settings => settings.FontSize = YAxisTitleFontSize);
					break;
			}
		}

		#endregion // OverridePlatform

		#endregion // OnPropertyUpdated

	}
}
