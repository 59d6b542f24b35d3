/*
 * Holds the serialisable state of one MultiSlider thumb: its numeric Value, a RangePosition
 * string, a RangeRef and a PropertyUpdatedRef event reference. Each setter stores the value and
 * calls MarkDirty with the property name, which is also the key in
 * MultiSliderThumbDescriptionMetadata.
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
    public class MultiSliderThumbDescription : Description {
		public virtual string Type {
			get {
				return "MultiSliderThumb";
			}
		}
		public MultiSliderThumbDescription() {
		}
		private double _value;
		[ClientName("value")]
		public double Value {
			get {
				return this._value;
			}
			// Marks dirty on every set, with no check whether the value changed.
			set {
				this._value = value; 
				MarkDirty("Value");
			}	
		}
		/// <summary>
		/// The metadata limits this string to the MultiSliderThumbRangePosition names PinnedLower
		/// and PinnedHigher. The setter itself accepts any string, including null.
		/// </summary>
		private string _rangePosition;
		[ClientName("rangePosition")]
		public string RangePosition {
			get {
				return this._rangePosition;
			}
			set {
				this._rangePosition = value; 
				MarkDirty("RangePosition");
			}	
		}
		private string _rangeRef;
		[ClientName("rangeRef")]
		public string RangeRef {
			get {
				return this._rangeRef;
			}
			set {
				this._rangeRef = value; 
				MarkDirty("RangeRef");
			}	
		}
		/// <summary>
		/// The backing field name differs from the property, but MarkDirty still receives
		/// "PropertyUpdatedRef", the metadata key.
		/// </summary>
		private string _propertyUpdated;
		[NativeProperty]
		[ClientName("propertyUpdatedRef")]
		public string PropertyUpdatedRef {
			get {
				return this._propertyUpdated;
			}
			set {
				this._propertyUpdated = value; 
				MarkDirty("PropertyUpdatedRef");
			}	
		}
	}
}
