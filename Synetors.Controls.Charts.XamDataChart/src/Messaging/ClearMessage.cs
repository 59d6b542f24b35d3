namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is a marker message. Handlers react to its type alone.
	/// </summary>
	internal class ClearMessage : RenderingMessage
	{
	}
}
