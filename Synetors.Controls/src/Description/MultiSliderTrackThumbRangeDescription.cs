/*
 * Holds the serialisable state of a track thumb range: numeric Position, Width, MinWidth and
 * MaxWidth, plus the lower and higher MultiSliderThumbDescription objects that bound it. Each
 * setter stores its value and calls MarkDirty with the property name. That name is the same key
 * used in MultiSliderTrackThumbRangeDescriptionMetadata.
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
    public class MultiSliderTrackThumbRangeDescription : Description {
		/// <summary>
		/// Returns "MultiSliderTrackThumbRange", the key this type's factory and table are
		/// registered under.
		/// </summary>
		public virtual string Type {
			get {
				return "MultiSliderTrackThumbRange";
			}
		}
		public MultiSliderTrackThumbRangeDescription() {
		}
		private double _position;
		[ClientName("position")]
		public double Position {
			get {
				return this._position;
			}
			set {
				this._position = value; 
				MarkDirty("Position");
			}	
		}
		/// <summary>
		/// Width, MinWidth and MaxWidth are independent doubles. A Width set outside the MinWidth
		/// to MaxWidth span is stored unchanged and still marked dirty.
		/// </summary>
		private double _width;
		[ClientName("width")]
		public double Width {
			get {
				return this._width;
			}
			set {
				this._width = value; 
				MarkDirty("Width");
			}	
		}
		private double _minWidth;
		[ClientName("minWidth")]
		public double MinWidth {
			get {
				return this._minWidth;
			}
			set {
				this._minWidth = value; 
				MarkDirty("MinWidth");
			}	
		}
		private double _maxWidth;
		[ClientName("maxWidth")]
		public double MaxWidth {
			get {
				return this._maxWidth;
			}
			set {
				this._maxWidth = value; 
				MarkDirty("MaxWidth");
			}	
		}
		/// <summary>
		/// Both thumb properties hold description references, not values. Either may be null, and
		/// nothing here stops both from pointing at the same thumb.
		/// </summary>
		private MultiSliderThumbDescription _lowerThumb;
		[ClientName("lowerThumb")]
		public MultiSliderThumbDescription LowerThumb {
			get {
				return this._lowerThumb;
			}
			set {
				this._lowerThumb = value; 
				MarkDirty("LowerThumb");
			}	
		}
		private MultiSliderThumbDescription _higherThumb;
		[ClientName("higherThumb")]
		public MultiSliderThumbDescription HigherThumb {
			get {
				return this._higherThumb;
			}
			set {
				this._higherThumb = value; 
				MarkDirty("HigherThumb");
			}	
		}
	}
}
