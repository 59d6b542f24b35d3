/*
 * Describes a funnel slice data context. It extends DataContextDescription with a single
 * ItemOutline string and reports its type name as FunnelSliceDataContext.
 */
using System;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description {
	#region FunnelSliceDataContextDescription
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class FunnelSliceDataContextDescription : DataContextDescription {
		#region Fields
		private String _itemOutline;
		#endregion // Fields
		#region Type
		/// <summary>
		/// This overrides the base Type, so code that reads Type through a DataContextDescription
		/// reference gets this name.
		/// </summary>
		public override string Type { get { return "FunnelSliceDataContext"; } }
		#endregion // Type
		#region Constructor
		public FunnelSliceDataContextDescription() {
		}
		#endregion // Constructor
		#region Properties
		[System.Runtime.CompilerServices.ClientNameAttribute("itemOutline")]
		public String ItemOutline {
			get { return _itemOutline; }
			set { _itemOutline = value; MarkDirty("ItemOutline"); }
		}
		#endregion // Properties
		/// <summary>
		/// The alias string equals the Type value, and both fields are private statics set once.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static bool __marshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static string __marshalByValueAlias = "FunnelSliceDataContext";
	}
	#endregion // FunnelSliceDataContextDescription
}
