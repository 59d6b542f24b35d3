/*
 * Describes the arguments of a funnel chart selected-items change as three object arrays. It
 * registers that description and its metadata with a TypeDescriptionContext under the name
 * FunnelChartSelectedItemsChangedEventArgs. FunnelChartDescriptionMetadata calls this Register
 * while it registers the chart.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description {
	#region FunnelChartSelectedItemsChangedEventArgsDescription
	/// <summary>
	/// This class is only a property bag. Each setter stores the array reference and passes the
	/// property name to MarkDirty, so changes made inside an array are not reported.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class FunnelChartSelectedItemsChangedEventArgsDescription : Description {
		#region Fields
		private Object[] _oldItems;
		private Object[] _newItems;
		private Object[] _currentItems;
		#endregion // Fields
		#region Type
		/// <summary>
		/// Uses the same string as the registration key below.
		/// </summary>
		public virtual string Type { get { return "FunnelChartSelectedItemsChangedEventArgs"; } }
		#endregion // Type
		#region Constructor
		public FunnelChartSelectedItemsChangedEventArgsDescription() {
		}
		#endregion // Constructor
		#region Properties
		[System.Runtime.CompilerServices.ClientNameAttribute("oldItems")]
		public Object[] OldItems {
			get { return _oldItems; }
			set { _oldItems = value; MarkDirty("OldItems"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("newItems")]
		public Object[] NewItems {
			get { return _newItems; }
			set { _newItems = value; MarkDirty("NewItems"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("currentItems")]
		public Object[] CurrentItems {
			get { return _currentItems; }
			set { _currentItems = value; MarkDirty("CurrentItems"); }
		}
		#endregion // Properties
	}
	#endregion // FunnelChartSelectedItemsChangedEventArgsDescription

	#region FunnelChartSelectedItemsChangedEventArgsDescriptionMetadata
	public class FunnelChartSelectedItemsChangedEventArgsDescriptionMetadata {
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Fills the static dictionary on first use. It then returns early if the context already
		/// has the dictionary, and otherwise marks it seen. No dependent types are registered here.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FunnelChartSelectedItemsChangedEventArgsDescriptionMetadata.FillMetadata(_metadata);
			}
            if(context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
		}
		#region FillMetadata
		internal static void FillMetadata(Dictionary<string, string> metadata) {
            // All three arrays use the same collection descriptor as the chart's SelectedItems
            // property.
            metadata["OldItems"] = "Collection:object:FunnelChartSelectedItemsCollection:Object";
            metadata["NewItems"] = "Collection:object:FunnelChartSelectedItemsCollection:Object";
            metadata["CurrentItems"] = "Collection:object:FunnelChartSelectedItemsCollection:Object";
		}
		#endregion // FillMetadata
		public static void Register(TypeDescriptionContext context) {
            FunnelChartSelectedItemsChangedEventArgsDescriptionMetadata.EnsureMetadata(context);
            // Registers a factory that creates an empty description, then the metadata, both under
            // one name. This runs on every call, whatever EnsureMetadata found.
            context.RegisterDescriptionConstructor("FunnelChartSelectedItemsChangedEventArgs", () => new FunnelChartSelectedItemsChangedEventArgsDescription());
			context.Register("FunnelChartSelectedItemsChangedEventArgs", _metadata);
		}

	}
	#endregion // FunnelChartSelectedItemsChangedEventArgsDescriptionMetadata
}
