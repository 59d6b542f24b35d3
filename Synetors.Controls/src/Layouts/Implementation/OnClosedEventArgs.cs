/*
 * Implementation-side arguments for a popup's closed event, which hand out a matching outer
 * wrapper built from this instance whenever the interface property is read.
 */
using System;



using System.Runtime.CompilerServices;
namespace Synetors.Controls.Layouts.Implementation
{
	/// <summary>
	/// Event arguments raised when a popup has closed.
	/// </summary>
	[XamWidget]
	[WpfWidget]
	[UwpWidget]
	[WpfWidgetNamespace("Synetors.Controls.Layouts")]
	internal class OnClosedEventArgs : EventArgs, IWidgetInternalObject
	{
		internal Synetors.Controls.Layouts.OnClosedEventArgs ExternalObject;
		/// <summary>
		/// Wraps this instance and sends the new wrapper one property-change notification before
		/// returning it.
		/// </summary>
		internal virtual Synetors.Controls.Layouts.OnClosedEventArgs CreateExternalObject() { Synetors.Controls.Layouts.OnClosedEventArgs newObj = new Synetors.Controls.Layouts.OnClosedEventArgs(this); newObj.OnImplementation_PropertyChanged(string.Empty); return newObj; }

		object IWidgetInternalObject.ExternalObject { get { return this.ExternalObject != null ? this.ExternalObject : this.CreateExternalObject(); } }

	}
}
