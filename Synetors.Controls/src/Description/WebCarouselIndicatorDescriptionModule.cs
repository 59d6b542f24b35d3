/*
 * Provides the carousel-indicator entry point by passing the context to
 * WebCarouselIndicatorDescriptionMetadata.Register. That call fills the table when needed, marks
 * it and registers the indicator factory and metadata.
 */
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
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class WebCarouselIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			// Adds nothing beyond forwarding. Repeat handling for a context belongs to the
			// metadata class.
			WebCarouselIndicatorDescriptionMetadata.Register(context);
		}
	}
}
