/*
 * Holds the serialisable state of a thumb value change: the numeric Value and the
 * MultiSliderThumbDescription it concerns. The MultiSlider metadata also uses this args type for
 * the ThumbValueChanged event.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Menus;
using Synetors.Controls.Charts;
using Synetors.Controls.Editors;
using Synetors.Controls.Interactions;
using Synetors.Controls.Schedules;
using Synetors.Controls.Layouts;
using Synetors.Controls.Maps;
using Synetors.Controls.Data;
using Synetors.Controls.Grids;
using Synetors.Controls.Charts.Resolvers;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Charts.Primitives;
using Synetors.Controls.Layouts.Primitives;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Maps.DataSources;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Maps.DataSources;
using Synetors.Controls.Charts.Resolvers;
using Synetors.Controls.Maps.Symbols;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Data;

namespace Synetors.Controls.Description {
	[DontObfuscate]
	[DontHide]
    public class MultiSliderThumbValueChangingEventArgsDescription : Description {
		public virtual string Type {
			get {
				return "MultiSliderThumbValueChangingEventArgs";
			}
		}
		public MultiSliderThumbValueChangingEventArgsDescription() {
		}
		private double _value;
		[ClientName("value")]
		public double Value {
			get {
				return this._value;
			}
			// Marks dirty on every set, even when the value is the same.
			set {
				this._value = value; 
				MarkDirty("Value");
			}	
		}
		/// <summary>
		/// Holds a reference to another description object, described in metadata as
		/// ExportedType:MultiSliderThumb. Null is accepted and marked dirty like any other value.
		/// </summary>
		private MultiSliderThumbDescription _thumb;
		[ClientName("thumb")]
		public MultiSliderThumbDescription Thumb {
			get {
				return this._thumb;
			}
			set {
				this._thumb = value; 
				MarkDirty("Thumb");
			}	
		}
	}
}
