using System;
using System.Windows;
using Synetors.Controls.Editors.Primitives;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Provides data for the <see cref="XamPropertyGrid.PropertyEditorEntered"/> and the <see cref="XamPropertyGrid.PropertyEditorExited"/>
	/// </summary>
	/// <remarks>
	/// <para class="body">Use the <b>PropertyEditorEntered</b> and <b>PropertyEditorExited</b> events to perform operations when the an editor has been activated or deactivated.</para>
	/// <para class="body">Property editors are activated when editing is triggered on a property, and deactivated when editing is completed.</para>
	/// </remarks>
    public class PropertyItemEventArgs : EventArgs
    {
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyItemEventArgs"/> class.
		/// </summary>
		/// <param name="propertyItem">The <see cref="PropertyGridPropertyItem"/> for which this event is being raised.</param>
        public PropertyItemEventArgs(PropertyGridPropertyItem propertyItem)
        {
            // A null item throws here, so handlers can rely on PropertyItem never being null.
            Synetors.CoreUtilities.ValidateNotNull(propertyItem, "propertyItem");

            this.PropertyItem = propertyItem;
        }
		#endregion //Constructor

		#region Properties
		/// <summary>
		/// Gets the property item for which this event is being raised.
		/// </summary>
        public PropertyGridPropertyItem PropertyItem { get; private set; }
		#endregion //Properties
    }
}
