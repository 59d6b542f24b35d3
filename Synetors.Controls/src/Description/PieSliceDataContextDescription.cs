/*
 * Holds the per-slice values of a pie chart data context, a percentage and whether the slice is
 * the combined others slice, on top of DataContextDescription. Each setter stores the value and
 * passes the property name to MarkDirty. The metadata class copies the base table, then adds type
 * tags for the marshal flag and both properties. Register registers the base first, so the base
 * table is in the context before this one.
 */
using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Shared;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{

    [System.Runtime.CompilerServices.DontHideAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class PieSliceDataContextDescription : DataContextDescription
	{
		#region Members
		double _percentValue;
		bool _isOthersSlice;
        /// <summary>
        /// These static fields pair with the __marshalByValue entry in the metadata table. The
        /// alias equals the name under which the type is registered.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        static string __marshalByValueAlias = "PieSliceDataContext";
		#endregion Members

		#region Type

		public override string Type { get { return "PieSliceDataContext"; } }
		#endregion // Type

		#region Constructor
		public PieSliceDataContextDescription()
		{
		}

		#endregion //Constructor

		#region Properties

		#region PercentValue

		[System.Runtime.CompilerServices.ClientNameAttribute("percentValue")]
		public double PercentValue
		{
			get
			{
				return _percentValue;
			}
			set
			{
				_percentValue = value;
				MarkDirty("PercentValue");
			}
		}


		#endregion //PercentValue

		#region IsOthersSlice

		[System.Runtime.CompilerServices.ClientNameAttribute("isOthersSlice")]
		public bool IsOthersSlice
		{
			get
			{
				return _isOthersSlice;
			}
			set
			{
				_isOthersSlice = value;
				MarkDirty("IsOthersSlice");
			}
		}


		#endregion //IsOthersSlice

		#endregion //Properties
	}

	public class PieSliceDataContextDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) { return; }
			context.MarkSeen(_metadata);

			
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{

			// Base entries go in first, so any key added below with the same name replaces the
			// base one.
			DataContextDescriptionMetadata.FillMetadata(metadata);
			metadata["__marshalByValue"] = "Boolean";

			metadata["PercentValue"] = "Number:double";
			metadata["IsOthersSlice"] = "Boolean";

		}
		public static void Register(TypeDescriptionContext context)
		{
			DataContextDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PieSliceDataContext", delegate() { return new PieSliceDataContextDescription(); });
			context.Register("PieSliceDataContext", _metadata);
		}
	}
}
