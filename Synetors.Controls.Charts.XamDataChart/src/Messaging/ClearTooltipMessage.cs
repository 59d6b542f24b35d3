namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is a marker rendering message. It carries only the area and refresh fields.
	/// </summary>
	internal class ClearTooltipMessage : RenderingMessage
	{
	}
}
