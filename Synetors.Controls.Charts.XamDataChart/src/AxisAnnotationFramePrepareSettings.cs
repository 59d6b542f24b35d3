using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A plain holder with no logic. Every property is an auto-property, so a new instance starts
	/// with null brushes, null annotations and image paths, zero for every double, an all-zero
	/// Thickness, and false for every flag. A fresh instance therefore has badges and annotations
	/// switched off until the flags are set.
	/// </summary>
	internal class AxisAnnotationFramePrepareSettings
	{
		#region Properties

		#region XAxisAnnotationBackground

		/// <summary>
		/// Gets/sets an annotation background for the X Axis.
		/// </summary>
		public Brush XAxisAnnotationBackground
		{
			// Stores the Brush reference as given, so the setting and its source share the same
			// brush object. Null is accepted and is the starting value.
			get;
			set;
		}

		#endregion XAxisAnnotationBackground

		#region YAxisAnnotationBackground

		/// <summary>
		/// Gets/sets an annotation background for the Y Axis.
		/// </summary>
		public Brush YAxisAnnotationBackground
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBackground

		#region XAxisAnnotationOutline

		/// <summary>
		/// Gets/sets an outline color for the X Axis' annotations.
		/// </summary>
		public Brush XAxisAnnotationOutline
		{
			get;
			set;
		}

		#endregion XAxisAnnotationOutline

		#region YAxisAnnotationOutline

		/// <summary>
		/// Gets/sets an outline color for the Y Axis' annotations.
		/// </summary>
		public Brush YAxisAnnotationOutline
		{
			get;
			set;
		}

		#endregion YAxisAnnotationOutline

		#region XAxisAnnotationTextColor

		/// <summary>
		/// Gets/sets a TextColor for the X Axis' annotations.
		/// </summary>
		public Brush XAxisAnnotationTextColor
		{
			get;
			set;
		}

		#endregion XAxisAnnotationTextColor

		#region YAxisAnnotationTextColor

		/// <summary>
		/// Gets/sets a TextColor for the Y Axis' annotations.
		/// </summary>
		public Brush YAxisAnnotationTextColor
		{
			get;
			set;
		}

		#endregion YAxisAnnotationTextColor

		#region XAxisAnnotationBadgeBackground

		/// <summary>
		/// Gets/sets a badge background for the X Axis' annotations.
		/// </summary>
		public Brush XAxisAnnotationBadgeBackground
		{
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeBackground

		#region YAxisAnnotationBadgeBackground

		/// <summary>
		/// Gets/sets a badge background for the Y Axis' annotations.
		/// </summary>
		public Brush YAxisAnnotationBadgeBackground
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeBackground

		#region XAxisAnnotationBadgeOutline

		/// <summary>
		/// Gets/sets a badge outline for the X Axis' annotations.
		/// </summary>
		public Brush XAxisAnnotationBadgeOutline
		{
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeOutline

		#region YAxisAnnotationBadgeOutline

		/// <summary>
		/// Gets/sets a badge outline for the Y Axis' annotations.
		/// </summary>
		public Brush YAxisAnnotationBadgeOutline
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeOutline

		#region XAxisAnnotationPadding

		/// <summary>
		/// Gets/sets the padding for the X Axis' annotations.
		/// </summary>
		public Thickness XAxisAnnotationPadding
		{
			// Thickness is a struct, so this holds a copy. Changing the Thickness that was
			// assigned afterwards does not alter the padding stored here.
			get;
			set;
		}

		#endregion XAxisAnnotationPadding

		#region YAxisAnnotationPadding

		/// <summary>
		/// Gets/sets the padding for the Y Axis' annotations.
		/// </summary>
		public Thickness YAxisAnnotationPadding
		{
			get;
			set;
		}

		#endregion YAxisAnnotationPadding

		#region XAxisAnnotationBackgroundCornerRadius

		/// <summary>
		/// Gets/sets the background corner raidus for the X Axis' annotations.
		/// </summary>
		public double XAxisAnnotationBackgroundCornerRadius
		{
			// No range check is made. Negative, NaN or infinite values are stored unchanged, so
			// any limits must be enforced by whatever reads this.
			get;
			set;
		}

		#endregion XAxisAnnotationBackgroundCornerRadius

		#region YAxisAnnotationBackgroundCornerRadius

		/// <summary>
		/// Gets/sets the background corner raidus for the Y Axis' annotations.
		/// </summary>
		public double YAxisAnnotationBackgroundCornerRadius
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBackgroundCornerRadius

		#region XAxisAnnotationStrokeThickness

		/// <summary>
		/// Gets/sets the background outline thickness for the X Axis' annotations.
		/// </summary>
		public double XAxisAnnotationStrokeThickness
		{
			get;
			set;
		}

		#endregion XAxisAnnotationStrokeThickness

		#region YAxisAnnotationStrokeThickness

		/// <summary>
		/// Gets/sets the background outline thickness for the Y Axis' annotations.
		/// </summary>
		public double YAxisAnnotationStrokeThickness
		{
			get;
			set;
		}

		#endregion YAxisAnnotationStrokeThickness

		#region XAxisAnnotationBadgeOutlineThickness

		/// <summary>
		/// Gets/sets the badge outline thickness for the X Axis' annotations.
		/// </summary>
		public double XAxisAnnotationBadgeOutlineThickness
		{
			// Kept apart from the annotation stroke thickness, so the badge outline and the
			// annotation outline can differ, for example 1 and 2.
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeOutlineThickness

		#region YAxisAnnotationBadgeOutlineThickness

		/// <summary>
		/// Gets/sets the badge outline thickness for the Y Axis' annotations.
		/// </summary>
		public double YAxisAnnotationBadgeOutlineThickness
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeOutlineThickness

		#region XAxisAnnotationBadgeCornerRadius

		/// <summary>
		/// Gets/sets the badge corner radius for the X Axis' annotations.
		/// </summary>
		public double XAxisAnnotationBadgeCornerRadius
		{
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeCornerRadius

		#region YAxisAnnotationBadgeCornerRadius

		/// <summary>
		/// Gets/sets the badge corner radius for the Y Axis' annotations.
		/// </summary>
		public double YAxisAnnotationBadgeCornerRadius
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeCornerRadius

		#region XAxisAnnotationBadgeSize

		/// <summary>
		/// Gets/sets the badge size for the X Axis' annotations.
		/// </summary>
		public double XAxisAnnotationBadgeSize
		{
			// Zero by default, so a badge that is enabled but has no size set will have no extent
			// unless a reader substitutes its own value.
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeSize

		#region YAxisAnnotationBadgeSize

		/// <summary>
		/// Gets/sets the badge size for the Y Axis' annotations.
		/// </summary>
		public double YAxisAnnotationBadgeSize
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeSize

		#region XAxisAnnotationBadgeMargin

		/// <summary>
		/// Gets/sets the margin for the X Axis' annotation badges.
		/// </summary>
		public double XAxisAnnotationBadgeMargin
		{
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeMargin

		#region YAxisAnnotationBadgeMargin

		/// <summary>
		/// Gets/sets the margin for the Y Axis' annotation badges.
		/// </summary>
		public double YAxisAnnotationBadgeMargin
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeMargin

		#region XAxisUserAnnotation

		/// <summary>
		/// Gets/sets a UserBaseAnnotation for the X Axis.
		/// </summary>
		public UserBaseAnnotation XAxisUserAnnotation
		{
			// Null by default. Readers must allow for no user annotation being set for this axis.
			get;
			set;
		}

		#endregion XAxisUserAnnotation

		#region YAxisUserAnnotation

		/// <summary>
		/// Gets/sets a UserBaseAnnotation for the Y Axis.
		/// </summary>
		public UserBaseAnnotation YAxisUserAnnotation
		{
			get;
			set;
		}

		#endregion YAxisUserAnnotation

		#region XAxisAnnotationBadgeImagePath

		/// <summary>
		/// Gets/sets an imge path for the X Axis' annotation badge.
		/// </summary>
		public string XAxisAnnotationBadgeImagePath
		{
			// Any string is accepted, including null or empty. Nothing here checks that the path
			// exists.
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeImagePath

		#region YAxisAnnotationBadgeImagePath

		/// <summary>
		/// Gets/sets an imge path for the Y Axis' annotation badge.
		/// </summary>
		public string YAxisAnnotationBadgeImagePath
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeImagePath

		#region XAxisAnnotationBadgeEnabled

		/// <summary>
		/// Gets/sets whether X Axis annotation badges are enabled.
		/// </summary>
		public bool XAxisAnnotationBadgeEnabled
		{
			// Independent of ShowXAnnotation. Either flag can be true while the other is false, so
			// a reader must check both when both matter.
			get;
			set;
		}

		#endregion XAxisAnnotationBadgeEnabled

		#region YAxisAnnotationBadgeEnabled

		/// <summary>
		/// Gets/sets whether Y Axis annotation badges are enabled.
		/// </summary>
		public bool YAxisAnnotationBadgeEnabled
		{
			get;
			set;
		}

		#endregion YAxisAnnotationBadgeEnabled

		#region ShowXAnnotation

		/// <summary>
		/// Gets/sets whether to show X Axis annotations.
		/// </summary>
		public bool ShowXAnnotation
		{
			// Starts false. The X and Y flags are separate, so one axis can show annotations while
			// the other does not.
			get;
			set;
		}

		#endregion ShowXAnnotation

		#region ShowYAnnotation

		/// <summary>
		/// Gets/sets whether to show Y Axis annotations.
		/// </summary>
		public bool ShowYAnnotation
		{
			get;
			set;
		}

		#endregion ShowYAnnotation

		#endregion Properties
	}
}
