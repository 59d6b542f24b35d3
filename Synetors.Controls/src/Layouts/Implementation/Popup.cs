using System.Windows;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using Synetors.Controls.Layouts.ExportData;

namespace Synetors.Controls.Layouts.Implementation
{
	[WpfWidget("XamPopup")]
	[UwpWidget("XamPopup")]
	[UwpWidgetNamespace("Synetors.Controls.Layouts")]
	[WpfWidgetNamespace("Synetors.Controls.Layouts")]
	[Widget("Popup")]
	[WidgetElement]
	[WidgetDependencyProperty]
	[XamWrapper]
	[MainWidget("Popup")]
	internal partial class Popup : System.Runtime.CompilerServices.IWidgetInternalObject, INotifyPropertyChanged
	{
		#region Private Members

		/// <summary>
		/// Wrapper object for this model. While it is null, the interface getter below creates one
		/// on demand.
		/// </summary>
		internal XamPopup ExternalObject = null;

		private PopupDirection lastPopupDirection;
		private PopupAlignment lastPopupAlignment;
		private double lastPointerOffset;
		/// <summary>
		/// Rect computed by the view for the current placement. The animation info methods read
		/// their start and end positions from it.
		/// </summary>
		private Rect popupRect;
		/// <summary>
		/// Last rect passed to a show or to NotifyExclusionRectChanged. It is used to recompute the
		/// placement when no target is set.
		/// </summary>
		private Rect _exclusionRect;
		/// <summary>
		/// Set only when showing relative to a target, and cleared when IsShown changes to false.
		/// </summary>
		private object _target;

		#endregion

		#region CreateExternalObject

		internal virtual XamPopup CreateExternalObject()
		{
			XamPopup result = new XamPopup(this);
			result.OnImplementation_PropertyChanged(string.Empty);
			return result;
		}

		#endregion

		#region System.Runtime.CompilerServices.IWidgetInternalObject

		object System.Runtime.CompilerServices.IWidgetInternalObject.ExternalObject
		{
			get { return this.ExternalObject ?? this.CreateExternalObject(); }
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Returns the rect where the popup was presented.
		/// </summary>
		internal Rect PopupRect
		{
			get { return this.popupRect; }
		}

		/// <summary>
		/// Returns the exclusion rect as set from the Show method.
		/// </summary>
		internal Rect ExclusionRect
		{
			get { return _exclusionRect; }
		}

		/// <summary>
		/// Gets or sets the last popup direction which this popup was show on.
		/// </summary>
		internal PopupDirection LastPopupDirection
		{
			get { return this.lastPopupDirection; }
			set { this.lastPopupDirection = value; }
		}

		/// <summary>
		/// Gets the last popup alignment used.
		/// </summary>
		internal PopupAlignment LastPopupAlignment
		{
			get { return this.lastPopupAlignment; }
		}

		/// <summary>
		/// Gets the last pointer offset used when showing the popup.
		/// </summary>
		internal double LastPointerOffset
		{
			get { return this.lastPointerOffset; }
		}

		/// <summary>
		/// Gets the target for which the popup was opened using ShowRelativeToTarget method.
		/// </summary>
		internal object Target
		{
			get { return _target; }
		}

		#endregion
	}
}
