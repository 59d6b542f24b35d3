/*
 * Links the popup control to its implementation object. The constructor connects the two in both
 * directions and subscribes to the implementation's property changes. It then runs the setup that
 * creates the content grid. Once the template is applied, that same grid becomes the content of
 * the template's PART_CONTENT host.
 */
#region Using directives.

using Synetors.Controls.Layouts.Implementation;
using Synetors.Controls.Layouts.ExportData;
using Synetors.Controls;
using Synetors;
using System.ComponentModel;

#endregion // Using directives.

namespace Synetors.Controls.Layouts
{
	public partial class XamPopup
	{
		#region Private Members

		private System.Windows.Controls.Grid _contentGrid;

		#endregion // Private Members

		#region Base class overrides

		/// <summary>
		/// Handles changes to the control's template.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The template must supply an element named PART_CONTENT that is a ContentControl.
			// When it is missing, GetTemplateChild returns null and the assignment on the next
			// line throws.
			this.RootContent = (System.Windows.Controls.ContentControl)this.GetTemplateChild("PART_CONTENT");
			this.RootContent.Content = _contentGrid;
		}

		internal System.Windows.Controls.ContentControl RootContent { get; set; }
		#endregion //Base class overrides

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="XamPopup"/> class.
		/// </summary>
		public XamPopup() : this(new Synetors.Controls.Layouts.Implementation.Popup())
		{
		}

		internal XamPopup(Synetors.Controls.Layouts.Implementation.Popup impl)
		{
			this._implementation = impl;
			this._implementation.ExternalObject = this;
			INotifyPropertyChanged notifier = this._implementation;
			if (notifier != null)
			{
				notifier.PropertyChanged += new PropertyChangedEventHandler(this.OnImplementation_PropertyChangedImpl);
			}
			this.OnCreateImplementation();
		}

		private void XamPopup_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
		}
		#endregion //Constructor
	}
}
