namespace Synetors.Controls.Charts
{
	using System;
	using System;

	/// <summary>
	/// Class that needs to be called to register the various managers with the DVContainer.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	internal class VisualDataFactoryManager
	{
		#region Members

		/// <summary>
		/// Single property to ensure that the Register method can only be called once.
		/// </summary>
		private static bool _isRegistered = false;

		#endregion //Members

		#region Methods

		/// <summary>
		/// Registers factories for the chart, axis and series visual data managers with the DVContainer.
		/// </summary>
		public static void Register()
		{
			// Later calls do nothing, so each factory is registered at most once per process.
			if (false == _isRegistered)
			{
				// Each factory builds a new manager on every resolve.
				Synetors.Controls.DVContainer.Instance.RegisterFactory(typeof(IDataChartVisualDataManager),
					delegate() { return new DataChartVisualDataManager(); });
				Synetors.Controls.DVContainer.Instance.RegisterFactory(typeof(IAxisVisualDataManager),
					delegate() { return new AxisVisualDataManager(); });
				Synetors.Controls.DVContainer.Instance.RegisterFactory(typeof(ISeriesVisualDataManager),
					delegate() { return new SeriesVisualDataManager(); });
				_isRegistered = true;
			}
		}

		#endregion //Methods
	}
}
