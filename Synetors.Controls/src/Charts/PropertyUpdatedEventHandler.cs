namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Handles the notification that a property has been updated.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
	public delegate void PropertyUpdatedEventHandler(object sender, PropertyUpdatedEventArgs e);
}
