/*
 * Describes a funnel data context that holds an item reference and an integer index. It registers
 * a factory and a two-entry metadata table for it under the name FunnelDataContext.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description {
	#region FunnelDataContextDescription
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class FunnelDataContextDescription : Description {
		#region Fields
		private String _itemRef;
		/// <summary>
		/// Index starts at 0 and ItemRef at null until assigned. The setters store any value
		/// without checking and call MarkDirty.
		/// </summary>
		private Int32 _index;
		#endregion // Fields
		#region Type
		public virtual string Type { get { return "FunnelDataContext"; } }
		#endregion // Type
		#region Constructor
		public FunnelDataContextDescription() {
		}
		#endregion // Constructor
		#region Properties
		[System.Runtime.CompilerServices.ClientNameAttribute("itemRef")]
		public String ItemRef {
			get { return _itemRef; }
			set { _itemRef = value; MarkDirty("ItemRef"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("index")]
		public Int32 Index {
			get { return _index; }
			set { _index = value; MarkDirty("Index"); }
		}
		#endregion // Properties
	}
	#endregion // FunnelDataContextDescription

	#region FunnelDataContextDescriptionMetadata
	public class FunnelDataContextDescriptionMetadata {
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// The dictionary is static, so it is filled once and shared by every context. HasMetadata
		/// decides whether MarkSeen is called.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FunnelDataContextDescriptionMetadata.FillMetadata(_metadata);
			}
            if(context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
		}
		#region FillMetadata
		internal static void FillMetadata(Dictionary<string, string> metadata) {
            // ItemRef is a DataRef paired with Item for both the w and p keys, and Index is
            // Number:int.
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
            metadata["Index"] = "Number:int";
		}
		#endregion // FillMetadata
		public static void Register(TypeDescriptionContext context) {
            FunnelDataContextDescriptionMetadata.EnsureMetadata(context);
            // The factory and the metadata are registered under the same name that Type returns.
            context.RegisterDescriptionConstructor("FunnelDataContext", () => new FunnelDataContextDescription());
			context.Register("FunnelDataContext", _metadata);
		}

	}
	#endregion // FunnelDataContextDescriptionMetadata
}
