/*
 * Registers the VirtualDataSource type with a TypeDescriptionContext on top of the BaseDataSource
 * metadata, adding four keys. It also defines the description object whose properties store values
 * and report their keys through MarkDirty.
 */
using System;

#region Module Metadata
namespace Synetors.Controls.Description {
	
	public class VirtualDataSourceDescriptionMetadata	{
		static System.Collections.Generic.Dictionary<System.String, System.String> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<System.String, System.String>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			// No dependent types follow the mark, so a context's first registration only records
			// this dictionary.
			context.MarkSeen(_metadata);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
		{
			// Base data-source keys go in first so the four entries below extend them; an indexer
			// write replaces any base key of the same name.
			BaseDataSourceDescriptionMetadata.FillMetadata(metadata);
			// Three int-typed entries and one string entry; the int setters accept any Int32, zero
			// and negatives included, with no check.
			metadata["PageSizeRequested"] = "Number:int";
			metadata["MaxCachedPages"] = "Number:int";
			metadata["ActualPageSize"] = "Number:int";
			metadata["ConcurrencyTag"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// The base data-source type is registered before this one, and EnsureMetadata runs
			// before context.Register because _metadata is null until then.
			BaseDataSourceDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("VirtualDataSource", () => new VirtualDataSourceDescription());
			context.Register("VirtualDataSource", _metadata);
		}
	}
}
#endregion
#region Module Description
namespace Synetors.Controls.Description {

	/// <summary>
	/// Defines the descriptive metadata associated with this class for use by the <see cref="TypeDescriptionContext"/> for serialization of markup with keys corresponding to those used in the markup serialization.
	/// </summary>
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class VirtualDataSourceDescription : BaseDataSourceDescription 
	{
		/// <summary>
		/// Int fields start at 0 and the tag at null until set.
		/// </summary>
		private System.Int32 _pageSizeRequested;
		private System.Int32 _maxCachedPages;
		private System.Int32 _actualPageSize;
		private System.String _concurrencyTag;

		public override System.String Type
		{
			get
			{
return "VirtualDataSource";
			}
		}

		public VirtualDataSourceDescription() : base()
		{
		}

		[System.Runtime.CompilerServices.ClientName(@"pageSizeRequested")]
		public System.Int32 PageSizeRequested
		{
			get
			{
				return this._pageSizeRequested;
			}

			set
			{
				this._pageSizeRequested = value;
				// MarkDirty runs on every assignment, even when the value equals the stored one.
				this.MarkDirty("PageSizeRequested"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"maxCachedPages")]
		public System.Int32 MaxCachedPages
		{
			get
			{
				return this._maxCachedPages;
			}

			set
			{
				this._maxCachedPages = value;
				this.MarkDirty("MaxCachedPages"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"actualPageSize")]
		public System.Int32 ActualPageSize
		{
			get
			{
				return this._actualPageSize;
			}

			set
			{
				this._actualPageSize = value;
				this.MarkDirty("ActualPageSize"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"concurrencyTag")]
		public System.String ConcurrencyTag
		{
			get
			{
				return this._concurrencyTag;
			}

			set
			{
				this._concurrencyTag = value;
				this.MarkDirty("ConcurrencyTag"); 
			}
		}

	}
}
#endregion
