/*
 * Implementation-side arguments for a popup opening, paired with an outer wrapper of the same name
 * that is built around this instance when the interface requests it.
 */
using System;



using System.Runtime.CompilerServices;
namespace Synetors.Controls.Layouts.Implementation
{
	/// <summary>
	/// Event arguments raised when a popup has popped up.
	/// </summary>
	[XamWidget]
	[WpfWidget]
	[UwpWidget]
	[WpfWidgetNamespace("Synetors.Controls.Layouts")]
	internal class OnPopupEventArgs : EventArgs, IWidgetInternalObject
	{
		internal Synetors.Controls.Layouts.OnPopupEventArgs ExternalObject;
		internal virtual Synetors.Controls.Layouts.OnPopupEventArgs CreateExternalObject() { Synetors.Controls.Layouts.OnPopupEventArgs newObj = new Synetors.Controls.Layouts.OnPopupEventArgs(this); newObj.OnImplementation_PropertyChanged(string.Empty); return newObj; }

		/// <summary>
		/// Returns the assigned wrapper when the field is set; otherwise builds a fresh one through
		/// the virtual factory.
		/// </summary>
		object IWidgetInternalObject.ExternalObject { get { return this.ExternalObject != null ? this.ExternalObject : this.CreateExternalObject(); } }

	}
}
