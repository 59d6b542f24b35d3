using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the series group info of a data legend.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	#pragma warning disable 1591
	public class DataLegendSeriesGroupInfoDescription : Description
	{
		#region Constructors
		public DataLegendSeriesGroupInfoDescription() : base() 
		{
		}

		#endregion // Constructors

		#region Properties
		public virtual string Type { get { return "DataLegendSeriesGroupInfo"; } }
		#endregion
	}
	#pragma warning restore 1591
}
