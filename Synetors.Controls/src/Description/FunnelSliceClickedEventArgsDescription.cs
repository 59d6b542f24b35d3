/*
 * Describes the arguments of a funnel slice click: the slice index, its bounds as a
 * RectDescription, and a reference to the item. Register fills the shared metadata table once,
 * then registers a factory and the table under FunnelSliceClickedEventArgs.
 * FunnelChartDescriptionMetadata calls it for the chart's SliceClickedRef event.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description {
	#region FunnelSliceClickedEventArgsDescription
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class FunnelSliceClickedEventArgsDescription : Description {
		#region Fields
		private Int32 _index;
		/// <summary>
		/// Holds a nested description object, and the setter stores only the reference. Later
		/// changes to the rectangle itself do not call this object's setter or its MarkDirty.
		/// </summary>
		private RectDescription _bounds;
		private String _itemRef;
		#endregion // Fields
		#region Type
		/// <summary>
		/// Matches the registration key used below.
		/// </summary>
		public virtual string Type { get { return "FunnelSliceClickedEventArgs"; } }
		#endregion // Type
		#region Constructor
		public FunnelSliceClickedEventArgsDescription() {
		}
		#endregion // Constructor
		#region Properties
		[System.Runtime.CompilerServices.ClientNameAttribute("index")]
		public Int32 Index {
			get { return _index; }
			set { _index = value; MarkDirty("Index"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("bounds")]
		public RectDescription Bounds {
			get { return _bounds; }
			set { _bounds = value; MarkDirty("Bounds"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("itemRef")]
		public String ItemRef {
			get { return _itemRef; }
			set { _itemRef = value; MarkDirty("ItemRef"); }
		}
		#endregion // Properties
	}
	#endregion // FunnelSliceClickedEventArgsDescription

	#region FunnelSliceClickedEventArgsDescriptionMetadata
	public class FunnelSliceClickedEventArgsDescriptionMetadata {
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FunnelSliceClickedEventArgsDescriptionMetadata.FillMetadata(_metadata);
			}
            if(context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
		}
		#region FillMetadata
		internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["Index"] = "Number:int";
            // The metadata types Bounds as PixelRect, although the property holds a
            // RectDescription.
            metadata["Bounds"] = "PixelRect";
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
		}
		#endregion // FillMetadata
		/// <summary>
		/// Each call re-registers the factory and the table. Only the HasMetadata check inside
		/// EnsureMetadata varies between calls.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
            FunnelSliceClickedEventArgsDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FunnelSliceClickedEventArgs", () => new FunnelSliceClickedEventArgsDescription());
			context.Register("FunnelSliceClickedEventArgs", _metadata);
		}

	}
	#endregion // FunnelSliceClickedEventArgsDescriptionMetadata
}
