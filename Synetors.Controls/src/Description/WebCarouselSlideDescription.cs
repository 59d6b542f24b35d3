/*
 * Declares the carousel-slide description, which holds one Boolean, Active, and reports its Type
 * as "WebCarouselSlide". The setter records each change by passing the property name to MarkDirty.
 */
using System;
using System.ComponentModel;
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
	public class WebCarouselSlideDescription : Description
	{
		#region Description Properties

		/// <summary>
		/// False until set, so a new slide description is not active.
		/// </summary>
		private bool __active;

		#region Active

		[global::System.Runtime.CompilerServices.ClientName("active")]
		public bool Active
		{
			get { return __active; }
			// The string passed to MarkDirty must stay equal to the property name. A change is
			// recorded even when the value is the same as before.
			set { __active = value; this.MarkDirty("Active"); }
		}
		#endregion // Active

		#endregion // Description Properties

		public virtual string Type
		{
			get 
			{
				return "WebCarouselSlide";
			}
		}

		public WebCarouselSlideDescription()




		{

		}
	}
}
