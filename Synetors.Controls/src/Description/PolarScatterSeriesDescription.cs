/*
 * Describes a polar scatter series that derives from PolarBaseDescription directly, skipping the
 * line-series level, and adds only its type name. Its metadata is the PolarBase table copied as
 * is. Register registers PolarBase, then this table with a PolarScatterSeries factory, and the
 * module forwards to it.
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
    public class PolarScatterSeriesDescription : PolarBaseDescription
	{
		#region Members
		#endregion Members

		#region Type

		/// <summary>
		/// The same string is used as the factory key and the table name in Register.
		/// </summary>
		public override string Type { get { return "PolarScatterSeries"; } }
		#endregion // Type

		#region Constructor
		public PolarScatterSeriesDescription()
		{
		}

		#endregion //Constructor

		#region Properties
		#endregion //Properties
	}

	public class PolarScatterSeriesDescriptionMetadata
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
			PolarBaseDescriptionMetadata.FillMetadata(metadata);
		}
		/// <summary>
		/// PolarBase registration runs first, so the two assigning-style event argument types have
		/// been registered in the context by the time this table is added.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			PolarBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PolarScatterSeries", delegate() { return new PolarScatterSeriesDescription(); });
			context.Register("PolarScatterSeries", _metadata);
		}
	}

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public  class PolarScatterSeriesDescriptionModule
	{

		public static  void Register(TypeDescriptionContext context)
		{
			PolarScatterSeriesDescriptionMetadata.Register(context);
		}
	}

}
