using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the series context of a data legend.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	#pragma warning disable 1591
	public class DataLegendSeriesContextDescription : Description
	{
		#region Fields
		private string _seriesFamily;
		#endregion

		#region Constructors
		public DataLegendSeriesContextDescription() : base() 
		{
		}

		#endregion // Constructors

		#region Properties
		public virtual string Type { get { return "DataLegendSeriesContext"; } }
		[ClientName("seriesFamily")]
		public string SeriesFamily
		{
			get
			{
				return this._seriesFamily;
			}
			set
			{
				this._seriesFamily = value;
				this.MarkDirty("SeriesFamily");
			}
		}
		#endregion
	}
	#pragma warning restore 1591
}
