/*
 * Describes a polar line series: the PolarLineSeriesBase settings plus a string for how unknown
 * values are plotted, with the same field, setter and metadata entries as the polar area series.
 * Register works through the chain PolarBase, then PolarLineSeriesBase, then adds this table and a
 * PolarLineSeries factory. The module forwards to the metadata class.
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
    public class PolarLineSeriesDescription : PolarLineSeriesBaseDescription
	{

		#region Members
		string _unknownValuePlotting;
		#endregion Members

		#region Type

		public override string Type { get { return "PolarLineSeries"; } }
		#endregion // Type

		#region Constructor
		public PolarLineSeriesDescription()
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
			// Accepts any string and reports the change through MarkDirty, even when the value is
			// unchanged.
			set
			{
				_unknownValuePlotting = value;
				MarkDirty("UnknownValuePlotting");
			}
		}


		#endregion //UnknownValuePlotting


		#endregion //Properties
	}

	public class PolarLineSeriesDescriptionMetadata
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
			// Example: after this line the table holds every PolarBase key, such as
			// AngleMemberPath mapped to String. The two lines below then add UnknownValuePlotting
			// and its @names list of two values.
			PolarLineSeriesBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
			metadata["UnknownValuePlotting@names"] = "LinearInterpolate;DontPlot";
		}
		public static void Register(TypeDescriptionContext context)
		{
			PolarLineSeriesBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PolarLineSeries", delegate() { return new PolarLineSeriesDescription(); });
			context.Register("PolarLineSeries", _metadata);
		}
	}

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public  class PolarLineSeriesDescriptionModule
	{

		public static  void Register(TypeDescriptionContext context)
		{
			PolarLineSeriesDescriptionMetadata.Register(context);
		}
	}

}
