/*
 * Describes a polar area series: everything from PolarLineSeriesBaseDescription plus a string for
 * how unknown values are plotted. The metadata class copies the whole polar base chain through
 * PolarLineSeriesBaseDescriptionMetadata.FillMetadata, then adds the UnknownValuePlotting entry
 * and its list of allowed names. Register registers the chain before this table and its factory.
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
    public class PolarAreaSeriesDescription : PolarLineSeriesBaseDescription
	{

		#region Members
		string _unknownValuePlotting;
		#endregion Members

		#region Type

		public override string Type { get { return "PolarAreaSeries"; } }
		#endregion // Type

		#region Constructor
		public PolarAreaSeriesDescription()
		{
		}

		#endregion //Constructor

		#region Properties
		#region UnknownValuePlotting

		[System.Runtime.CompilerServices.ClientNameAttribute("unknownValuePlotting")]
		public string UnknownValuePlotting
		{
			get
			{
				return _unknownValuePlotting;
			}
			// The setter takes any string; nothing here checks it against the names listed in the
			// metadata.
			set
			{
				_unknownValuePlotting = value;
				MarkDirty("UnknownValuePlotting");
			}
		}


		#endregion //UnknownValuePlotting


		#endregion //Properties
	}

	public class PolarAreaSeriesDescriptionMetadata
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
			PolarLineSeriesBaseDescriptionMetadata.FillMetadata(metadata);
			// The @names key holds the allowed values separated by semicolons, here two:
			// LinearInterpolate and DontPlot.
			metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
			metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
		}
		/// <summary>
		/// Base registration comes first, so the PolarBase table and its event argument types are
		/// in the context before this one.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			PolarLineSeriesBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PolarAreaSeries", delegate() { return new PolarAreaSeriesDescription(); });
			context.Register("PolarAreaSeries", _metadata);
		}
	}

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public  class PolarAreaSeriesDescriptionModule
	{

		public static  void Register(TypeDescriptionContext context)
		{
			PolarAreaSeriesDescriptionMetadata.Register(context);
		}
	}

}
