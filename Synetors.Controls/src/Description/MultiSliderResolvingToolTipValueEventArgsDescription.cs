/*
 * Holds the serialisable state of a MultiSlider resolving-tool-tip-value event: a numeric Position
 * and a string ValueRef. Each is stored in a private field and reported through MarkDirty when
 * set.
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
    public class MultiSliderResolvingToolTipValueEventArgsDescription : Description {
		/// <summary>
		/// Returns "MultiSliderResolvingToolTipValueEventArgs", the same name this type's factory
		/// and table are registered under.
		/// </summary>
		public virtual string Type {
			get {
				return "MultiSliderResolvingToolTipValueEventArgs";
			}
		}
		public MultiSliderResolvingToolTipValueEventArgsDescription() {
		}
		private double _position;
		[ClientName("position")]
		public double Position {
			get {
				return this._position;
			}
			// Every set marks the property dirty, even when the new value equals the old one. The
			// name passed is the same string as the metadata key.
			set {
				this._position = value; 
				MarkDirty("Position");
			}	
		}
		/// <summary>
		/// The metadata describes this as a DataRef with w and p mappings to Value, not as a plain
		/// string.
		/// </summary>
		private string _valueRef;
		[ClientName("valueRef")]
		public string ValueRef {
			get {
				return this._valueRef;
			}
			set {
				this._valueRef = value; 
				MarkDirty("ValueRef");
			}	
		}
	}
}
