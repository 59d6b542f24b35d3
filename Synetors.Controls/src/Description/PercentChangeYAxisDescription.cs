/*
 * Describes a percent-change Y axis as a NumericYAxisDescription whose only own member is its type
 * name, and registers it with a TypeDescriptionContext. Registration works up the chain. The
 * module registers the numeric axis module first. The metadata class then registers the numeric
 * axis metadata, adds its own table, and adds a factory keyed by the same name the Type property
 * returns.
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
    public class PercentChangeYAxisDescription : NumericYAxisDescription
	{

		#region Type

		public override string Type { get { return "PercentChangeYAxis"; } }
		#endregion // Type

	}

	public class PercentChangeYAxisDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// The table is built once per process and shared by every context. A given context hears
		/// about it only once, as decided by HasMetadata.
		/// </summary>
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

			NumericYAxisDescriptionMetadata.FillMetadata(metadata);
		}
		/// <summary>
		/// Base metadata is registered before this table, so the numeric axis entries already exist
		/// in the context when PercentChangeYAxis is added.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			NumericYAxisDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PercentChangeYAxis", delegate() { return new PercentChangeYAxisDescription(); });
			context.Register("PercentChangeYAxis", _metadata);
		}
	}

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public  class PercentChangeYAxisDescriptionModule
	{

		public static  void Register(TypeDescriptionContext context)
		{
			NumericYAxisDescriptionModule.Register(context);
			PercentChangeYAxisDescriptionMetadata.Register(context);
		}
	}

}
