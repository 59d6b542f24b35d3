using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A class utilized by the automated testing framework to access the internals of <see cref="DomainChart"/>.
	/// </summary>
	[Widget]
	[WpfWidget("XamDomainChartTestingInfo")]
	internal class DomainChartTestingInfo : IWidgetInternalObject
	{
		#region IWidgetInternalObject
		
		/// <summary>
		/// This field stays null here. Nothing in this class caches the created wrapper.
		/// </summary>
		internal XamDomainChartTestingInfo ExternalObject;

		/// <summary>
		/// Creates the <see cref="IWidgetInternalObject.ExternalObject"/>.
		/// </summary>
		internal virtual XamDomainChartTestingInfo CreateExternalObject()
		{
			var o = new XamDomainChartTestingInfo(this);
			// An empty property name is passed as a general change notice, so the new wrapper
			// syncs all of its properties at once.
			o.OnImplementation_PropertyChanged(string.Empty);
			return o;
		}

		object IWidgetInternalObject.ExternalObject
		{
			get
			{
				// Because ExternalObject is never assigned here, each read while it is null builds
				// a new wrapper instance.
				return this.ExternalObject != null ? this.ExternalObject : this.CreateExternalObject();
			}
		}
		#endregion // IWidgetInternalObject

		#region Properties

		#region MainDataChart

		/// <summary>
		/// The wrapped  <see cref="XamDataChart"/>.
		/// </summary>
		public XamDataChart MainDataChart
		{ 
			get;
			set;
		}
		#endregion //MainDataChart

		#endregion // Properties
	}
}
