/*
 * Describes the carousel element and registers it with a TypeDescriptionContext. The element has
 * eleven plain settings (five Booleans, four strings, two doubles) plus three string event
 * references. Each setter stores its value and passes the property name to MarkDirty, and
 * FillMetadata writes a key with that same name and a type tag. The first time the table is marked
 * on a context, EnsureMetadata also registers the event-args types named by the event entries,
 * NumberEventArgs and VoidEventArgs, so Register leaves the carousel and those args types known.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Synetors.Windows.Helpers;
using Synetors.Controls.Interactions;
using Synetors.Controls.Layouts;
using Synetors.Controls.Layouts.Primitives;
using Synetors.Controls.Charts;
using Synetors.Controls.Maps;
using Synetors.Controls.Menus;
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Data;
using Synetors.Controls.Extensions;
using Synetors.Controls.Extensions.Primitives;
using Synetors.Controls.Gauges;
using Synetors.Controls.Gauges.Primitives;
using Synetors.Controls.Schedules;
using Synetors.Controls.Schedules.TimelineView;
using Synetors.Controls.Schedules.Primitives;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Menus.Primitives;
using Synetors.Themes;
using System.ComponentModel.Design.Serialization;
using Synetors.Collections;

using System.Runtime.CompilerServices;

using Synetors.Themes.Descriptions;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebCarouselDescription : Description
	{
		#region Description Properties

		/// <summary>
		/// All Booleans default to false, strings to null and doubles to 0 until set.
		/// </summary>
		private bool __disableLoop;
		private bool __disablePauseOnInteraction;
		private bool __hideNavigation;
		private bool __hideIndicators;
		private bool __vertical;
		private string __indicatorsOrientation;
		/// <summary>
		/// The label formats are plain strings and are not parsed here. Metadata tags them
		/// "String".
		/// </summary>
		private string __indicatorsLabelFormat;
		private string __slidesLabelFormat;
		/// <summary>
		/// Stored as given: negative, zero or NaN values are not rejected here.
		/// </summary>
		private double __interval;
		private double __maximumIndicatorsCount;
		private string __animationType;
		/// <summary>
		/// The backing fields of the three event references drop the "Ref" suffix that the
		/// properties and metadata keys carry.
		/// </summary>
		private string __slideChanged;
		private string __playing;
		private string __paused;

		#region DisableLoop

		[global::System.Runtime.CompilerServices.ClientName("disableLoop")]
		public bool DisableLoop
		{
			get { return __disableLoop; }
			set { __disableLoop = value; this.MarkDirty("DisableLoop"); }
		}
		#endregion // DisableLoop

		#region DisablePauseOnInteraction

		[global::System.Runtime.CompilerServices.ClientName("disablePauseOnInteraction")]
		public bool DisablePauseOnInteraction
		{
			get { return __disablePauseOnInteraction; }
			set { __disablePauseOnInteraction = value; this.MarkDirty("DisablePauseOnInteraction"); }
		}
		#endregion // DisablePauseOnInteraction

		#region HideNavigation

		[global::System.Runtime.CompilerServices.ClientName("hideNavigation")]
		public bool HideNavigation
		{
			get { return __hideNavigation; }
			set { __hideNavigation = value; this.MarkDirty("HideNavigation"); }
		}
		#endregion // HideNavigation

		#region HideIndicators

		[global::System.Runtime.CompilerServices.ClientName("hideIndicators")]
		public bool HideIndicators
		{
			get { return __hideIndicators; }
			set { __hideIndicators = value; this.MarkDirty("HideIndicators"); }
		}
		#endregion // HideIndicators

		#region Vertical

		[global::System.Runtime.CompilerServices.ClientName("vertical")]
		public bool Vertical
		{
			get { return __vertical; }
			set { __vertical = value; this.MarkDirty("Vertical"); }
		}
		#endregion // Vertical

		#region IndicatorsOrientation

		[global::System.Runtime.CompilerServices.ClientName("indicatorsOrientation")]
		public string IndicatorsOrientation
		{
			get { return __indicatorsOrientation;}
			// Any string is accepted. Metadata lists "End;Start" as its names, but the setter does
			// not check against them.
			set { __indicatorsOrientation = value;  this.MarkDirty("IndicatorsOrientation"); }
		}
		#endregion // IndicatorsOrientation

		#region IndicatorsLabelFormat

		[global::System.Runtime.CompilerServices.ClientName("indicatorsLabelFormat")]
		public string IndicatorsLabelFormat
		{
			get { return __indicatorsLabelFormat; }
			set { __indicatorsLabelFormat = value; this.MarkDirty("IndicatorsLabelFormat"); }
		}
		#endregion // IndicatorsLabelFormat

		#region SlidesLabelFormat

		[global::System.Runtime.CompilerServices.ClientName("slidesLabelFormat")]
		public string SlidesLabelFormat
		{
			get { return __slidesLabelFormat; }
			set { __slidesLabelFormat = value; this.MarkDirty("SlidesLabelFormat"); }
		}
		#endregion // SlidesLabelFormat

		#region Interval

		[global::System.Runtime.CompilerServices.ClientName("interval")]
		public double Interval
		{
			get { return __interval; }
			// Unlike the two enumerated strings, this value has no listed names or bounds.
			// Metadata tags it "Number:double".
			set { __interval = value; this.MarkDirty("Interval"); }
		}
		#endregion // Interval

		#region MaximumIndicatorsCount

		/// <summary>
		/// Typed double, matching its "Number:double" tag. No rounding happens here.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientName("maximumIndicatorsCount")]
		public double MaximumIndicatorsCount
		{
			get { return __maximumIndicatorsCount; }
			set { __maximumIndicatorsCount = value; this.MarkDirty("MaximumIndicatorsCount"); }
		}
		#endregion // MaximumIndicatorsCount

		#region AnimationType

		[global::System.Runtime.CompilerServices.ClientName("animationType")]
		public string AnimationType
		{
			get { return __animationType;}
			set { __animationType = value;  this.MarkDirty("AnimationType"); }
		}
		#endregion // AnimationType

		#region SlideChangedRef

		/// <summary>
		/// Carries NativeProperty, which none of the plain settings above have. Its metadata tag is
		/// an "EventRef" rather than a value type.
		/// </summary>
		[NativeProperty]
		[global::System.Runtime.CompilerServices.ClientName("slideChangedRef")]
		public string SlideChangedRef
		{
			get { return __slideChanged; }
			set { __slideChanged = value; this.MarkDirty("SlideChangedRef"); }
		}

		#endregion
		#region PlayingRef

		[NativeProperty]
		[global::System.Runtime.CompilerServices.ClientName("playingRef")]
		public string PlayingRef
		{
			get { return __playing; }
			set { __playing = value; this.MarkDirty("PlayingRef"); }
		}

		#endregion
		#region PausedRef

		[NativeProperty]
		[global::System.Runtime.CompilerServices.ClientName("pausedRef")]
		public string PausedRef
		{
			get { return __paused; }
			set { __paused = value; this.MarkDirty("PausedRef"); }
		}

		#endregion
		#endregion // Description Properties

		/// <summary>
		/// Always "WebCarousel", the same key used in Register below.
		/// </summary>
		public virtual string Type
		{
			get 
			{
				return "WebCarousel";
			}
		}

		public WebCarouselDescription()




		{

		}
	}

	public class WebCarouselDescriptionMetadata
	{
		/// <summary>
		/// Built on the first EnsureMetadata call and reused for every later context, so all
		/// carousels share one table.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// Both calls sit after the early return, so they run only when this table is newly
			// marked on the context. They register the args types named by the "@args" entries:
			// NumberEventArgs for slideChanged, and VoidEventArgs for playing and paused.
			WebNumberEventArgsDescriptionMetadata.Register(context);
			VoidEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:Carousel";
			metadata["__tagNameWC"] = "String:igc-carousel";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["DisableLoop"] = "Boolean";
			metadata["DisablePauseOnInteraction"] = "Boolean";
			metadata["HideNavigation"] = "Boolean";
			metadata["HideIndicators"] = "Boolean";
			metadata["Vertical"] = "Boolean";
			// A named string type with a two-target "@stringUnion" list and two "@names" values.
			// AnimationType follows the same pattern.
			metadata["IndicatorsOrientation"] = "ExportedType:string:CarouselIndicatorsOrientation";
			metadata["IndicatorsOrientation@stringUnion"] = "WebComponents;React";
			metadata["IndicatorsOrientation@names"] = "End;Start";
			metadata["IndicatorsLabelFormat"] = "String";
			metadata["SlidesLabelFormat"] = "String";
			metadata["Interval"] = "Number:double";
			metadata["MaximumIndicatorsCount"] = "Number:double";
			// AnimationType names three choices, "Slide;Fade;None", in the same
			// semicolon-separated format.
			metadata["AnimationType"] = "ExportedType:string:HorizontalTransitionAnimation";
			metadata["AnimationType@stringUnion"] = "WebComponents;React";
			metadata["AnimationType@names"] = "Slide;Fade;None";
			// Each event tag joins three parts with colons: EventRef, the handler type and the
			// event name, e.g. NumberEventHandler and slideChanged. The args type sits in a
			// separate "@args" entry.
			metadata["SlideChangedRef"] = "EventRef:NumberEventHandler:slideChanged";
			metadata["SlideChangedRef@args"] = "NumberEventArgs";
			metadata["PlayingRef"] = "EventRef:VoidHandler:playing";
			metadata["PlayingRef@args"] = "VoidEventArgs";
			metadata["PausedRef"] = "EventRef:VoidHandler:paused";
			metadata["PausedRef@args"] = "VoidEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// The factory builds a fresh WebCarouselDescription on each call. The table is the
			// shared static one.
			context.RegisterDescriptionConstructor("WebCarousel", delegate { return new WebCarouselDescription(); });

			context.Register("WebCarousel", _metadata);
		}
	}
}
