/*
 * Holds a flat set of axis-appearance settings for a radial chart, paired between an angle axis
 * and a value axis, as plain strings, doubles, bools and arrays. Each property reads and writes
 * its own private backing field. Each setter then calls the inherited MarkDirty with that
 * property's PascalCase name, so the base class is told which setting changed. Nothing here
 * validates, converts or relates one value to another. Derived types inherit these settings
 * unchanged, and the constructor sets nothing, so every field keeps its language default until
 * assigned.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Returns a description of what is required to reproduce a Synetors.Windows.DomainChart.DomainChart control as well as change some properties on it.
	/// </summary>
	[DontHideAttribute] [DontObfuscateAttribute]
	public abstract class RadialBaseChartDescription : DomainChartDescription
	{
		/// <summary>
		/// Backing fields come in angle/value pairs. Each is written only by its own setter, which
		/// then reports the change through MarkDirty. Until a setter runs, strings and arrays stay
		/// null, doubles 0.0 and bools false.
		/// </summary>
		private string _angleAxisFormatLabelRef;
		private string _valueAxisFormatLabelRef;
		/// <summary>
		/// Label margins are four independent doubles per axis, one for each side. Negative values,
		/// NaN or infinities are stored as given, because no setter checks the range.
		/// </summary>
		private double _angleAxisLabelLeftMargin;
		private double _angleAxisLabelTopMargin;
		private double _angleAxisLabelRightMargin;
		private double _angleAxisLabelBottomMargin;
		private double _valueAxisLabelLeftMargin;
		private double _valueAxisLabelTopMargin;
		private double _valueAxisLabelRightMargin;
		private double _valueAxisLabelBottomMargin;
		/// <summary>
		/// Colors are kept as unparsed strings. Null, empty text or malformed text is stored as
		/// given, since this class never interprets the value.
		/// </summary>
		private string _angleAxisLabelTextColor;
		private string _valueAxisLabelTextColor;
		/// <summary>
		/// These fields are separate from the two label text colors above. Nothing in this class
		/// copies or derives one from the other, so each pair changes only through its own setter.
		/// </summary>
		private string _actualAngleAxisLabelTextColor;
		private string _actualValueAxisLabelTextColor;
		/// <summary>
		/// The single title margin per axis and the four per-side title margins that follow are
		/// stored in separate fields. This class keeps no rule that ties the single value to the
		/// side values.
		/// </summary>
		private double _angleAxisTitleMargin;
		private double _valueAxisTitleMargin;
		private double _angleAxisTitleLeftMargin;
		private double _valueAxisTitleLeftMargin;
		private double _angleAxisTitleTopMargin;
		private double _valueAxisTitleTopMargin;
		private double _angleAxisTitleRightMargin;
		private double _valueAxisTitleRightMargin;
		private double _angleAxisTitleBottomMargin;
		private double _valueAxisTitleBottomMargin;
		private string _angleAxisTitleTextColor;
		private string _valueAxisTitleTextColor;
		/// <summary>
		/// Text styles for labels and titles are free strings, held per axis with no parsing here.
		/// </summary>
		private string _angleAxisLabelTextStyle;
		private string _valueAxisLabelTextStyle;
		private string _angleAxisTitleTextStyle;
		private string _valueAxisTitleTextStyle;
		/// <summary>
		/// These reference strings are distinct from the FormatLabelRef fields at the top. Each one
		/// has its own setter and its own dirty name.
		/// </summary>
		private string _angleAxisLabelRef;
		private string _valueAxisLabelRef;
		/// <summary>
		/// Major and minor stroke colors are strings, and their thicknesses are separate doubles.
		/// Setting a thickness leaves its stroke field as it was, and the reverse holds too.
		/// </summary>
		private string _angleAxisMajorStroke;
		private string _valueAxisMajorStroke;
		private double _angleAxisMajorStrokeThickness;
		private double _valueAxisMajorStrokeThickness;
		private double _angleAxisMinorStrokeThickness;
		private double _valueAxisMinorStrokeThickness;
		/// <summary>
		/// Strip and stroke values are strings per axis, held verbatim.
		/// </summary>
		private string _angleAxisStrip;
		private string _valueAxisStrip;
		private string _angleAxisStroke;
		private string _valueAxisStroke;
		private double _angleAxisStrokeThickness;
		private double _valueAxisStrokeThickness;
		/// <summary>
		/// Tick length and tick thickness are doubles with no bounds enforced, so 0 or a negative
		/// value is accepted.
		/// </summary>
		private double _angleAxisTickLength;
		private double _valueAxisTickLength;
		private string _angleAxisTickStroke;
		private string _valueAxisTickStroke;
		private double _angleAxisTickStrokeThickness;
		private double _valueAxisTickStrokeThickness;
		/// <summary>
		/// Axis titles are plain text. A null title stays null, and the class supplies no fallback.
		/// </summary>
		private string _angleAxisTitle;
		private string _valueAxisTitle;
		private string _angleAxisMinorStroke;
		private string _valueAxisMinorStroke;
		/// <summary>
		/// Label angles are doubles with no normalization. A value of 450 stays 450 and is not
		/// reduced to 90.
		/// </summary>
		private double _angleAxisLabelAngle;
		private double _valueAxisLabelAngle;
		/// <summary>
		/// Each axis has an extent, a maximum extent and a maximum-extent percentage as three
		/// independent doubles. Nothing here clamps the extent to the maximum or scales the
		/// percentage.
		/// </summary>
		private double _angleAxisExtent;
		private double _angleAxisMaximumExtent;
		private double _angleAxisMaximumExtentPercentage;
		private double _valueAxisExtent;
		private double _valueAxisMaximumExtent;
		private double _valueAxisMaximumExtentPercentage;
		/// <summary>
		/// Title angles, like label angles, are stored exactly as assigned.
		/// </summary>
		private double _angleAxisTitleAngle;
		private double _valueAxisTitleAngle;
		/// <summary>
		/// Inversion flags start as false. Setting one to false on a fresh instance still triggers
		/// MarkDirty, even though the value does not change.
		/// </summary>
		private bool _angleAxisInverted;
		private bool _valueAxisInverted;
		/// <summary>
		/// Alignment values are strings rather than enums, so any text is accepted and kept.
		/// </summary>
		private string _angleAxisTitleAlignment;
		private string _valueAxisTitleAlignment;
		private string _angleAxisLabelHorizontalAlignment;
		private string _valueAxisLabelHorizontalAlignment;
		private string _angleAxisLabelVerticalAlignment;
		private string _valueAxisLabelVerticalAlignment;
		/// <summary>
		/// Label visibility is a string per axis. This class does not check it against any fixed
		/// set of values.
		/// </summary>
		private string _angleAxisLabelVisibility;
		private string _valueAxisLabelVisibility;
		/// <summary>
		/// The value-axis location field is declared before the angle-axis one, the reverse of most
		/// pairs here. The order has no effect, because each field is reached only by name.
		/// </summary>
		private string _valueAxisLabelLocation;
		private string _angleAxisLabelLocation;
		/// <summary>
		/// The format string and its specifier array are separate fields per axis, and nothing here
		/// checks that the two agree.
		/// </summary>
		private string _angleAxisLabelFormat;
		/// <summary>
		/// Holds whatever array reference the setter was given. It starts as null, and no copy is
		/// made.
		/// </summary>
		private FormatSpecifierDescription[] _angleAxisLabelFormatSpecifiers;
		private string _valueAxisLabelFormat;
		private FormatSpecifierDescription[] _valueAxisLabelFormatSpecifiers;

		/// <summary>
		/// Constructor for RadialBaseChartDescription.
		/// </summary>
		public RadialBaseChartDescription()
		{
		}

		/// <summary>
		/// Gets the control type for RadialBaseChartDescription.
		/// </summary>
		public override string Type { get { return "RadialBaseChart"; } }

		/// <summary>
		/// Gets or sets AngleAxisFormatLabelRef.
		/// </summary>
		[ClientName("angleAxisFormatLabelRef")]
		public string AngleAxisFormatLabelRef
		{
			// Returns the stored reference directly, or null if it was never set.
			get
			{
				return this._angleAxisFormatLabelRef;
			}

			// The value is stored first and the change reported second. So if MarkDirty reads this
			// property during the call, it already sees the new value.
			set
			{
				this._angleAxisFormatLabelRef = value;
				// The dirty name is the PascalCase property name, not the camelCase ClientName
				// text above it. Renaming the property means updating both strings by hand.
				MarkDirty("AngleAxisFormatLabelRef");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisFormatLabelRef.
		/// </summary>
		[ClientName("valueAxisFormatLabelRef")]
		public string ValueAxisFormatLabelRef
		{
			get
			{
				return this._valueAxisFormatLabelRef;
			}

			set
			{
				// Stores the value without comparing it to the old one, so assigning the same
				// string twice reports two changes.
				this._valueAxisFormatLabelRef = value;
				MarkDirty("ValueAxisFormatLabelRef");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelLeftMargin.
		/// </summary>
		[ClientName("angleAxisLabelLeftMargin")]
		public double AngleAxisLabelLeftMargin
		{
			// Returns the stored double, which is 0.0 on a new instance.
			get
			{
				return this._angleAxisLabelLeftMargin;
			}

			set
			{
				// No range check is made here. A margin of -5 is kept as -5 and still marked
				// dirty.
				this._angleAxisLabelLeftMargin = value;
				MarkDirty("AngleAxisLabelLeftMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelTopMargin.
		/// </summary>
		[ClientName("angleAxisLabelTopMargin")]
		public double AngleAxisLabelTopMargin
		{
			get
			{
				return this._angleAxisLabelTopMargin;
			}

			set
			{
				// Each side margin has its own dirty name, so a change to the top margin is
				// reported separately from the other three sides.
				this._angleAxisLabelTopMargin = value;
				MarkDirty("AngleAxisLabelTopMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelRightMargin.
		/// </summary>
		[ClientName("angleAxisLabelRightMargin")]
		public double AngleAxisLabelRightMargin
		{
			get
			{
				return this._angleAxisLabelRightMargin;
			}

			set
			{
				this._angleAxisLabelRightMargin = value;
				MarkDirty("AngleAxisLabelRightMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelBottomMargin.
		/// </summary>
		[ClientName("angleAxisLabelBottomMargin")]
		public double AngleAxisLabelBottomMargin
		{
			get
			{
				return this._angleAxisLabelBottomMargin;
			}

			set
			{
				// Assigning 10 to AngleAxisLabelBottomMargin stores 10 and calls
				// MarkDirty("AngleAxisLabelBottomMargin"). Assigning 10 again repeats both steps.
				this._angleAxisLabelBottomMargin = value;
				MarkDirty("AngleAxisLabelBottomMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelLeftMargin.
		/// </summary>
		[ClientName("valueAxisLabelLeftMargin")]
		public double ValueAxisLabelLeftMargin
		{
			get
			{
				return this._valueAxisLabelLeftMargin;
			}

			set
			{
				// The value-axis margins mirror the angle-axis ones but use their own fields and
				// dirty names. Setting one axis never touches the other.
				this._valueAxisLabelLeftMargin = value;
				MarkDirty("ValueAxisLabelLeftMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelTopMargin.
		/// </summary>
		[ClientName("valueAxisLabelTopMargin")]
		public double ValueAxisLabelTopMargin
		{
			get
			{
				return this._valueAxisLabelTopMargin;
			}

			set
			{
				this._valueAxisLabelTopMargin = value;
				MarkDirty("ValueAxisLabelTopMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelRightMargin.
		/// </summary>
		[ClientName("valueAxisLabelRightMargin")]
		public double ValueAxisLabelRightMargin
		{
			get
			{
				return this._valueAxisLabelRightMargin;
			}

			set
			{
				this._valueAxisLabelRightMargin = value;
				MarkDirty("ValueAxisLabelRightMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelBottomMargin.
		/// </summary>
		[ClientName("valueAxisLabelBottomMargin")]
		public double ValueAxisLabelBottomMargin
		{
			get
			{
				return this._valueAxisLabelBottomMargin;
			}

			set
			{
				this._valueAxisLabelBottomMargin = value;
				MarkDirty("ValueAxisLabelBottomMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelTextColor.
		/// </summary>
		[ClientName("angleAxisLabelTextColor")]
		public string AngleAxisLabelTextColor
		{
			get
			{
				return this._angleAxisLabelTextColor;
			}

			set
			{
				// A null or empty color string is stored and reported like any other value.
				this._angleAxisLabelTextColor = value;
				MarkDirty("AngleAxisLabelTextColor");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelTextColor.
		/// </summary>
		[ClientName("valueAxisLabelTextColor")]
		public string ValueAxisLabelTextColor
		{
			get
			{
				return this._valueAxisLabelTextColor;
			}

			set
			{
				this._valueAxisLabelTextColor = value;
				MarkDirty("ValueAxisLabelTextColor");
			}
		}

		/// <summary>
		/// Gets or sets ActualAngleAxisLabelTextColor.
		/// </summary>
		[ClientName("actualAngleAxisLabelTextColor")]
		public string ActualAngleAxisLabelTextColor
		{
			get
			{
				return this._actualAngleAxisLabelTextColor;
			}

			set
			{
				// Writing this property changes only its own field. AngleAxisLabelTextColor is
				// left as it was, and so is its dirty state.
				this._actualAngleAxisLabelTextColor = value;
				MarkDirty("ActualAngleAxisLabelTextColor");
			}
		}

		/// <summary>
		/// Gets or sets ActualValueAxisLabelTextColor.
		/// </summary>
		[ClientName("actualValueAxisLabelTextColor")]
		public string ActualValueAxisLabelTextColor
		{
			get
			{
				return this._actualValueAxisLabelTextColor;
			}

			set
			{
				// This mirrors the angle-axis version above and is independent of
				// ValueAxisLabelTextColor.
				this._actualValueAxisLabelTextColor = value;
				MarkDirty("ActualValueAxisLabelTextColor");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleMargin.
		/// </summary>
		[ClientName("angleAxisTitleMargin")]
		public double AngleAxisTitleMargin
		{
			get
			{
				return this._angleAxisTitleMargin;
			}

			set
			{
				// Setting the single title margin leaves the four per-side title margins
				// unchanged.
				this._angleAxisTitleMargin = value;
				MarkDirty("AngleAxisTitleMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleMargin.
		/// </summary>
		[ClientName("valueAxisTitleMargin")]
		public double ValueAxisTitleMargin
		{
			get
			{
				return this._valueAxisTitleMargin;
			}

			set
			{
				this._valueAxisTitleMargin = value;
				MarkDirty("ValueAxisTitleMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleLeftMargin.
		/// </summary>
		[ClientName("angleAxisTitleLeftMargin")]
		public double AngleAxisTitleLeftMargin
		{
			get
			{
				return this._angleAxisTitleLeftMargin;
			}

			set
			{
				// Per-side title margins are reported one by one. Setting all four sides makes
				// four separate MarkDirty calls.
				this._angleAxisTitleLeftMargin = value;
				MarkDirty("AngleAxisTitleLeftMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleLeftMargin.
		/// </summary>
		[ClientName("valueAxisTitleLeftMargin")]
		public double ValueAxisTitleLeftMargin
		{
			get
			{
				return this._valueAxisTitleLeftMargin;
			}

			set
			{
				this._valueAxisTitleLeftMargin = value;
				MarkDirty("ValueAxisTitleLeftMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleTopMargin.
		/// </summary>
		[ClientName("angleAxisTitleTopMargin")]
		public double AngleAxisTitleTopMargin
		{
			get
			{
				return this._angleAxisTitleTopMargin;
			}

			set
			{
				this._angleAxisTitleTopMargin = value;
				MarkDirty("AngleAxisTitleTopMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleTopMargin.
		/// </summary>
		[ClientName("valueAxisTitleTopMargin")]
		public double ValueAxisTitleTopMargin
		{
			get
			{
				return this._valueAxisTitleTopMargin;
			}

			set
			{
				this._valueAxisTitleTopMargin = value;
				MarkDirty("ValueAxisTitleTopMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleRightMargin.
		/// </summary>
		[ClientName("angleAxisTitleRightMargin")]
		public double AngleAxisTitleRightMargin
		{
			get
			{
				return this._angleAxisTitleRightMargin;
			}

			set
			{
				this._angleAxisTitleRightMargin = value;
				MarkDirty("AngleAxisTitleRightMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleRightMargin.
		/// </summary>
		[ClientName("valueAxisTitleRightMargin")]
		public double ValueAxisTitleRightMargin
		{
			get
			{
				return this._valueAxisTitleRightMargin;
			}

			set
			{
				this._valueAxisTitleRightMargin = value;
				MarkDirty("ValueAxisTitleRightMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleBottomMargin.
		/// </summary>
		[ClientName("angleAxisTitleBottomMargin")]
		public double AngleAxisTitleBottomMargin
		{
			get
			{
				return this._angleAxisTitleBottomMargin;
			}

			set
			{
				this._angleAxisTitleBottomMargin = value;
				MarkDirty("AngleAxisTitleBottomMargin");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleBottomMargin.
		/// </summary>
		[ClientName("valueAxisTitleBottomMargin")]
		public double ValueAxisTitleBottomMargin
		{
			get
			{
				return this._valueAxisTitleBottomMargin;
			}

			set
			{
				this._valueAxisTitleBottomMargin = value;
				MarkDirty("ValueAxisTitleBottomMargin");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleTextColor.
		/// </summary>
		[ClientName("angleAxisTitleTextColor")]
		public string AngleAxisTitleTextColor
		{
			get
			{
				return this._angleAxisTitleTextColor;
			}

			set
			{
				// Title color is stored separately from label color, so changing one leaves the
				// other alone.
				this._angleAxisTitleTextColor = value;
				MarkDirty("AngleAxisTitleTextColor");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleTextColor.
		/// </summary>
		[ClientName("valueAxisTitleTextColor")]
		public string ValueAxisTitleTextColor
		{
			get
			{
				return this._valueAxisTitleTextColor;
			}

			set
			{
				this._valueAxisTitleTextColor = value;
				MarkDirty("ValueAxisTitleTextColor");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelTextStyle.
		/// </summary>
		[ClientName("angleAxisLabelTextStyle")]
		public string AngleAxisLabelTextStyle
		{
			get
			{
				return this._angleAxisLabelTextStyle;
			}

			set
			{
				// The style text is kept as given, and its meaning is not checked here.
				this._angleAxisLabelTextStyle = value;
				MarkDirty("AngleAxisLabelTextStyle");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelTextStyle.
		/// </summary>
		[ClientName("valueAxisLabelTextStyle")]
		public string ValueAxisLabelTextStyle
		{
			get
			{
				return this._valueAxisLabelTextStyle;
			}

			set
			{
				this._valueAxisLabelTextStyle = value;
				MarkDirty("ValueAxisLabelTextStyle");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleTextStyle.
		/// </summary>
		[ClientName("angleAxisTitleTextStyle")]
		public string AngleAxisTitleTextStyle
		{
			get
			{
				return this._angleAxisTitleTextStyle;
			}

			set
			{
				this._angleAxisTitleTextStyle = value;
				MarkDirty("AngleAxisTitleTextStyle");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleTextStyle.
		/// </summary>
		[ClientName("valueAxisTitleTextStyle")]
		public string ValueAxisTitleTextStyle
		{
			get
			{
				return this._valueAxisTitleTextStyle;
			}

			set
			{
				this._valueAxisTitleTextStyle = value;
				MarkDirty("ValueAxisTitleTextStyle");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelRef.
		/// </summary>
		[ClientName("angleAxisLabelRef")]
		public string AngleAxisLabelRef
		{
			get
			{
				return this._angleAxisLabelRef;
			}

			set
			{
				// Reported under the name "AngleAxisLabelRef", which differs from
				// "AngleAxisFormatLabelRef", so the two references are tracked as separate
				// changes.
				this._angleAxisLabelRef = value;
				MarkDirty("AngleAxisLabelRef");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelRef.
		/// </summary>
		[ClientName("valueAxisLabelRef")]
		public string ValueAxisLabelRef
		{
			get
			{
				return this._valueAxisLabelRef;
			}

			set
			{
				this._valueAxisLabelRef = value;
				MarkDirty("ValueAxisLabelRef");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisMajorStroke.
		/// </summary>
		[ClientName("angleAxisMajorStroke")]
		public string AngleAxisMajorStroke
		{
			get
			{
				return this._angleAxisMajorStroke;
			}

			set
			{
				// Only the color string is stored. The matching thickness keeps whatever value it
				// already had.
				this._angleAxisMajorStroke = value;
				MarkDirty("AngleAxisMajorStroke");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisMajorStroke.
		/// </summary>
		[ClientName("valueAxisMajorStroke")]
		public string ValueAxisMajorStroke
		{
			get
			{
				return this._valueAxisMajorStroke;
			}

			set
			{
				this._valueAxisMajorStroke = value;
				MarkDirty("ValueAxisMajorStroke");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisMajorStrokeThickness.
		/// </summary>
		[ClientName("angleAxisMajorStrokeThickness")]
		public double AngleAxisMajorStrokeThickness
		{
			get
			{
				return this._angleAxisMajorStrokeThickness;
			}

			set
			{
				// A thickness of 0 is accepted and marked dirty like any other number.
				this._angleAxisMajorStrokeThickness = value;
				MarkDirty("AngleAxisMajorStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisMajorStrokeThickness.
		/// </summary>
		[ClientName("valueAxisMajorStrokeThickness")]
		public double ValueAxisMajorStrokeThickness
		{
			get
			{
				return this._valueAxisMajorStrokeThickness;
			}

			set
			{
				this._valueAxisMajorStrokeThickness = value;
				MarkDirty("ValueAxisMajorStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisMinorStrokeThickness.
		/// </summary>
		[ClientName("angleAxisMinorStrokeThickness")]
		public double AngleAxisMinorStrokeThickness
		{
			get
			{
				return this._angleAxisMinorStrokeThickness;
			}

			set
			{
				// The minor thickness is separate from the major thickness, and its dirty name is
				// distinct too.
				this._angleAxisMinorStrokeThickness = value;
				MarkDirty("AngleAxisMinorStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisMinorStrokeThickness.
		/// </summary>
		[ClientName("valueAxisMinorStrokeThickness")]
		public double ValueAxisMinorStrokeThickness
		{
			get
			{
				return this._valueAxisMinorStrokeThickness;
			}

			set
			{
				this._valueAxisMinorStrokeThickness = value;
				MarkDirty("ValueAxisMinorStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisStrip.
		/// </summary>
		[ClientName("angleAxisStrip")]
		public string AngleAxisStrip
		{
			get
			{
				return this._angleAxisStrip;
			}

			set
			{
				// The strip value is held as raw text per axis.
				this._angleAxisStrip = value;
				MarkDirty("AngleAxisStrip");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisStrip.
		/// </summary>
		[ClientName("valueAxisStrip")]
		public string ValueAxisStrip
		{
			get
			{
				return this._valueAxisStrip;
			}

			set
			{
				this._valueAxisStrip = value;
				MarkDirty("ValueAxisStrip");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisStroke.
		/// </summary>
		[ClientName("angleAxisStroke")]
		public string AngleAxisStroke
		{
			get
			{
				return this._angleAxisStroke;
			}

			set
			{
				this._angleAxisStroke = value;
				MarkDirty("AngleAxisStroke");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisStroke.
		/// </summary>
		[ClientName("valueAxisStroke")]
		public string ValueAxisStroke
		{
			get
			{
				return this._valueAxisStroke;
			}

			set
			{
				this._valueAxisStroke = value;
				MarkDirty("ValueAxisStroke");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisStrokeThickness.
		/// </summary>
		[ClientName("angleAxisStrokeThickness")]
		public double AngleAxisStrokeThickness
		{
			get
			{
				return this._angleAxisStrokeThickness;
			}

			set
			{
				// The axis line thickness is stored without bounds, so NaN is kept as NaN.
				this._angleAxisStrokeThickness = value;
				MarkDirty("AngleAxisStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisStrokeThickness.
		/// </summary>
		[ClientName("valueAxisStrokeThickness")]
		public double ValueAxisStrokeThickness
		{
			get
			{
				return this._valueAxisStrokeThickness;
			}

			set
			{
				this._valueAxisStrokeThickness = value;
				MarkDirty("ValueAxisStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTickLength.
		/// </summary>
		[ClientName("angleAxisTickLength")]
		public double AngleAxisTickLength
		{
			get
			{
				return this._angleAxisTickLength;
			}

			set
			{
				// Setting the tick length to 4 stores 4.0 and reports "AngleAxisTickLength". It
				// does not change the tick stroke or its thickness.
				this._angleAxisTickLength = value;
				MarkDirty("AngleAxisTickLength");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTickLength.
		/// </summary>
		[ClientName("valueAxisTickLength")]
		public double ValueAxisTickLength
		{
			get
			{
				return this._valueAxisTickLength;
			}

			set
			{
				this._valueAxisTickLength = value;
				MarkDirty("ValueAxisTickLength");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTickStroke.
		/// </summary>
		[ClientName("angleAxisTickStroke")]
		public string AngleAxisTickStroke
		{
			get
			{
				return this._angleAxisTickStroke;
			}

			set
			{
				// The tick stroke color is a string that is separate from the main axis stroke.
				this._angleAxisTickStroke = value;
				MarkDirty("AngleAxisTickStroke");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTickStroke.
		/// </summary>
		[ClientName("valueAxisTickStroke")]
		public string ValueAxisTickStroke
		{
			get
			{
				return this._valueAxisTickStroke;
			}

			set
			{
				this._valueAxisTickStroke = value;
				MarkDirty("ValueAxisTickStroke");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTickStrokeThickness.
		/// </summary>
		[ClientName("angleAxisTickStrokeThickness")]
		public double AngleAxisTickStrokeThickness
		{
			get
			{
				return this._angleAxisTickStrokeThickness;
			}

			set
			{
				this._angleAxisTickStrokeThickness = value;
				MarkDirty("AngleAxisTickStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTickStrokeThickness.
		/// </summary>
		[ClientName("valueAxisTickStrokeThickness")]
		public double ValueAxisTickStrokeThickness
		{
			get
			{
				return this._valueAxisTickStrokeThickness;
			}

			set
			{
				this._valueAxisTickStrokeThickness = value;
				MarkDirty("ValueAxisTickStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitle.
		/// </summary>
		[ClientName("angleAxisTitle")]
		public string AngleAxisTitle
		{
			get
			{
				return this._angleAxisTitle;
			}

			set
			{
				// Null clears the stored title to null and is still reported as a change.
				this._angleAxisTitle = value;
				MarkDirty("AngleAxisTitle");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitle.
		/// </summary>
		[ClientName("valueAxisTitle")]
		public string ValueAxisTitle
		{
			get
			{
				return this._valueAxisTitle;
			}

			set
			{
				this._valueAxisTitle = value;
				MarkDirty("ValueAxisTitle");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisMinorStroke.
		/// </summary>
		[ClientName("angleAxisMinorStroke")]
		public string AngleAxisMinorStroke
		{
			get
			{
				return this._angleAxisMinorStroke;
			}

			set
			{
				// The minor stroke color is kept apart from the major stroke color.
				this._angleAxisMinorStroke = value;
				MarkDirty("AngleAxisMinorStroke");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisMinorStroke.
		/// </summary>
		[ClientName("valueAxisMinorStroke")]
		public string ValueAxisMinorStroke
		{
			get
			{
				return this._valueAxisMinorStroke;
			}

			set
			{
				this._valueAxisMinorStroke = value;
				MarkDirty("ValueAxisMinorStroke");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelAngle.
		/// </summary>
		[ClientName("angleAxisLabelAngle")]
		public double AngleAxisLabelAngle
		{
			get
			{
				return this._angleAxisLabelAngle;
			}

			set
			{
				// Assigning 45 stores 45. Assigning -315 stores -315 rather than 45, because no
				// wrapping is done.
				this._angleAxisLabelAngle = value;
				MarkDirty("AngleAxisLabelAngle");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelAngle.
		/// </summary>
		[ClientName("valueAxisLabelAngle")]
		public double ValueAxisLabelAngle
		{
			get
			{
				return this._valueAxisLabelAngle;
			}

			set
			{
				this._valueAxisLabelAngle = value;
				MarkDirty("ValueAxisLabelAngle");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisExtent.
		/// </summary>
		[ClientName("angleAxisExtent")]
		public double AngleAxisExtent
		{
			get
			{
				return this._angleAxisExtent;
			}

			set
			{
				// The extent is stored as given, even if it is larger than the maximum extent.
				this._angleAxisExtent = value;
				MarkDirty("AngleAxisExtent");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisMaximumExtent.
		/// </summary>
		[ClientName("angleAxisMaximumExtent")]
		public double AngleAxisMaximumExtent
		{
			get
			{
				return this._angleAxisMaximumExtent;
			}

			set
			{
				// Changing the maximum leaves the current extent and the percentage untouched, so
				// the three can disagree.
				this._angleAxisMaximumExtent = value;
				MarkDirty("AngleAxisMaximumExtent");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisMaximumExtentPercentage.
		/// </summary>
		[ClientName("angleAxisMaximumExtentPercentage")]
		public double AngleAxisMaximumExtentPercentage
		{
			get
			{
				return this._angleAxisMaximumExtentPercentage;
			}

			set
			{
				// The percentage is not scaled or clamped. Assigning 150 stores 150, and assigning
				// 0.5 stores 0.5.
				this._angleAxisMaximumExtentPercentage = value;
				MarkDirty("AngleAxisMaximumExtentPercentage");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisExtent.
		/// </summary>
		[ClientName("valueAxisExtent")]
		public double ValueAxisExtent
		{
			get
			{
				return this._valueAxisExtent;
			}

			set
			{
				// The value axis keeps its own extent triple, independent of the angle axis.
				this._valueAxisExtent = value;
				MarkDirty("ValueAxisExtent");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisMaximumExtent.
		/// </summary>
		[ClientName("valueAxisMaximumExtent")]
		public double ValueAxisMaximumExtent
		{
			get
			{
				return this._valueAxisMaximumExtent;
			}

			set
			{
				this._valueAxisMaximumExtent = value;
				MarkDirty("ValueAxisMaximumExtent");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisMaximumExtentPercentage.
		/// </summary>
		[ClientName("valueAxisMaximumExtentPercentage")]
		public double ValueAxisMaximumExtentPercentage
		{
			get
			{
				return this._valueAxisMaximumExtentPercentage;
			}

			set
			{
				// Like the angle-axis percentage, this stores the raw double and reports the
				// change.
				this._valueAxisMaximumExtentPercentage = value;
				MarkDirty("ValueAxisMaximumExtentPercentage");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleAngle.
		/// </summary>
		[ClientName("angleAxisTitleAngle")]
		public double AngleAxisTitleAngle
		{
			get
			{
				return this._angleAxisTitleAngle;
			}

			set
			{
				// The title angle is independent of the label angle on the same axis.
				this._angleAxisTitleAngle = value;
				MarkDirty("AngleAxisTitleAngle");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleAngle.
		/// </summary>
		[ClientName("valueAxisTitleAngle")]
		public double ValueAxisTitleAngle
		{
			get
			{
				return this._valueAxisTitleAngle;
			}

			set
			{
				this._valueAxisTitleAngle = value;
				MarkDirty("ValueAxisTitleAngle");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisInverted.
		/// </summary>
		[ClientName("angleAxisInverted")]
		public bool AngleAxisInverted
		{
			get
			{
				return this._angleAxisInverted;
			}

			set
			{
				// There is no equality check. Assigning false when the field is already false
				// still calls MarkDirty("AngleAxisInverted").
				this._angleAxisInverted = value;
				MarkDirty("AngleAxisInverted");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisInverted.
		/// </summary>
		[ClientName("valueAxisInverted")]
		public bool ValueAxisInverted
		{
			get
			{
				return this._valueAxisInverted;
			}

			set
			{
				// Flipping the value axis leaves the angle axis flag unchanged.
				this._valueAxisInverted = value;
				MarkDirty("ValueAxisInverted");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisTitleAlignment.
		/// </summary>
		[ClientName("angleAxisTitleAlignment")]
		public string AngleAxisTitleAlignment
		{
			get
			{
				return this._angleAxisTitleAlignment;
			}

			set
			{
				// Any alignment text is accepted, including text that matches no known alignment.
				this._angleAxisTitleAlignment = value;
				MarkDirty("AngleAxisTitleAlignment");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisTitleAlignment.
		/// </summary>
		[ClientName("valueAxisTitleAlignment")]
		public string ValueAxisTitleAlignment
		{
			get
			{
				return this._valueAxisTitleAlignment;
			}

			set
			{
				this._valueAxisTitleAlignment = value;
				MarkDirty("ValueAxisTitleAlignment");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelHorizontalAlignment.
		/// </summary>
		[ClientName("angleAxisLabelHorizontalAlignment")]
		public string AngleAxisLabelHorizontalAlignment
		{
			get
			{
				return this._angleAxisLabelHorizontalAlignment;
			}

			set
			{
				// The horizontal and vertical alignments are separate fields with separate dirty
				// names.
				this._angleAxisLabelHorizontalAlignment = value;
				MarkDirty("AngleAxisLabelHorizontalAlignment");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelHorizontalAlignment.
		/// </summary>
		[ClientName("valueAxisLabelHorizontalAlignment")]
		public string ValueAxisLabelHorizontalAlignment
		{
			get
			{
				return this._valueAxisLabelHorizontalAlignment;
			}

			set
			{
				this._valueAxisLabelHorizontalAlignment = value;
				MarkDirty("ValueAxisLabelHorizontalAlignment");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelVerticalAlignment.
		/// </summary>
		[ClientName("angleAxisLabelVerticalAlignment")]
		public string AngleAxisLabelVerticalAlignment
		{
			get
			{
				return this._angleAxisLabelVerticalAlignment;
			}

			set
			{
				this._angleAxisLabelVerticalAlignment = value;
				MarkDirty("AngleAxisLabelVerticalAlignment");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelVerticalAlignment.
		/// </summary>
		[ClientName("valueAxisLabelVerticalAlignment")]
		public string ValueAxisLabelVerticalAlignment
		{
			get
			{
				return this._valueAxisLabelVerticalAlignment;
			}

			set
			{
				this._valueAxisLabelVerticalAlignment = value;
				MarkDirty("ValueAxisLabelVerticalAlignment");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelVisibility.
		/// </summary>
		[ClientName("angleAxisLabelVisibility")]
		public string AngleAxisLabelVisibility
		{
			get
			{
				return this._angleAxisLabelVisibility;
			}

			set
			{
				// The visibility string is stored raw, and a misspelled value is kept and reported
				// like a valid one.
				this._angleAxisLabelVisibility = value;
				MarkDirty("AngleAxisLabelVisibility");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelVisibility.
		/// </summary>
		[ClientName("valueAxisLabelVisibility")]
		public string ValueAxisLabelVisibility
		{
			get
			{
				return this._valueAxisLabelVisibility;
			}

			set
			{
				this._valueAxisLabelVisibility = value;
				MarkDirty("ValueAxisLabelVisibility");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelLocation.
		/// </summary>
		[ClientName("valueAxisLabelLocation")]
		public string ValueAxisLabelLocation
		{
			get
			{
				return this._valueAxisLabelLocation;
			}

			set
			{
				// Reported as "ValueAxisLabelLocation". The angle-axis location below is tracked
				// on its own.
				this._valueAxisLabelLocation = value;
				MarkDirty("ValueAxisLabelLocation");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelLocation.
		/// </summary>
		[ClientName("angleAxisLabelLocation")]
		public string AngleAxisLabelLocation
		{
			get
			{
				return this._angleAxisLabelLocation;
			}

			set
			{
				this._angleAxisLabelLocation = value;
				MarkDirty("AngleAxisLabelLocation");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelFormat.
		/// </summary>
		[ClientName("angleAxisLabelFormat")]
		public string AngleAxisLabelFormat
		{
			get
			{
				return this._angleAxisLabelFormat;
			}

			set
			{
				// Changing the format string does not touch the specifier array, and the reverse
				// holds too.
				this._angleAxisLabelFormat = value;
				MarkDirty("AngleAxisLabelFormat");
			}
		}

		/// <summary>
		/// Gets or sets AngleAxisLabelFormatSpecifiers.
		/// </summary>
		[ClientName("angleAxisLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] AngleAxisLabelFormatSpecifiers
		{
			get
			{
				// Returns the same array instance that was assigned, so callers can edit its
				// elements in place without going through the setter.
				return this._angleAxisLabelFormatSpecifiers;
			}

			set
			{
				// Only the reference is stored. If an array of two specifiers is assigned and its
				// element [0] is later replaced, MarkDirty is not called. Reassigning the same
				// array through this setter reports the change.
				this._angleAxisLabelFormatSpecifiers = value;
				MarkDirty("AngleAxisLabelFormatSpecifiers");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelFormat.
		/// </summary>
		[ClientName("valueAxisLabelFormat")]
		public string ValueAxisLabelFormat
		{
			get
			{
				return this._valueAxisLabelFormat;
			}

			set
			{
				// The value-axis format string is stored and reported apart from its specifier
				// array.
				this._valueAxisLabelFormat = value;
				MarkDirty("ValueAxisLabelFormat");
			}
		}

		/// <summary>
		/// Gets or sets ValueAxisLabelFormatSpecifiers.
		/// </summary>
		[ClientName("valueAxisLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] ValueAxisLabelFormatSpecifiers
		{
			get
			{
				return this._valueAxisLabelFormatSpecifiers;
			}

			set
			{
				// The same reference rules apply as for the angle axis. Element edits after
				// assignment go unreported unless the property is assigned again.
				this._valueAxisLabelFormatSpecifiers = value;
				MarkDirty("ValueAxisLabelFormatSpecifiers");
			}
		}
	}
}
