/*
 * Describes a polar spline area series: the PolarLineSeriesBase settings plus a stiffness number.
 * The setter stores the value and reports it through MarkDirty. The metadata class copies the
 * polar chain's table and tags Stiffness as Number:double, and Register registers the chain before
 * adding this table and a PolarSplineAreaSeries factory.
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
    public class PolarSplineAreaSeriesDescription : PolarLineSeriesBaseDescription
	{

		#region Members
		double _stiffness;
		#endregion Members

		#region Type

		public override string Type { get { return "PolarSplineAreaSeries"; } }
		#endregion // Type

		#region Constructor
		public PolarSplineAreaSeriesDescription()
		{
		}

		#endregion //Constructor

		#region Properties
		#region Stiffness

		[System.Runtime.CompilerServices.ClientNameAttribute("stiffness")]
		public double Stiffness
		{
			get
			{
				return _stiffness;
			}
			// No range is enforced; any double, including NaN or a negative value, is stored and
			// marked dirty.
			set
			{
				_stiffness = value;
				MarkDirty("Stiffness");
			}
		}


		#endregion //Stiffness


		#endregion //Properties
	}

	public class PolarSplineAreaSeriesDescriptionMetadata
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
		/// <summary>
		/// Unlike the polar area and line series tables, this one has no UnknownValuePlotting
		/// entry; the only key it adds is Stiffness.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			PolarLineSeriesBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["Stiffness"] = "Number:double";
		}
		public static void Register(TypeDescriptionContext context)
		{
			PolarLineSeriesBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PolarSplineAreaSeries", delegate() { return new PolarSplineAreaSeriesDescription(); });
			context.Register("PolarSplineAreaSeries", _metadata);
		}
	}

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public  class PolarSplineAreaSeriesDescriptionModule
	{

		/// <summary>
		/// Forwards to the metadata class without registering any other module first.
		/// </summary>
		public static  void Register(TypeDescriptionContext context)
		{
			PolarSplineAreaSeriesDescriptionMetadata.Register(context);
		}
	}

}
